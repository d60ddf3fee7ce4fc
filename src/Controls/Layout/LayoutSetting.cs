/*
 * A window for managing saved layout files in the Layout folder under the application's startup
 * directory. On load it fills a list box with the layout names found there. Its buttons delete one
 * or all of those files, copy a file out or in, and raise events so the host can apply a layout or
 * restore the default. List entries are used as base names: every file operation rebuilds the path
 * as Layout\<name>.layout. m_display is read on load and used when deleting, to tell whether a
 * removed layout is the one in use.
 */
using TelveVik.DataSturct;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TelveVik.Properties;
using TelveVik.FunctionClass;

namespace TelveVik.Controls.Layout
{
    /// <summary>
    /// 界面布局设置界面
    /// </summary>
    public class LayoutSetting : Form
    {
        /// <summary>
        /// 当前显示配置
        /// </summary>
        private DisplayConfig m_display;

        #region 界面加载
        /// <summary>
        /// 初始化界面
        /// </summary>
        public LayoutSetting()
        {
            // Builds the controls and wires each button's Click and the form's Load to the
            // handlers below.
            InitializeComponent();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InitControl(object sender, EventArgs e)
        {
            // Keeps the current display config so that deleting can compare its CurrentLayoutName
            // against the removed entries.
            m_display = TalsaTecSys.CurrentDisplayConfig;

            //取出所有界面文件

            this.lbLayoutConfig.Items.Clear();
            //循环赋值给界面文件列表
            foreach (string n in LayoutPersistor.GetDirFileList(Path.Combine(Application.StartupPath, "Layout"))) this.lbLayoutConfig.Items.Add(n);
        }

        #endregion

        #region 删除布局
        /// <summary>
        /// 删除选中的布局
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDeleteLayout_Click(object sender, EventArgs e)
        {
            string file = string.Empty;
            bool IsDeleted = false;

            // Without a selection, SelectedItem would be null and building the path would throw.
            if (this.lbLayoutConfig.SelectedItems.Count == 0)
            {
                MessageBox.Show(Resources.请选择布局);
                return;
            }

            // For example, the entry "Main" maps to <startup>\Layout\Main.layout.
            file = Path.Combine(Application.StartupPath, "Layout", this.lbLayoutConfig.SelectedItem.ToString() + ".layout");
            // If the entry has no file on disk, nothing is removed and no success message is
            // shown.
            if (File.Exists(file))
            {
                File.Delete(file);
                IsDeleted = true;

                if (this.lbLayoutConfig.SelectedIndex > -1)
                {
                    //删除的是当前布局则恢复默认布局
                    if (m_display.CurrentLayoutName == this.lbLayoutConfig.SelectedItem.ToString())
                    {
                        // The handler receives no name. Restoring the default is left entirely to
                        // the host, which may do nothing if no handler is attached.
                        this.LayoutRestoreDefault?.Invoke();
                    }
                    // The entry is removed only after its file is gone, so the list stays in step
                    // with the folder.
                    this.lbLayoutConfig.Items.Remove(this.lbLayoutConfig.SelectedItem);
                }

                if (this.lbLayoutConfig.Items.Count > 0)
                {
                    // Selecting the first remaining entry keeps a selection active, so the next
                    // click needs no reselection.
                    this.lbLayoutConfig.SetSelected(0, true);
                    this.lbLayoutConfig.Focus();
                }
            }

            if (IsDeleted)
            {
                MessageBox.Show(Resources.操作成功);
            }
        }

        #endregion

        #region 导出布局
        /// <summary>
        /// 导出选中的布局
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExportLayout_Click(object sender, EventArgs e)
        {
            string file = string.Empty;
            string newName = string.Empty;

            if (this.lbLayoutConfig.SelectedItems.Count == 0)
            {
                MessageBox.Show(Resources.请选择布局);
                return;
            }

            //弹出另存界面
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "layout界面文件(*.layout)|*.layout";
            dialog.InitialDirectory = Path.Combine(Application.StartupPath, "Layout");
            // Cancelling returns before any copy is made. The dialog is disposed on both paths.
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                dialog.Dispose();
                return;
            }
            newName = dialog.FileName;
            dialog.Dispose();

            file = Path.Combine(Application.StartupPath, "Layout", this.lbLayoutConfig.SelectedItem.ToString() + ".layout");
            // Choosing the source file itself as the target would copy a file onto itself, so the
            // method returns without showing a message.
            if (newName == file)
            {
                return;
            }
            if (!File.Exists(file))
            {
                return;
            }

            try
            {
                // With overwrite set to true, an existing target file is replaced. Any exception
                // becomes the failure message.
                File.Copy(file, newName, true);
            }
            catch
            {
                MessageBox.Show(Resources.导出布局失败);
                return;
            }

            MessageBox.Show(Resources.操作成功);
        }
        #endregion

