using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using TelveVik.AppForms;
using TelveVik.Controls;
using TelveVik.DataSturct;
using TelveVik.FunctionClass;
using Xunit;

namespace TelveVik.Tests
{
    // The start-up code works under Application.StartupPath. Inside the test host (Mono) that is the SDK's
    // TestHostNetFramework folder (Mono takes it from argv[0]), so each test points argv[0] at a temp folder
    // holding a copy of the test bin's Resource files, and puts it back afterwards.
    public class StartTests : IDisposable
    {
        /// <summary>
        /// Binds to the Mono runtime in the running process. Resetting its main arguments changes
        /// the argv[0] that Application.StartupPath is taken from.
        /// </summary>
        [DllImport("__Internal")]
        static extern int mono_runtime_set_main_args(int argc, string[] argv);

        /// <summary>
        /// A field initializer, so it runs before the constructor swaps argv[0]. That keeps the
        /// real arguments for Dispose to put back.
        /// </summary>
        readonly string[] args = Environment.GetCommandLineArgs();
        /// <summary>
        /// xUnit makes a new instance per test, so every test gets its own empty folder.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "TelveVikStart" + Guid.NewGuid().ToString("N"));

        public StartTests()
        {
            // BaseDirectory does not depend on argv[0], so the copy still reads from the test bin.
            CopyTree(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resource"), Path.Combine(dir, "Resource"));
            // Cloned so that changing a[0] leaves the saved arguments untouched.
            var a = (string[])args.Clone();
            a[0] = Path.Combine(dir, "TelveVik.exe");
            mono_runtime_set_main_args(a.Length, a);
            // Fails here if the new argv[0] did not take, before any start-up code writes into the
            // test host folder.
            Assert.Equal(dir, Application.StartupPath);
            // Static state shared across tests. It is cleared so a project from an earlier test
            // does not carry over.
            TalsaTecSys.CurrentProjectPath = "";
        }

        public void Dispose()
        {
            mono_runtime_set_main_args(args.Length, args);
            TalsaTecSys.CurrentProjectPath = "";
            // A file still held open leaves the temp folder behind instead of failing the test.
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        static void CopyTree(string src, string dst)
        {
            // The destination is created even when the source is missing, so Resource always
            // exists.
            Directory.CreateDirectory(dst);
            if (!Directory.Exists(src)) return;
            foreach (var f in Directory.GetFiles(src)) File.Copy(f, Path.Combine(dst, Path.GetFileName(f)));
            foreach (var d in Directory.GetDirectories(src)) CopyTree(d, Path.Combine(dst, Path.GetFileName(d)));
        }

        // Runs a form until it closes; after `seconds` closes whatever is still open (a stuck message box too).
        static bool RunUntilClosed(Form form, int seconds, Func<bool> done = null)
        {
            bool forced = false;
            var start = DateTime.Now;
            // A WinForms timer, so Tick runs on this thread inside the message loop that
            // Application.Run starts.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // The done check comes before the timeout, so a condition met on a late tick still
                // counts as a clean close.
                if (done != null && done()) { timer.Stop(); form.Close(); }
                else if ((DateTime.Now - start).TotalSeconds > seconds)
                {
                    timer.Stop(); forced = true;
                    // Walks backwards because closing a form removes it from OpenForms. This also
                    // closes dialogs, which unblocks their modal loops.
                    for (int i = Application.OpenForms.Count - 1; i >= 0; i--) Application.OpenForms[i].Close();
                }
            };
            timer.Start();
            Application.Run(form);
            timer.Dispose();
            return !forced;
        }

        static void RunSplash()
        {
            Assert.True(RunUntilClosed(new StartForm(), 20), "the splash did not close itself");
        }

        static string N(string path) => path.Replace('\\', '/'); // Mono gives back "\\" paths with '/'

        string R(string rel) => Path.Combine(dir, rel.Replace('\\', Path.DirectorySeparatorChar));

        // J1: the splash applies a pending update, makes the folders, loads the display settings and closes
        // itself; then the dongle check that Program.Main consults refuses.
        [Fact]
        public void SplashPreparesTheStartupFoldersThenTheDongleCheckRefuses()
        {
            Directory.CreateDirectory(R("HData\\Resource"));
            File.WriteAllText(R("HData\\Resource\\update.txt"), "new");
            RunSplash();
            Assert.Equal("new", File.ReadAllText(R("Resource\\update.txt")));
            Assert.False(Directory.Exists(R("HData")));
            Assert.True(Directory.Exists(R("Resource\\Projects")));
            Assert.True(Directory.Exists(R("Resource\\Path")));
            Assert.True(Directory.Exists(R("Resource\\UserFormat")));
            Assert.Equal(TalsaTecSys.ProjectsDirectoy + "\\Projects.dbf", TalsaTecSys.ProjectsTabFilePath);
            Assert.NotNull(TalsaTecSys.CurrentDisplayConfig);
            Assert.False(TalsaTecSys.CurrentDog.CheckDog());
        }

        // StartForm.cs:173 slip: the display settings went into Resource\未命名铺底图.jpg and saving them destroyed it.
        [Fact]
        public void DisplaySettingsAreSavedBesideTheBaseMapNotOverIt()
        {
            File.WriteAllText(R("Resource\\未命名铺底图.jpg"), "picture");
            RunSplash();
            Assert.True(TalsaTecSys.CurrentDisplayConfig.SaveParam());
            Assert.Equal("picture", File.ReadAllText(R("Resource\\未命名铺底图.jpg")));
            Assert.True(File.Exists(R("Resource\\DisplayConfig.ini")));
        }

        void ShowMainWindow()
        {
            // Cleared so the done condition waits until the window itself picks a project.
            TalsaTecSys.CurrentProjectPath = "";
            var main = new FrmTelveVik2();
            Application.AddMessageFilter(main);
            // Removed in finally so a failed run leaves no filter installed for later tests.
            try { Assert.True(RunUntilClosed(main, 20, () => TalsaTecSys.CurrentProjectPath != "")); }
            finally { Application.RemoveMessageFilter(main); }
        }

        // J2 (behind the dongle check): the first start creates a timestamped project and lists it;
        // the next start re-opens it instead of making another.
        [Fact]
        public void MainWindowCreatesAProjectThenReopensItOnTheNextStart()
        {
            RunSplash();
            ShowMainWindow();
            string project = TalsaTecSys.CurrentProjectPath;
            var listed = new ProjectTabFile().ProjectsArray;
            Assert.Single(listed);
            Assert.Matches(@"^\d{8}_\d{6}$", listed[0].Name);
            // Both sides go through N because the separators in the returned path differ from the
            // ones built here.
            Assert.Equal(N(TalsaTecSys.ProjectsDirectoy + "\\" + listed[0].Name + "\\" + listed[0].Name + ".mprh"), N(project));
            Assert.True(File.Exists(project));

            // Names have one-second resolution (yyyyMMdd_HHmmss digits), so after 1.1 s a second
            // creation would show up as a second project.
            System.Threading.Thread.Sleep(1100); // a new project now would get another name
            ShowMainWindow();
            Assert.Equal(N(project), N(TalsaTecSys.CurrentProjectPath));
            Assert.Single(new ProjectTabFile().ProjectsArray);
            Assert.Single(Directory.GetDirectories(TalsaTecSys.ProjectsDirectoy));
        }
    }
}
