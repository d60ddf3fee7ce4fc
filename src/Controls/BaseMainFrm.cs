/*
 * Runs the startup work and the licence polling for a maximized MDI main form. When the form is
 * first shown, one thread waits briefly and then marshals CloseDialogEvent onto the UI thread.
 * That handler rejects screens below 1024x768, opens the first listed project or creates a new
 * timestamp-named one, and starts a low-priority background thread. A second background thread
 * polls the register library once a minute and writes strTopRight and bLimitTimeVisible. Closing
 * the form signals m_LeastThreadEvent so the polling loop ends, then aborts both stored threads.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TelveVik.FunctionClass;
using TelveVik.DataSturct;
using TelveVik.Controls;
using System.Threading;

namespace TelveVik.Controls
{
    /// <summary>
    /// Base for main windows: subclasses can override Init and set dogReduce to choose whether each
    /// poll reduces the trial count.
    /// </summary>
    public class BaseMainFrm : Form
    {
        /// <summary>
        /// Set by the polling thread only when fewer than 600 remain; nothing in this class
        /// displays it.
        /// </summary>
        private string strTopRight = "";
        /// <summary>
        /// Written from the polling thread without locking and read through LimitTimeVisible.
        /// </summary>
        private Boolean bLimitTimeVisible = false;
        protected Boolean dogReduce = false; //在线程中是否减次数
        public Boolean LimitTimeVisible
        {
            get { return bLimitTimeVisible; }
            set { bLimitTimeVisible = value; }
        }
        private Thread threadRegister;
        /// <summary>
        /// Manual-reset, so once it is set on close every later WaitOne returns true at once and
        /// the polling loop cannot resume.
        /// </summary>
        private EventWaitHandle m_LeastThreadEvent = new EventWaitHandle(false, EventResetMode.ManualReset);
        private Thread threadInit;

        public BaseMainFrm()
        {
            InitializeComponent();

            this.WindowState = FormWindowState.Maximized;
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Threads are stopped only when no handler has already cancelled the close; exceptions
            // from Abort are swallowed so closing continues.
            if (!e.Cancel)
            {
                m_LeastThreadEvent.Set();
                try
                {
                    if (threadInit != null)
                    {
                        threadInit.Abort();
                    }
                }
                catch { }

                try
                {
                    if (threadRegister != null)
                    {
                        threadRegister.Abort();
                    }
                }
                catch
                { }
            }
            base.OnClosing(e);
        }

        #region 自动打开工程
        /// <summary>
        /// Loads the first entry of the project list; if the list is empty, or the .mprh parameter
        /// file or the coordinate .dxf under the project's TalsaTec folder fails to load, a new
        /// project is created instead.
        /// </summary>
        protected void AutoOpenProject()
        {
            ProjectTabFile projectFile = new ProjectTabFile();
            ProjectTabInfo[] info = projectFile.ProjectsArray;
            Boolean bLoadPara = false;
            string strParaFileName = null;
            ProjectTabInfo infoType = null;
            if (info.Length == 0)
            {
                bLoadPara = true;
            }
            else
            {
                // For example, Directory "D:\P\A" and Name "A" give "D:\P\A\A.mprh".
                strParaFileName = info[0].Directory + "\\" + info[0].Name + ".mprh";
                if (TelveVik.DataSturct.TalsaTecSys.ProjectTask.LoadParam(strParaFileName))
                {
                    // The dxf name comes from the coordinate data just loaded, so this call must
                    // follow ProjectTask.LoadParam.
                    if (TelveVik.DataSturct.TalsaTecSys.CurrentCoord.LoadParam(Path.GetDirectoryName(strParaFileName) + "\\TalsaTec\\" + TelveVik.DataSturct.TalsaTecSys.ProjectTask.ProjectCoord.DamName + ".dxf"))
                    {
                        TelveVik.DataSturct.TalsaTecSys.CurrentProjectPath = strParaFileName;
                    }
                    else
                    {
                        MessageBox.Show(TelveVik.Properties.Resources.OpenLastProjectFailed);
                        bLoadPara = true;
                    }
                }
                else
                {
                    MessageBox.Show(TelveVik.Properties.Resources.OpenLastProjectFailed);
                    bLoadPara = true;
                }
            }

            if (bLoadPara)
            {
                infoType = new ProjectTabInfo();
                DateTime dateTimeNow = DateTime.Now;
                // Name is year, two-digit month and day, an underscore, then two-digit hour,
                // minute and second of local time; two projects made in the same second get the
                // same name and directory.
                infoType.Name = (dateTimeNow.Year.ToString() + dateTimeNow.Month.ToString("00") + dateTimeNow.Day.ToString("00") + "_" + dateTimeNow.Hour.ToString("00") + dateTimeNow.Minute.ToString("00") + dateTimeNow.Second.ToString("00"));
                infoType.Directory = (TelveVik.DataSturct.TalsaTecSys.ProjectsDirectoy + "\\" + infoType.Name);
                // If creation fails, the form closes before the project list is touched.
                if (!TelveVik.DataSturct.TalsaTecSys.ProjectTask.CreateNewProject(infoType.Directory, infoType.Name))
                {
                    MessageBox.Show(TelveVik.Properties.Resources.CreateProjectFailed);
                    this.Close();
                    return;
                }
                // The new entry is registered and CurrentProjectPath is set before the loads; the
                // list file is saved last.
                projectFile.AddProjectInfo(infoType);
                TelveVik.DataSturct.TalsaTecSys.CurrentProjectPath = (infoType.Directory + "\\" + infoType.Name + ".mprh");
                TelveVik.DataSturct.TalsaTecSys.ProjectTask.LoadParam(TelveVik.DataSturct.TalsaTecSys.CurrentProjectPath);
                TelveVik.DataSturct.TalsaTecSys.CurrentCoord.LoadParam(Path.GetDirectoryName(TelveVik.DataSturct.TalsaTecSys.CurrentProjectPath) + "\\TalsaTec\\" + TelveVik.DataSturct.TalsaTecSys.ProjectTask.ProjectCoord.DamName + ".dxf");
                projectFile.Save();
            }
        }
        #endregion

        /// <summary>
        /// Runs on the thread started in BaseMainFrm_Shown; Invoke blocks this thread until
        /// CloseDialogEvent finishes on the UI thread, and nothing happens if the handle does not
        /// exist yet.
        /// </summary>
        protected virtual void Init() {
            System.Threading.Thread.Sleep(50);
            if (this.IsHandleCreated) {
                this.Invoke(new EventHandler(CloseDialogEvent)); //关闭对话框进程
            }
        }

        /// <summary>
        /// Runs while the handle exists; each pass first waits up to 60 seconds and leaves at once
        /// when the close event is set. Every exception is swallowed so one failed check does not
        /// end the loop.
        /// </summary>
        private void CheckRegisterInfo()
        {
            int iRegisterTime;
            while ((this.IsHandleCreated))
            {
                try
                {

                    if (m_LeastThreadEvent.WaitOne(1000 * 60, false)) //等待60秒，即1分钟  
                        break;

                    if (RegisterRelateLib.CRegister.CheckDog())
                    {
                        if (!RegisterRelateLib.CRegister.IsNoLimit()) //无限制
                        {
                            // The count is reduced only when a subclass sets dogReduce, and only
                            // for a limited registration.
                            if (dogReduce)
                            {
                                RegisterRelateLib.CRegister.ReduceTrialNum(); //减次数
                            }
                            iRegisterTime = RegisterRelateLib.CRegister.GetTrialNum(); //剩余次数
                            if (iRegisterTime < 600) //还剩余不到600次
                            {
                                // The remaining count is divided by 60 and shown with two
                                // decimals; for example, 300 gives "5.00" between the two resource
                                // strings.
                                strTopRight = (Properties.Resources.SlsMLLiLCf() + "" + ((Double)iRegisterTime / 60).ToString("f2") + Properties.Resources.KlMMI3FVfb());
                                bLimitTimeVisible = true;
                                if (this.IsHandleCreated)
                                {
                                    // Invoke with an empty delegate returns only after the UI
                                    // thread has processed it.
                                    this.Invoke(new EventHandler(delegate { }));
                                }
                            }
                            else
                            {
                                // With 600 or more remaining, or an unlimited registration, the
                                // limit is hidden; a failed CheckDog leaves the flag as it was.
                                bLimitTimeVisible = false;
                            }
                        }
                        else
                            bLimitTimeVisible = false;
                    }
                }
                catch
                {
                }

            }
        }

        #region 线程执行方法
        private void Threadslipnotes()
        {
        }

        /// <summary>
        /// Runs on the UI thread via Init. The screen check comes first so no project is opened on
        /// a screen that is too small, and any exception closes the form.
        /// </summary>
        private void CloseDialogEvent(object sender, EventArgs e)
        {
            try
            {
                Rectangle rect = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
                // For example, 1280x720 fails because its height is below 768.
                if (rect.Width < 1024 || rect.Height < 768)
                {
                    MessageBox.Show(Properties.Resources.ScreenResolutionTooLow, Properties.Resources.WarningCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.Close();
                    return;
                }
                AutoOpenProject();
                threadInit = new Thread(new ThreadStart(Threadslipnotes));
                // Copies the UI thread's cultures so resource lookups on the new thread use the
                // same language.
                threadInit.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
                threadInit.CurrentCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
                threadInit.IsBackground = true;
                threadInit.Priority = System.Threading.ThreadPriority.Lowest;
                threadInit.Start();
            }
            catch (Exception ex)
            {
                this.Close();
            }
        }

        #endregion

        /// <summary>
        /// 窗体加载面事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BaseMainFrm_Load(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Threads start from Shown rather than the constructor so the handle exists when Init
        /// checks IsHandleCreated; the designer skips this.
        /// </summary>
        private void BaseMainFrm_Shown(object sender, EventArgs e)
        {
            if (this.DesignMode)
                return;

            // Unlike the other two threads, this one is a foreground thread and is not kept in a
            // field, so OnClosing does not abort it.
            Thread threadDialog = new Thread(new ThreadStart(Init));
            threadDialog.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
            threadDialog.CurrentCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            threadDialog.Start();

            threadRegister = new Thread(new ThreadStart(CheckRegisterInfo));
            threadRegister.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
            threadRegister.CurrentCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            threadRegister.IsBackground = true;
            threadRegister.Priority = System.Threading.ThreadPriority.BelowNormal;
            threadRegister.Start();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Makes the form an MDI container and wires the Load, Shown and FormClosing handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseMainFrm));
            this.SuspendLayout();
            // 
            // AccessibleDescription
            // 
            this.AccessibleDescription = null;
            // 
            // AccessibleName
            // 
            this.AccessibleName = null;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            // 
            // BackgroundImage
            // 
            this.BackgroundImage = null;
            this.Icon = null;
            this.IsMdiContainer = true;
            // 
            // Name
            // 
            this.Name = "";
            this.Load += new System.EventHandler(this.BaseMainFrm_Load);
            this.Shown += new System.EventHandler(this.BaseMainFrm_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BaseMainFrm_FormClosing);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Empty; the shutdown work is done in OnClosing.
        /// </summary>
        private void BaseMainFrm_FormClosing(object sender, FormClosingEventArgs e)
        {
        }
    }
}