        #region 导入布局
        /// <summary>
        /// 导入布局
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnImportLayout_Click(object sender, EventArgs e)
        {
            string openfile = string.Empty;
            OpenFileDialog dlgOpenLayout = new OpenFileDialog();
            // Only .layout files are offered, because the list and the rest of the form assume
            // that extension.
            dlgOpenLayout.Filter = "layout界面文件(*.layout)|*.layout";
            //设置默认目录
            dlgOpenLayout.InitialDirectory = Path.Combine(Application.StartupPath, "Layout");
            //打开界面布局文件为.layout文件

            if (dlgOpenLayout.ShowDialog() == DialogResult.OK)
            {
                openfile = dlgOpenLayout.FileName;
            }
            else
            {
                dlgOpenLayout.Dispose();
                return;
            }

            //锁定粘贴的目标路径
            string newpaht = string.Empty;
            // SafeFileName is the chosen file name without its folder. The import therefore keeps
            // its name and lands directly in the Layout folder.
            newpaht = Path.Combine(System.Windows.Forms.Application.StartupPath, "Layout", dlgOpenLayout.SafeFileName);
            dlgOpenLayout.Dispose();

            // Picking a file that is already in the Layout folder resolves to the same path, so
            // nothing is copied.
            if (openfile == newpaht)
            {
                return;
            }
            if (!File.Exists(openfile))
            {
                return;
            }

            try
            {
                // Overwrites a layout with the same name. The list then reloads, because the new
                // file may add an entry.
                File.Copy(openfile, newpaht, true);

                //刷新列表
                InitControl(sender, e);

                MessageBox.Show(Resources.导入布局成功);
            }
            catch
            {
                // Copy failures, such as access denied, end here. A failure while reloading the
                // list also ends here.
                MessageBox.Show(Resources.导入布局失败);
            }
        }

        #endregion

        #region 删除全部布局
        /// <summary>
        /// 删除全部布局
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDeleteAllLayout_Click(object sender, EventArgs e)
        {
            // Holds the live item count and shrinks as entries are removed, so the loop bound
            // tracks the list.
            int index = this.lbLayoutConfig.Items.Count;

            bool IsDeleted = false;
            string name = string.Empty;

            for (int i = 0; i < index; i++)
            {
                name = Path.Combine(Application.StartupPath, "Layout", this.lbLayoutConfig.Items[i].ToString() + ".layout");
                // Entries whose file is already missing are skipped and stay in the list.
                if (!File.Exists(name))
                {
                    continue;
                }

                File.Delete(name);

                //删除的是当前布局则恢复默认布局
                if (m_display.CurrentLayoutName == this.lbLayoutConfig.Items[i].ToString())
                {
                    this.LayoutRestoreDefault?.Invoke();
                }

                // Removing shifts the later entries down by one. Stepping i and index back keeps
                // the next entry at the same position. For example, with 3 entries and position 0
                // deleted, i becomes -1 and then 0 again, and index becomes 2.
                this.lbLayoutConfig.Items.Remove(this.lbLayoutConfig.Items[i]);
                i--;
                index--;
                // The message appears only if at least one file was actually deleted.
                IsDeleted = true;
            }

            if (IsDeleted)
            {
                MessageBox.Show(Resources.操作成功);
            }
        }
        #endregion

        #region   切换界面布局
        /// <summary>
        /// 改变界面布局
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSetCurrentLayout_Click(object sender, EventArgs e)
        {
            if (this.lbLayoutConfig.SelectedItems.Count == 0)
            {
                MessageBox.Show(Resources.请选择布局);
                return;
            }

            // The list entry is passed as is, without ".layout". The handler must resolve the name
            // itself.
            string name = this.lbLayoutConfig.SelectedItem.ToString();

            //设置布局
            if (this.LayoutSetCurrent != null)
            {
                // With no handler attached, nothing changes, but the success message below is
                // still shown.
                this.LayoutSetCurrent(name);
            }

            MessageBox.Show(Resources.操作成功);
        }

        #endregion

        #region 恢复默认布局
        /// <summary>
        /// 恢复默认布局
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRestoreDefault_Click(object sender, EventArgs e)
        {
            //不为空
            if (this.LayoutRestoreDefault != null)
            {
                // Unlike setting a layout, success is reported here only when a handler exists to
                // do the restore.
                this.LayoutRestoreDefault();
                MessageBox.Show(Resources.操作成功);
            }
        }
        #endregion



