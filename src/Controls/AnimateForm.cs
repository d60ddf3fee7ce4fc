/*
 * Builds a borderless, topmost form that stays out of the taskbar and fades itself out while
 * closing, using the user32 AnimateWindow call on Win32NT platforms. The constructor runs a shared
 * runtime initializer and then builds the form. The form's Name and Text come from a string table,
 * looked up by a numeric id.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SingleSurvey.Controls
{
    /// <summary>
    /// 实现对话框动画的窗体
    /// </summary>
    public class AnimateForm : Form
    {
        #region 常量
        public const int AW_HIDE = 0x10000; //关闭窗口
        public const int AW_CENTER = 0x10; //使窗口看起来是被吸进/扩散出来的
        /// <summary>
        /// Combined with AW_HIDE in the closing handler, so the window fades out as it hides.
        /// </summary>
        private const int AW_BLEND = 0x80000; //淡入淡出效果
        #endregion

        private IContainer components;

        #region API声明
        [DllImport("User32.dll")]
        private static extern bool AnimateWindow(
            IntPtr handle, int ms, int flags);
        #endregion

        #region Windows方法
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AnimateForm()
        {
            // Runs before InitializeComponent and its LookupString calls.
            InitializeRuntime();
            InitializeComponent();
        }

        /// <summary>
        /// 窗体FormClosing事件
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AnimatedForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // AnimateWindow returns only after the 2000 ms fade ends, so closing waits about two
            // seconds. On any other platform ID the animation is skipped.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT) AnimateWindow(Handle, 2000, AW_HIDE | AW_BLEND);
        }

        /// <summary>
        /// 窗体Dispose方法，调用该方法时查找并释放所有被占用的资源
        /// </summary>
        /// <param name="disposing">bool类型 是否调用该方法</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // Contained components are released only on explicit disposal. The finalizer path,
            // where disposing is false, leaves managed objects alone.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows 窗体设计器生成的代码
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            this.ClientSize = new Size(1091, 417);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = LookupString(15570);
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = LookupString(15570);
            this.TopMost = true;
            this.FormClosing += new FormClosingEventHandler(this.AnimatedForm_FormClosing);
            this.ResumeLayout(false);
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeRuntime()
        {
            Obfuscator.ObfuscatorRuntime.Initialize();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string LookupString(int id)
        {
            // Returns the string stored under the given id. Both Name and Text above use id 15570.
            return Obfuscator.StringTable.Lookup(id);
        }
    }
}
