/*
 * Shows a borderless, top-most round splash window while a worker thread prepares folders, file
 * paths and display settings in the shared TalsaTecSys state. The Load handler starts DirInit on
 * its own thread. DirInit reports progress to the label through ShowInfo and sets loaded as its
 * last step. The 3-second timer closes the form on the first tick after that flag is set. CheckDog
 * separately probes for a dog under the current and the alternate SoftNum, and reports the outcome
 * in message boxes on the UI thread.
 */
using Collector;
using TelveVik.DataSturct;
using TelveVik.FunctionClass;
using TelveVik.Properties;
using RegisterRelateLib;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace TelveVik.Controls {
	public class StartForm : Form {
		/// <summary>
		/// Written by the worker thread at the end of DirInit and read by the timer on the UI
		/// thread, so the form cannot close before loading finishes.
		/// </summary>
		private bool loaded;

		private IContainer components;

		private System.Windows.Forms.Timer timer1;

		private System.Windows.Forms.Label lblInfo;

		[DllImport("GrandDogSetup.dll", CallingConvention = CallingConvention.StdCall)]
		private static extern int CheckVersion(bool b, ref int a, ref int v);

		[DllImport("GrandDogSetup.dll", CallingConvention = CallingConvention.StdCall)]
		private static extern int Install(int nRet);

		[DllImport("GrandDogSetup.dll", CallingConvention = CallingConvention.StdCall)]
		private static extern int Uninstall(int nRet);
		
		public StartForm() {
			InitializeComponent();
			// This runs after InitializeComponent has set ClientSize to 330x330, so the ellipse is
			// a circle and the window is clipped to it.
			GraphicsPath graphicsPath = new GraphicsPath();
			try {
				graphicsPath.AddEllipse(ClientRectangle);
				base.Region = new Region(graphicsPath);
			} finally {
				if (graphicsPath != null) {
					graphicsPath.Dispose();
				}
			}
			// For RALLEFEN the label moves from y=242 to y=266. Other types get a stretched image
			// and white text.
			if (TalsaTecSys.SoftwareTypeDsg == TalsaTecSysDsg.RALLEFEN) {
				base.BackgroundImage = Resources.dogwaiting;
				lblInfo.Location = new Point(92, 266);
			} else {
				base.BackgroundImage = Resources.uges_loaing_page;
				BackgroundImageLayout = ImageLayout.Stretch;
				lblInfo.ForeColor = Color.White;
			}
		}

		/// <summary>
		/// Ticks come every 3000 ms. If DirInit finishes at 1.2 s, the form closes at the 3 s tick.
		/// </summary>
		private void CloseWhenLoaded(object sender, EventArgs e) {
			if (loaded) {
				timer1.Enabled = false;
				Close();
			}
		}

		/// <summary>
		/// This is called from the worker thread. Invoke waits until the UI thread has set the
		/// text. Before a handle exists, the message is dropped.
		/// </summary>
		private void ShowInfo(string info) {
			if (!base.IsHandleCreated) {
				return;
			}
			Invoke(new EventHandler(delegate {
				lblInfo.Text = info;
			}));
		}

		private void FrmStart_Load(object sender, EventArgs e) {
			// The image is deleted if it exceeds 104857600 bytes (100 × 1024 × 1024, i.e. 100
			// MiB).
			string text = Application.StartupPath + "\\jcDogWarn.png";
			if (File.Exists(text) && new FileInfo(text).Length > 104857600L) {
				File.Delete(text);
			}
			// Types other than these two keep the image chosen in the constructor.
			if (TalsaTecSys.SoftwareTypeDsg == TalsaTecSysDsg.RALLEFEN) {
				base.BackgroundImage = Resources.dogwaiting;
			} else if (TalsaTecSys.SoftwareTypeDsg == TalsaTecSysDsg.VelmeNia) {
				base.BackgroundImage = Resources.uges_loaing_page;
			}
			Thread thread = new Thread(DirInit);
			// The worker thread copies the UI thread's cultures so the resource strings it shows
			// match the interface language.
			thread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
			thread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
			thread.Start();
		}

		protected bool CheckDog() {
			// SoftNum 1, 2 and 100 map to dog types 0, 1 and 3. Any other value leaves the type
			// unchanged.
			if (CRegister.SoftNum == 1) {
				TalsaTecSys.CurrentDog.type = 0;
			} else if (CRegister.SoftNum == 2) {
				TalsaTecSys.CurrentDog.type = 1;
			} else if (CRegister.SoftNum == 100) {
				TalsaTecSys.CurrentDog.type = 3;
			}
			if (TalsaTecSys.CurrentDog.DogExist()) {
				if (!TalsaTecSys.CurrentDog.DogTimeout()) {
					return true;
				}
				if (base.IsHandleCreated) {
					Invoke(new EventHandler(ShowDogTimeout));
				}
				return false;
			}
			// With no dog found, SoftNum is switched to the other edition to probe again, then
			// restored. The result is true only if the other edition's dog exists, and then the
			// type is set to match that dog.
			if (CRegister.SoftNum == 1) {
				CRegister.SoftNum = 2;
				if (!TalsaTecSys.CurrentDog.DogExist()) {
					CRegister.SoftNum = 1;
					if (base.IsHandleCreated) {
						Invoke(new EventHandler(ShowNoDog));
					}
					return false;
				}
				if (base.IsHandleCreated) {
					Invoke(new EventHandler(ShowSoft2Dog));
				}
				CRegister.SoftNum = 1;
				TalsaTecSys.CurrentDog.type = 1;
				return true;
			}
			if (CRegister.SoftNum == 2) {
				CRegister.SoftNum = 1;
				if (!TalsaTecSys.CurrentDog.DogExist()) {
					CRegister.SoftNum = 2;
					if (base.IsHandleCreated) {
						Invoke(new EventHandler(ShowNoDog_1));
					}
					return false;
				}
				if (base.IsHandleCreated) {
					Invoke(new EventHandler(ShowSoft1Dog));
				}
				CRegister.SoftNum = 2;
				TalsaTecSys.CurrentDog.type = 0;
				return true;
			}
			// Any SoftNum other than 1 or 2, including 100, ends here with no second probe.
			if (base.IsHandleCreated) {
				Invoke(new EventHandler(ShowNoDog_2));
			}
			return false;
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void DirInit() {
			try {
				// HData is merged into the startup folder. It is deleted only when CopyFolder
				// reports success, and any exception is ignored so startup continues.
				string text = Application.StartupPath + "\\HData";
				if (Directory.Exists(text) && StringStream.CopyFolder(text, Application.StartupPath, false)) {
					Directory.Delete(text, true);
				}
			} catch {
			}
			ShowInfo(Resources.StartLoadConfig);

			// These static paths are shared state that later code reads. Missing folders are
			// created, so the paths exist once loading ends.
			TalsaTecSys.SoftwareVersion = System.Windows.Forms.Application.ProductVersion;
			TalsaTecSys.ProjectsDirectoy = Application.StartupPath + "\\Resource\\Projects";
			if (!Directory.Exists(TalsaTecSys.ProjectsDirectoy)) {
				Directory.CreateDirectory(TalsaTecSys.ProjectsDirectoy);
			}
			TalsaTecSys.ProjectsTabFilePath = TalsaTecSys.ProjectsDirectoy + "\\Projects.dbf";

			TalsaTecSys.GeoPathDirectoy = Application.StartupPath + "\\Resource\\Path";
			if (!Directory.Exists(TalsaTecSys.GeoPathDirectoy)) {
				Directory.CreateDirectory(TalsaTecSys.GeoPathDirectoy);
			}
			TalsaTecSys.DefaultDamPath = TalsaTecSys.GeoPathDirectoy + "\\航道坝体.dam";
			TalsaTecSys.EllipseFilePath = TalsaTecSys.GeoPathDirectoy + "\\WGSToBJElli.dat";
			TalsaTecSys.DefaultShipFile = Application.StartupPath + "\\Resource\\UserFormat\\航道形状.tab";
			TalsaTecSys.CurrentDisplayConfig = new DisplayConfig(Application.StartupPath + "\\Resource\\DisplayConfig.ini");
			TalsaTecSys.CurrentDisplayConfig.LoadParam();

			TalsaTecSys.UserFormatDirectoy = Application.StartupPath + "\\Resource\\UserFormat";
			if (!Directory.Exists(TalsaTecSys.UserFormatDirectoy)) {
				Directory.CreateDirectory(TalsaTecSys.UserFormatDirectoy);
			}
			try {
				// An 8-byte pointer means a 64-bit process, so the 64-bit variant overwrites
				// user.dat. Copy errors are ignored.
				if (Marshal.SizeOf(typeof(IntPtr)) == 8) {
					if (File.Exists(Application.StartupPath + "\\Resource\\IniFile\\user.dat4w8")) {
						File.Copy(Application.StartupPath + "\\Resource\\IniFile\\user.dat4w8", Application.StartupPath + "\\Resource\\IniFile\\user.dat", true);
					}
				} else if (File.Exists(Application.StartupPath + "\\Resource\\IniFile\\user.dat4x")) {
					File.Copy(Application.StartupPath + "\\Resource\\IniFile\\user.dat4x", Application.StartupPath + "\\Resource\\IniFile\\user.dat", true);
				}
			} catch {
			}
			// The pause keeps the loading text visible before the done message appears and loaded
			// is set.
			Thread.Sleep(1000);
			ShowInfo(Resources.StartLoadDone);
			loaded = true;
		}

		private void InitializeComponent() {
			components = new Container();
			timer1 = new System.Windows.Forms.Timer(components);
			lblInfo = new System.Windows.Forms.Label();
			SuspendLayout();
			timer1.Enabled = true;
			timer1.Interval = 3000;
			timer1.Tick += new EventHandler(CloseWhenLoaded);
			lblInfo.BackColor = Color.Transparent;
			lblInfo.Location = new Point(92, 242);
			lblInfo.Name = "lblInfo";
			lblInfo.Size = new Size(148, 37);
			lblInfo.TabIndex = 0;
			lblInfo.TextAlign = ContentAlignment.MiddleCenter;
			AutoScaleMode = AutoScaleMode.None;
			BackColor = Color.White;
			BackgroundImage = Resources.jcDogWarn;
			BackgroundImageLayout = ImageLayout.Stretch;
			ClientSize = new Size(330, 330);
			Controls.Add(lblInfo);
			DoubleBuffered = true;
			FormBorderStyle = FormBorderStyle.None;
			Name = "StartForm";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "StartForm";
			TopMost = true;
			Load += new EventHandler(FrmStart_Load);
			ResumeLayout(false);
		}

		/// <summary>
		/// This handler and those that follow run on the UI thread through Invoke from CheckDog,
		/// with the splash as owner of the message box.
		/// </summary>
		private void ShowSoft2Dog(object sender, EventArgs e) {
			MessageBox.Show(this, Resources.DogOfSoft2Found);
		}

		private void ShowNoDog(object sender, EventArgs e) {
			MessageBox.Show(this, Resources.DogNotFound);
		}

		private void ShowSoft1Dog(object sender, EventArgs e) {
			MessageBox.Show(this, Resources.DogOfSoft1Found);
		}

		private void ShowNoDog_1(object sender, EventArgs e) {
			MessageBox.Show(this, Resources.DogNotFound);
		}

		private void ShowNoDog_2(object sender, EventArgs e) {
			MessageBox.Show(this, Resources.DogNotFound);
		}

		private void ShowDogTimeout(object sender, EventArgs e) {
			MessageBox.Show(this, Resources.DogTimeout);
		}
	}
}
