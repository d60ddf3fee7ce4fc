/*
 * Drives the coordinate text boxes and the coordinate library dialog the way a user would, by
 * calling their protected keyboard, mouse and message handlers through reflection on controls
 * hosted in a shown form. Press sends KeyDown first and then, unless the box suppressed it, the
 * character as a WM_CHAR message, which is the order Windows delivers them. Shown hosts, shows and
 * focuses a box, which creates the window handle that Message.Create and WndProc need.
 * AnswerCoordInput queues an Application.Idle handler before a button click opens a modal
 * CoordInput, so that handler runs inside the dialog's own message loop, fills it and presses OK.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using TelveVik.Controls;
using TelveVik.DataSturct;
using TelveVik.FunctionClass;
using Xunit;

namespace TelveVik.Tests
{
    public class CoordinatesFormsTests
    {
        /// <summary>
        /// Protected members such as OnKeyDown, OnMouseUp and WndProc are non-public instance
        /// methods, so reflection needs exactly this combination to find them.
        /// </summary>
        const BindingFlags Prot = BindingFlags.Instance | BindingFlags.NonPublic;

        // a key pressed in a box: KeyDown, then the character as Windows hands it on (WM_CHAR)
        internal static void Press(Control box, Keys key, char ch = '\0')
        {
            var down = new KeyEventArgs(key);
            // The same KeyEventArgs object is passed in so its SuppressKeyPress can still be read
            // after the handler returns.
            box.GetType().GetMethod("OnKeyDown", Prot).Invoke(box, new object[] { down });
            // This mirrors WinForms, which drops the following WM_CHAR when a KeyDown handler sets
            // SuppressKeyPress; without the check a key the box handled itself would be typed a
            // second time.
            if (ch == '\0' || down.SuppressKeyPress) return;
            // Reading Handle creates the window if needed, and the character travels in WParam as
            // Windows puts it.
            var m = Message.Create(box.Handle, 0x0102, (IntPtr)ch, IntPtr.Zero);
            box.GetType().GetMethod("WndProc", Prot).Invoke(box, new object[] { m });
        }

        /// <summary>
        /// The event carries position 0,0, so the caller sets the selection first to stand for
        /// where the click landed.
        /// </summary>
        static void MouseUp(Control box) =>
            box.GetType().GetMethod("OnMouseUp", Prot).Invoke(box, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });

        /// <summary>
        /// Showing the form creates the handles, and Focus gives the box the keyboard; the same box
        /// is returned so building and hosting fit in one expression.
        /// </summary>
        static T Shown<T>(Form form, T box) where T : Control
        {
            form.Controls.Add(box);
            form.Show();
            box.Focus();
            return box;
        }

        // J12 + S1/S2: a value set reads back the same in D, DM and DMS, for latitude, longitude and plain angles, both signs
        [Theory]
        [InlineData(AngleFormat.Latitude, 5.25)]
        [InlineData(AngleFormat.Latitude, -22.5123)]
        [InlineData(AngleFormat.Longitude, 22.51)]
        [InlineData(AngleFormat.Longitude, -113.0625)]
        [InlineData(AngleFormat.None, 7.5)]
        [InlineData(AngleFormat.None, -215.3)]
        public void CoordTextBoxValueReadsBackInEachUnit(AngleFormat kind, double value)
        {
            // One box is reused through every unit, so each unit change also happens while a value
            // from the previous pass is held. The values are exact at four places in each unit:
            // -22.5123° is 22°30.738′ or 22°30′44.28″, -113.0625° is 113°03.75′ or 113°03′45″,
            // which is why a six-place read-back can pass.
            using (var box = new CoordTextBox { AngleType = kind, DecimalPlaces = 4 })
                foreach (UnitFormat unit in Enum.GetValues(typeof(UnitFormat)))
                {
                    box.UnitType = unit;
                    // 10: the designer writes every unit but the constructor's own
                    Assert.Equal(unit != UnitFormat.typeDMS, System.ComponentModel.TypeDescriptor.GetProperties(box)["UnitType"].ShouldSerializeValue(box));
                    // The value is set after the unit so each pass formats and parses it in that
                    // unit.
                    box.Value = value;
                    Assert.Equal(value, box.Value, 6);
                }
        }

        // J12 + S3: a click that lands on a separator moves on to the next digit, so typing keeps the mask
        [Fact]
        public void CoordTextBoxTypedDigitAndHemisphereKey()
        {
            using (var form = new Form())
            {
                var box = Shown(form, new CoordTextBox { AngleType = AngleFormat.Latitude, UnitType = UnitFormat.typeDM, DecimalPlaces = 2 });
                // Counting TextChanged shows that a single Value set raises exactly one change.
                int changed = 0;
                box.TextChanged += (s, e) => changed++;
                box.Value = -5.25;
                Assert.Equal(1, changed);
                // -5.25° in degrees and minutes with two decimals: 5° padded to two digits, 0.25 ×
                // 60 = 15.00 minutes, and the sign shown as the S at the end.
                Assert.Equal("05-15.00－S", box.Text);
                box.Select(2, 1);               // the click left the "-" selected
                MouseUp(box);
                // Position 2 holds the separator, so the caret moves on to 3, the first minute
                // digit.
                Assert.Equal(3, box.SelectionStart);
                // The typed digit replaces the character at the caret instead of being inserted,
                // so the text keeps its length.
                Press(box, Keys.D4, '4');       // 15' → 45'
                Assert.Equal("05-45.00－S", box.Text);
                // Selecting the last character puts the hemisphere letter under the caret; Up
                // turns S into N, giving +5°45′ = 5.75.
                box.Select(box.Text.Length - 1, 1);
                Press(box, Keys.Up);            // S → N
                Assert.Equal(5.75, box.Value, 6);
            }
        }

        // J13 + S4/S5: the mask holds for small values, the hemisphere key works, and IsLatitude reformats
        [Fact]
        public void CoordTextBoxExTypedHemisphereAndKindChange()
        {
            using (var form = new Form())
            {
                var box = Shown(form, new CoordTextBoxEx { InputMode = CoordUnits.typeDMS });
                // The counter shows that outside subscribers still get KeyDown, KeyPress and
                // MouseUp for keys and clicks the box handles itself.
                int raised = 0;
                box.KeyDown += (s, e) => raised++;
                box.KeyPress += (s, e) => raised++;
                box.MouseUp += (s, e) => raised++;
                box.Value = 5.5 - 0.004 / 3600;   // 11: 29′59.996″ shows as 30′00.00″
                Assert.Equal("05°30′00.00″N", box.Text);
                box.Select(3, 1);               // 18: Delete leaves the mask whole
                // 0x0100 is WM_KEYDOWN; it goes straight to WndProc, as the system delivers it,
                // rather than through Press.
                box.GetType().GetMethod("WndProc", Prot).Invoke(box, new object[] { Message.Create(box.Handle, 0x0100, (IntPtr)Keys.Delete, IntPtr.Zero) });
                Assert.Equal("05°30′00.00″N", box.Text);
                // The hemisphere letter N is selected, and typing s turns the held value negative:
                // -5.5.
                box.Select(box.Text.Length - 1, 1);
                Press(box, Keys.S, 's');
                Assert.Equal(-5.5, box.Value, 6);
                // The first degree digit 0 is overwritten with 1, so 05° becomes 15° and the south
                // sign is kept: -15.5.
                box.Select(0, 1);
                Press(box, Keys.D1, '1');
                Assert.Equal(-15.5, box.Value, 6);
                MouseUp(box);
                Assert.Equal(6, raised);        // 21: Delete, S and 1 down, s and 1 pressed, mouse up

                // Switching mode and kind reformats the held value: 15.5° becomes 015°30.0′, with
                // three degree digits and W for a longitude, while Value stays -15.5.
                box.InputMode = CoordUnits.typeDM;
                box.IsLatitude = false;
                Assert.Equal("015°30.0′W", box.Text);
                Assert.Equal(-15.5, box.Value, 6);
                box.InputMode = CoordUnits.typeD;
                Assert.Equal("015.50°W", box.Text);
            }
        }
            // answers the next modal CoordInput: fills it with the given point and presses OK
        static void AnswerCoordInput(CoordLib point)
        {
            // The handler is declared as null first so the lambda can refer to itself when it
            // unsubscribes.
            EventHandler idle = null;
            idle = (o, e) =>
            {
                // Until the dialog is visible no open form matches, so the handler stays
                // subscribed and checks again on the next idle.
                foreach (Form f in Application.OpenForms)
                    if (f is CoordInput input && f.Visible)
                    {
                        // Removing the handler before clicking means one call answers only the
                        // next dialog.
                        Application.Idle -= idle;
                        input.Coord = point;
                        foreach (Control c in input.Controls)
                            if (c is Button b && b.DialogResult == DialogResult.OK) b.PerformClick();
                        return;
                    }
            };
            Application.Idle += idle;
        }

        /// <summary>
        /// Find searches nested children, and the first match is used.
        /// </summary>
        static void Click(Form form, string name) => ((Button)form.Controls.Find(name, true)[0]).PerformClick();

        // J11: the library dialog adds and modifies points through CoordInput, picks one, and keeps the library on close
        [Fact]
        public void CoordLibraryFormAddModifyPickAndReload()
        {
            // A display configuration backed by a temp file is supplied only when no earlier test
            // has set one.
            if (TalsaTecSys.CurrentDisplayConfig == null)
                TalsaTecSys.CurrentDisplayConfig = new DisplayConfig(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "coordtests_display.ini"));
            System.IO.Directory.CreateDirectory(System.IO.Path.Combine(Application.StartupPath, "Resource", "Path"));
            string libFile = System.IO.Path.Combine(Application.StartupPath, "Resource", "Path", "CoordLib.txt");
            // The library file under the start-up folder is deleted before the test and again in
            // finally, so each run starts with an empty library and leaves none behind.
            System.IO.File.Delete(libFile);
            try
            {
                using (var form = new CoordLibraryForm())
                {
                    form.Show();
                    var grid = (ListView)form.Controls.Find("ListView_CoordGrid", true)[0];
                    Assert.Equal(7, grid.Columns.Count);
                    // The answer has to be queued before the click, because Button_Add does not
                    // return until its modal dialog closes.
                    AnswerCoordInput(new CoordLib(new Collector.PointXY(2500000, 500000), 1.5, 22.5, 114.25, 2.5, "P1"));
                    Click(form, "Button_Add");
                    Assert.Single(grid.Items);
                    // Column 4 shows latitude 22.5 as degrees plus minutes to five places:
                    // 22°30.00000N.
                    Assert.Equal("22°30.00000N", grid.Items[0].SubItems[4].Text);
                    grid.Items[0].Selected = true;
                    AnswerCoordInput(new CoordLib(new Collector.PointXY(2500010, 500020), 1.5, -22.5, -114.25, 2.5, "P2"));
                    Click(form, "Button_Modify");
                    Assert.Equal("P2", grid.Items[0].Text);
                    grid.Items[0].Selected = true;
                    Click(form, "Button_OK");
                    Assert.Equal(DialogResult.OK, form.DialogResult);
                    Assert.Equal(-114.25, form.CoordData[0].L, 6);
                    Assert.Equal(500020, form.CoordData[0].Coord.dEast, 6);
                    form.Close();
                }
                // A second form reads the file the first one left, so the modified north 2500010
                // shows up, formatted with three decimals.
                using (var form = new CoordLibraryForm())
                {
                    form.Show();
                    var grid = (ListView)form.Controls.Find("ListView_CoordGrid", true)[0];
                    Assert.Single(grid.Items);
                    Assert.Equal("2500010.000", grid.Items[0].SubItems[1].Text);
                    form.Close();
                }
            }
            finally
            {
                System.IO.File.Delete(libFile);
            }
        }
    }
}
