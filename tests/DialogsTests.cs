/*
 * Runs the serial-port, skinned-base, wire-line and image-button dialogs through their real child
 * controls. RunDialog hooks Shown before ShowDialog, so the simulated user works inside the modal
 * loop once the form is visible, and ShowDialog returns only after that work closes the form.
 * Find, Raise, Port and AssertPort keep control lookup, raising protected events and comparing
 * port settings short; the dialogs are then checked through the values they expose once closed.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Reflection;
using System.Windows.Forms;
using TelveVik.Controls;
using TelveVik.DataSturct;
using Xunit;

namespace TelveVik.Tests
{
    public class DialogsTests
    {
        // Shows the dialog modally, lets `user` work on it once it is up, and returns ShowDialog's answer.
        private static DialogResult RunDialog(Form form, Action<Form> user)
        {
            // Shown fires once, after the first display; the action must end the dialog, by a
            // button click or by setting DialogResult, or ShowDialog never returns.
            form.Shown += (s, e) => user(form);
            return form.ShowDialog();
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            // The search covers all descendants, and indexing the empty result throws when the
            // name is absent.
            return (T)parent.Controls.Find(name, true)[0];
        }

        private static void Raise(Control control, string method, EventArgs e)
        {
            // The method is looked up on Control with the exact argument type, so protected
            // handlers such as OnMouseEnter can be raised on any control.
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null)
                .Invoke(control, new object[] { e });
        }

        private static PortSettings Port(int dataBits, StopBits stopBits, Parity parity, Handshake handshake, bool dtr, bool rts)
        {
            // Only the six values the dialog edits are set; the others keep their defaults.
            return new PortSettings { DataBits = dataBits, StopBits = stopBits, Parity = parity, Handshake = handshake, DtrEnable = dtr, RtsEnable = rts };
        }

        private static void AssertPort(PortSettings expected, PortSettings actual)
        {
            // Comparing one array reports all six values when any of them differs.
            Assert.Equal(new object[] { expected.DataBits, expected.StopBits, expected.Parity, expected.Handshake, expected.DtrEnable, expected.RtsEnable },
                new object[] { actual.DataBits, actual.StopBits, actual.Parity, actual.Handshake, actual.DtrEnable, actual.RtsEnable });
        }

        // J36: the dialog shows the settings; the user changes every one; OK returns them in a copy.
        [Fact]
        public void SetPortFormOkReturnsChangedSettingsInACopy()
        {
            // Every value differs from a default, so the display checks cannot pass by accident.
            var original = Port(7, StopBits.Two, Parity.Even, Handshake.XOnXOff, true, false);
            using (var form = new SetPortForm(original))
            {
                var result = RunDialog(form, f =>
                {
                    var dataBits = Find<ComboBox>(f, "dataBitsComboBox");
                    // SelectedItem equals the string "7", so the data-bits items are strings.
                    Assert.Equal("7", dataBits.SelectedItem);
                    Assert.Equal("2", Find<ComboBox>(f, "stopBitsComboBox").Text);
                    Assert.Equal("Even", Find<ComboBox>(f, "parityComboBox").Text);
                    Assert.Equal("XOnXOff", Find<ComboBox>(f, "handshakeComboBox").Text);
                    Assert.True(Find<CheckBox>(f, "dtrCheckBox").Checked);
                    dataBits.SelectedItem = "5";
                    // The parity and handshake indexes follow the enum order (4 is Space, 3 is
                    // RequestToSendXOnXOff); stop-bits index 1 gives OnePointFive, as the final
                    // check expects.
                    Find<ComboBox>(f, "stopBitsComboBox").SelectedIndex = 1;
                    Find<ComboBox>(f, "parityComboBox").SelectedIndex = 4;
                    Find<ComboBox>(f, "handshakeComboBox").SelectedIndex = 3;
                    Find<CheckBox>(f, "dtrCheckBox").Checked = false;
                    Find<CheckBox>(f, "rtsCheckBox").Checked = true;
                    Find<Button>(f, "okButton").PerformClick();
                });
                Assert.Equal(DialogResult.OK, result);
                AssertPort(Port(5, StopBits.OnePointFive, Parity.Space, Handshake.RequestToSendXOnXOff, false, true), form.Settings);
                // Settings is a new object, and the original keeps every value it had.
                Assert.NotSame(original, form.Settings);
                AssertPort(Port(7, StopBits.Two, Parity.Even, Handshake.XOnXOff, true, false), original);
            }
        }

        [Fact]
        public void SetPortFormCancelLeavesSettings()
        {
            var original = Port(8, StopBits.One, Parity.Odd, Handshake.RequestToSend, false, true);
            using (var form = new SetPortForm(original))
            {
                var result = RunDialog(form, f =>
                {
                    Find<ComboBox>(f, "dataBitsComboBox").SelectedItem = "6";
                    Find<ComboBox>(f, "parityComboBox").SelectedIndex = 0;
                    Find<Button>(f, "cancelButton").PerformClick();
                });
                Assert.Equal(DialogResult.Cancel, result);
                // After Cancel the edits to data bits and parity are dropped, and Settings still
                // holds the original values.
                AssertPort(original, form.Settings);
            }
        }

        // J39: a dialog on the fading base closes through DialogResult and Close without User32.
        [Fact]
        public void SkinFormDialogClosesUnderMono()
        {
            using (var form = new SkinForm())
            {
                // Setting DialogResult on a modal form ends its loop, and ShowDialog returns that
                // value.
                Assert.Equal(DialogResult.Cancel, RunDialog(form, f => f.DialogResult = DialogResult.Cancel));
            }
            using (var form = new SkinForm())
            {
                form.Show();
                form.Close();
                // Closing a modeless form disposes it.
                Assert.True(form.IsDisposed);
            }
        }

        // J37: OK gives the form's own antenna height. Air: H = Vertical + Height (3000 preset, also when Air is the preselected choice);
        // NonAir: H = sqrt(V^2 - S^2) + Height; a type without the choice: H = Vertical + Height.
        [Theory]
        [InlineData(0, false, 3.0, 0.0, 1.5, 3001.5)]
        [InlineData(0, true, 3.0, 5.0, 1.5, 5.5)]
        [InlineData(1, false, 3.0, 7.0, 1.5, 8.5)]
        public void WireLineFormCustomAntennaHeight(int type, bool nonAir, double space, double vertical, double height, double expected)
        {
            // Worked rows: Air with the vertical left at its preset gives 3000 + 1.5 = 3001.5;
            // NonAir gives sqrt(5² − 3²) + 1.5 = 4 + 1.5 = 5.5; type 1 gives 7 + 1.5 = 8.5.
            using (var form = new WireLineForm())
            {
                RunDialog(form, f =>
                {
                    var material = Find<ComboBox>(f, "cb_Material");
                    // The last material entry is chosen in every case.
                    material.SelectedIndex = material.Items.Count - 1;
                    Find<NumericUpDown>(f, "TB_Support_Space").Value = (decimal)space;
                    Find<NumericUpDown>(f, "TB_Support_Height").Value = (decimal)height;
                    Find<ComboBox>(f, "cb_Type").SelectedIndex = type;
                    if (nonAir)
                        Find<RadioButton>(f, "RB_NonAir").Checked = true;
                    // A vertical of 0 leaves the field untouched, so the preset counts.
                    if (vertical > 0)
                        Find<NumericUpDown>(f, "TB_Support_Vertical").Value = (decimal)vertical;
                    Find<Button>(f, "okButton").PerformClick();
                });
                // AntennaHeight is read after the dialog has closed through OK.
                Assert.Equal(expected, form.AntennaHeight, 6);
            }
        }

        // J38: caption, image, hover frame and picture clicks raised as the button's Click.
        [Fact]
        public void ImgButtonShowsCaptionFramesOnHoverAndClicks()
        {
            using (var host = new Form())
            using (var image = new Bitmap(16, 16))
            {
                // HLabel and HImage end up in the inner label and picture box.
                var button = new ImgButton { HLabel = "测量", HImage = image };
                host.Controls.Add(button);
                host.Show();
                int clicks = 0;
                button.Click += (s, e) => clicks++;
                var picture = Find<PictureBox>(button, "pictureBox");
                Assert.Equal("测量", Find<Label>(button, "label").Text);
                Assert.Same(image, picture.Image);

                // The picture is drawn once before and once after the mouse enters, so the hover
                // effect can be compared pixel by pixel.
                var plain = new Bitmap(picture.Width, picture.Height);
                picture.DrawToBitmap(plain, picture.ClientRectangle);
                Raise(picture, "OnMouseEnter", EventArgs.Empty);
                var hover = new Bitmap(picture.Width, picture.Height);
                picture.DrawToBitmap(hover, picture.ClientRectangle);
                // x is where a square as tall as the picture, centred across its width, begins;
                // the hover drawing is expected to change the pixel there.
                int x = (picture.Width - picture.Height) / 2;
                Assert.NotEqual(plain.GetPixel(x, 10), hover.GetPixel(x, 10));
                Raise(picture, "OnMouseLeave", EventArgs.Empty);
                // Tag is expected to be null once the mouse has left.
                Assert.Null(picture.Tag);

                // A click on the inner picture must count as exactly one Click of the button
                // itself.
                Raise(picture, "OnClick", EventArgs.Empty);
                Assert.Equal(1, clicks);
                host.Close();
            }
        }

        // The caption font follows the picture height; a button too low for a picture keeps its font.
        [Fact]
        public void ImgButtonResizeScalesCaptionAndSurvivesLowHeights()
        {
            using (var button = new ImgButton())
            {
                button.Size = new Size(100, 220);
                var label = Find<Label>(button, "label");
                // The expected size is 13 × 196 / 100 = 25.48 points.
                Assert.Equal(13f * 196 / 100f, label.Font.Size, 2);
                button.Height = 20;
                // A height of 20 leaves the font at 25.48 and does not throw.
                Assert.Equal(13f * 196 / 100f, label.Font.Size, 2);
            }
        }
    }
}