        #region 界面布局
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Designer pattern: the managed components are released only on an explicit Dispose,
            // not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LayoutSetting));
            this.btnDeleteAllLayout = new System.Windows.Forms.Button();
            this.btnRestoreDefault = new System.Windows.Forms.Button();
            this.btnExportLayout = new System.Windows.Forms.Button();
            this.btnImportLayout = new System.Windows.Forms.Button();
            this.btnDeleteLayout = new System.Windows.Forms.Button();
            this.btnSetCurrentLayout = new System.Windows.Forms.Button();
            this.lbLayoutConfig = new System.Windows.Forms.ListBox();
            this.label3 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnDeleteAllLayout
            // 
            resources.ApplyResources(this.btnDeleteAllLayout, "btnDeleteAllLayout");
            this.btnDeleteAllLayout.Name = "btnDeleteAllLayout";
            this.btnDeleteAllLayout.UseVisualStyleBackColor = true;
            this.btnDeleteAllLayout.Click += new System.EventHandler(this.btnDeleteAllLayout_Click);
            // 
            // btnRestoreDefault
            // 
            resources.ApplyResources(this.btnRestoreDefault, "btnRestoreDefault");
            this.btnRestoreDefault.Name = "btnRestoreDefault";
            this.btnRestoreDefault.UseVisualStyleBackColor = true;
            this.btnRestoreDefault.Click += new System.EventHandler(this.btnRestoreDefault_Click);
            // 
            // btnExportLayout
            // 
            resources.ApplyResources(this.btnExportLayout, "btnExportLayout");
            this.btnExportLayout.Name = "btnExportLayout";
            this.btnExportLayout.UseVisualStyleBackColor = true;
            this.btnExportLayout.Click += new System.EventHandler(this.btnExportLayout_Click);
            // 
            // btnImportLayout
            // 
            resources.ApplyResources(this.btnImportLayout, "btnImportLayout");
            this.btnImportLayout.Name = "btnImportLayout";
            this.btnImportLayout.UseVisualStyleBackColor = true;
            this.btnImportLayout.Click += new System.EventHandler(this.btnImportLayout_Click);
            // 
            // btnDeleteLayout
            // 
            resources.ApplyResources(this.btnDeleteLayout, "btnDeleteLayout");
            this.btnDeleteLayout.Name = "btnDeleteLayout";
            this.btnDeleteLayout.UseVisualStyleBackColor = true;
            this.btnDeleteLayout.Click += new System.EventHandler(this.btnDeleteLayout_Click);
            // 
            // btnSetCurrentLayout
            // 
            resources.ApplyResources(this.btnSetCurrentLayout, "btnSetCurrentLayout");
            this.btnSetCurrentLayout.Name = "btnSetCurrentLayout";
            this.btnSetCurrentLayout.UseVisualStyleBackColor = true;
            this.btnSetCurrentLayout.Click += new System.EventHandler(this.btnSetCurrentLayout_Click);
            // 
            // lbLayoutConfig
            // 
            resources.ApplyResources(this.lbLayoutConfig, "lbLayoutConfig");
            this.lbLayoutConfig.FormattingEnabled = true;
            this.lbLayoutConfig.Name = "lbLayoutConfig";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.btnDeleteAllLayout);
            this.panel1.Controls.Add(this.btnRestoreDefault);
            this.panel1.Controls.Add(this.btnExportLayout);
            this.panel1.Controls.Add(this.btnImportLayout);
            this.panel1.Controls.Add(this.btnDeleteLayout);
            this.panel1.Controls.Add(this.btnSetCurrentLayout);
            this.panel1.Controls.Add(this.lbLayoutConfig);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Name = "panel1";
            // 
            // LayoutSetting
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "LayoutSetting";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.InitControl);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion


        /// <summary>
        /// 导出布局按钮
        /// </summary>
        private Button btnExportLayout;

        /// <summary>
        /// 删除布局按钮
        /// </summary>
        private Button btnDeleteLayout;

        /// <summary>
        /// 删除全部布局按钮
        /// </summary>
        private Button btnDeleteAllLayout;

        /// <summary>
        /// 设为当前布局按钮
        /// </summary>
        private Button btnSetCurrentLayout;

        /// <summary>
        /// 显示布局名
        /// </summary>
        private Label label3;

        /// <summary>
        /// 可用的布局名称集合
        /// </summary>
        private ListBox lbLayoutConfig;

        /// <summary>
        /// 导入布局
        /// </summary>
        private Button btnImportLayout;

        /// <summary>
        /// 恢复默认
        /// </summary>
        private Button btnRestoreDefault;

        /// <summary>
        /// 必需的设计器变量
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Container that holds all of the list and button controls added in InitializeComponent.
        /// </summary>
        private Panel panel1;
        #endregion

        #region 通讯部分
        /// <summary>
        /// 布局事件
        /// </summary>
        public event Action<string> LayoutSetCurrent;

        /// <summary>
        /// 恢复默认布局事件
        /// </summary>
        public event Action LayoutRestoreDefault;
        #endregion
    }
}
