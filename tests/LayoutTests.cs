/*
 * Each test gets a temporary folder for its display config and writes layout files into the shared
 * store, recording every path so Dispose can delete them and remove the store if it ends up empty.
 * The dialog test runs Windows Forms timers that close message boxes and fill in file dialogs, so
 * button clicks that open a modal window can complete. Dialog controls are found by name inside
 * panel1. The persistor tests build menu items whose clicks create dock contents, so a saved
 * layout can reopen windows by their persist strings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TelveVik.Controls;
using TelveVik.Controls.Layout;
using TelveVik.DataSturct;
using TelveVik.FunctionClass;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace TelveVik.Tests
{
    /// <summary>Layout manager dialog (J26) and layout restore (J27) over one store: StartupPath/Layout/*.layout.</summary>
    public class LayoutTests : IDisposable
    {
        /// <summary>
        /// Holds DisplayConfig.ini for this test; Dispose deletes it whole.
        /// </summary>
        private readonly string temp = Path.Combine(Path.GetTempPath(), "TelveVikLayout_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The real store beside the test binary; tests share it, so only files listed in made are
        /// deleted.
        /// </summary>
        private readonly string store = Path.Combine(Application.StartupPath, "Layout");
        private readonly List<string> made = new List<string>();
        /// <summary>
        /// Count of message boxes closed by the CloseMessageBoxes timer.
        /// </summary>
        private int messages;

        public LayoutTests()
        {
            Directory.CreateDirectory(temp);
            // An empty store is removed so the fresh-install test finds no folder; a store that
            // holds files is kept.
            if (Directory.Exists(store) && !Directory.EnumerateFileSystemEntries(store).Any())
                Directory.Delete(store);
            // Points the global display config at a file in the temp folder, so the current layout
            // name is read from and saved there.
            TalsaTecSys.CurrentDisplayConfig = new DisplayConfig(Path.Combine(temp, "DisplayConfig.ini"));
        }

        public void Dispose()
        {
            foreach (string f in made) File.Delete(f);
            if (Directory.Exists(store) && !Directory.EnumerateFileSystemEntries(store).Any())
                Directory.Delete(store);
            Directory.Delete(temp, true);
        }

        /// <summary>
        /// Two contents, Chart docked and Sounder floating; export and import are checked against
        /// this text character for character.
        /// </summary>
        private const string Xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<ControlLayouts FormatVersion=\"1.0\">\n<Contents Count=\"2\">\n"
            + "<Content ID=\"0\" PersistString=\"Chart\" AutoHidePortion=\"0.25\" IsHidden=\"False\" IsFloat=\"False\" />\n"
            + "<Content ID=\"1\" PersistString=\"Sounder\" AutoHidePortion=\"0.25\" IsHidden=\"False\" IsFloat=\"True\" />\n"
            + "</Contents>\n</ControlLayouts>\n";

        private string Layout(string name, string text = Xml)
        {
            // Uses the persistor's own path for a name, so files land where the dialog and restore
            // look for them.
            string path = new LayoutPersistor().GetLayoutFileDir(name);
            File.WriteAllText(path, text);
            made.Add(path);
            return path;
        }

        // Closes the message boxes the dialog shows, counting them.
        private Timer CloseMessageBoxes()
        {
            // A Windows Forms timer ticks on the UI thread even while a modal message box runs its
            // loop, which is what lets it close the box.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Copied to a list first, since closing a form changes OpenForms during the loop.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    if (f.GetType().FullName.Contains("MessageBox")) { messages++; f.Close(); }
            };
            timer.Start();
            return timer;
        }

        // Answers the next file dialog with a full path, as a user typing it and pressing Open or Save.
        private static Timer AnswerFileDialog(string path)
        {
            // An editable name box and an Open or Save button identify a file dialog; the timer
            // stops after answering once.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    var all = Descendants(f).ToList();
                    var name = all.OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                    var ok = all.OfType<Button>().FirstOrDefault(b => b.Text.Contains("Open") || b.Text.Contains("Save"));
                    if (name == null || ok == null) continue;
                    timer.Stop();
                    name.Text = path;
                    ok.PerformClick();
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>
        /// Depth-first: each child is followed by all of its own children.
        /// </summary>
        private static IEnumerable<Control> Descendants(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Descendants(x)));

        private static void Click(Form form, string button) => ((Button)form.Controls["panel1"].Controls[button]).PerformClick();

        private static ListBox List(Form form) => (ListBox)form.Controls["panel1"].Controls["lbLayoutConfig"];

        [Fact]
        public void LayoutDialogListsSetsRestoresAndDeletes()
        {
            Layout("Survey");
            Layout("Night");
            Layout(LayoutPersistor.DefaultFilename);
            TalsaTecSys.CurrentDisplayConfig.CurrentLayoutName = "Night";
            string current = null;
            int restored = 0;
            using (var dialog = new LayoutSetting())
            using (CloseMessageBoxes())
            {
                dialog.LayoutSetCurrent += name => current = name;
                dialog.LayoutRestoreDefault += () => restored++;
                dialog.Show();
                Assert.Equal("界面布局设置", dialog.Text);
                // The three written files appear by name without extension; sorted because list
                // order is not checked.
                Assert.Equal(new[] { "Default", "Night", "Survey" }, List(dialog).Items.Cast<string>().OrderBy(n => n));

                List(dialog).SelectedItem = "Survey";
                // Set current raises LayoutSetCurrent with the selected name.
                Click(dialog, "btnSetCurrentLayout");
                Assert.Equal("Survey", current);

                Click(dialog, "btnRestoreDefault");
                Assert.Equal(1, restored);

                string outside = Path.Combine(temp, "Exported.layout");
                // Export writes the selected layout's text unchanged to the path typed into the
                // dialog.
                using (AnswerFileDialog(outside)) Click(dialog, "btnExportLayout");
                Assert.Equal(Xml, File.ReadAllText(outside));
                File.Move(outside, Path.Combine(temp, "Imported.layout"));
                // Import is expected to copy the file into the store under its own name, so that
                // path is listed for cleanup.
                made.Add(Path.Combine(store, "Imported.layout"));
                using (AnswerFileDialog(Path.Combine(temp, "Imported.layout"))) Click(dialog, "btnImportLayout");
                Assert.Contains("Imported", List(dialog).Items.Cast<string>());
                // made.Last() is the imported copy inside the store.
                Assert.Equal(Xml, File.ReadAllText(made.Last()));

                List(dialog).SelectedItem = "Survey";
                Click(dialog, "btnDeleteLayout");
                // made[0] is Survey's file.
                Assert.False(File.Exists(made[0]));
                Assert.DoesNotContain("Survey", List(dialog).Items.Cast<string>());

                Click(dialog, "btnDeleteAllLayout"); // deletes all; Night is current, so the default comes back
                Assert.Empty(List(dialog).Items);
                Assert.Equal(2, restored);
                Assert.Empty(Directory.GetFiles(store, "*.layout"));
                // At least four boxes are closed across the steps; the exact count is not checked.
                Assert.True(messages >= 4);
                dialog.Close();
            }
        }

        [Fact]
        public void LayoutDialogOpensOnAFreshInstall()
        {
            // Relies on the constructor having removed an empty store; a store left holding files
            // would fail this check.
            Assert.False(Directory.Exists(store));
            using (var dialog = new LayoutSetting())
            {
                dialog.Show();
                Assert.Empty(List(dialog).Items);
                // Opening the dialog creates the store folder.
                Assert.True(Directory.Exists(store));
                dialog.Close();
            }
        }

        [Fact]
        public void LayoutFileReopensItsWindowsThroughTheirMenuItems()
        {
            var persistor = new LayoutPersistor();
            var panel = new DockPanel();
            var chart = new ToolStripMenuItem("Chart");
            // Clicking the Chart item opens a content on the panel and registers it under Chart,
            // as a main window's menu would.
            chart.Click += (s, e) =>
            {
                var content = new DockContent { DockPanel = panel };
                persistor.ContentFromPersist["Chart"] = content;
                content.Show();
            };
            int sounderClicks = 0;
            // The Sounder item is disabled, and the restore must leave it unclicked.
            var sounder = new ToolStripMenuItem("Sounder") { Enabled = false };
            sounder.Click += (s, e) => sounderClicks++;
            persistor.PerformClickPersist["Chart"] = chart;
            persistor.PerformClickPersist["Sounder"] = sounder;

            // The restore finds each persist string's item in PerformClickPersist and clicks it,
            // so only Chart opens on the panel.
            Assert.True(persistor.CreateStandardControls(Layout("Survey")));
            DockContent opened = persistor.ContentFromPersist["Chart"];
            Assert.Equal(new[] { opened }, panel.Contents);
            Assert.Equal(0, sounderClicks);

            // CloseAllContents detaches the contents from the panel; CloseOtherForm then disposes
            // them.
            persistor.CloseAllContents();
            Assert.Empty(panel.Contents);
            Assert.Null(opened.DockPanel);
            persistor.CloseOtherForm();
            Assert.True(opened.IsDisposed);
        }

        [Fact]
        public void BadLayoutIsDeletedAndTheDefaultBecomesCurrent()
        {
            var persistor = new LayoutPersistor();
            TalsaTecSys.CurrentDisplayConfig.CurrentLayoutName = "Broken";
            // Plain text, so restoring it must fail.
            string bad = Layout("Broken", "not a layout");
            Assert.Equal(bad, persistor.GetCurrentLayoutFilePath());

            Assert.False(persistor.CreateStandardControls(bad));
            // Deleting the bad file also makes Default current and saves that into
            // DisplayConfig.ini, as the checks below show.
            persistor.DeleteErrorLayoutFile(bad);

            Assert.False(File.Exists(bad));
            Assert.Equal(Path.Combine(store, "Default.layout"), persistor.GetCurrentLayoutFilePath());
            Assert.Equal(persistor.GetDefautLayoutFileDir(), persistor.GetCurrentLayoutFilePath());
            // A second DisplayConfig over the same file shows the name was saved to disk, not only
            // held in memory.
            var saved = new DisplayConfig(Path.Combine(temp, "DisplayConfig.ini"));
            saved.LoadParam();
            Assert.Equal("Default", saved.CurrentLayoutName);
        }
    }
}
