using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TelveVik.Controls
{
	public partial class WireLineForm : SkinForm
	{
        private IContainer components;
        private Label label6;
        private Label label2;
        private Label label1;
        private Label label3;
        private Label label4;
        private ComboBox cb_Material;
        private ComboBox cb_Type;
        private RadioButton RB_Air;
        private RadioButton RB_NonAir;
        private PictureBox picture;
        private Button okButton;
        private NumericUpDown TB_Support_Space;
        private NumericUpDown TB_Support_Height;
        private NumericUpDown TB_Support_Vertical;

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(WireLineForm));

            this.label6 = new Label();
            this.label2 = new Label();
            this.label1 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.cb_Material = new ComboBox();
            this.cb_Type = new ComboBox();
            this.RB_Air = new RadioButton();
            this.RB_NonAir = new RadioButton();
            this.picture = new PictureBox();
            this.okButton = new Button();
            this.TB_Support_Space = new NumericUpDown();
            this.TB_Support_Height = new NumericUpDown();
            this.TB_Support_Vertical = new NumericUpDown();
            ((ISupportInitialize)this.picture).BeginInit();
            ((ISupportInitialize)this.TB_Support_Space).BeginInit();
            ((ISupportInitialize)this.TB_Support_Height).BeginInit();
            ((ISupportInitialize)this.TB_Support_Vertical).BeginInit();
            this.SuspendLayout();

            componentResourceManager.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";

            componentResourceManager.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";

            componentResourceManager.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";

            componentResourceManager.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";

            componentResourceManager.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";

            componentResourceManager.ApplyResources(this.cb_Material, "cb_Material");
            this.cb_Material.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cb_Material.FormattingEnabled = true;
            this.cb_Material.Name = "cb_Material";
            this.cb_Material.SelectedIndexChanged += new EventHandler(this.cb_Material_SelectedIndexChanged);

            componentResourceManager.ApplyResources(this.cb_Type, "cb_Type");
            this.cb_Type.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cb_Type.FormattingEnabled = true;
            this.cb_Type.Name = "cb_Type";
            this.cb_Type.SelectedIndexChanged += new EventHandler(this.cb_Type_SelectedIndexChanged);

            componentResourceManager.ApplyResources(this.RB_Air, "RB_Air");
            this.RB_Air.Checked = true;
            this.RB_Air.Name = "RB_Air";
            this.RB_Air.TabStop = true;
            this.RB_Air.UseVisualStyleBackColor = true;
            this.RB_Air.CheckedChanged += new EventHandler(this.RB_Air_CheckedChanged);

            componentResourceManager.ApplyResources(this.RB_NonAir, "RB_NonAir");
            this.RB_NonAir.Name = "RB_NonAir";
            this.RB_NonAir.UseVisualStyleBackColor = true;
            this.RB_NonAir.CheckedChanged += new EventHandler(this.RB_NonAir_CheckedChanged);

            componentResourceManager.ApplyResources(this.picture, "picture");
            this.picture.Image = global::TelveVik.Properties.Resources.wire_line;
            this.picture.Name = "picture";
            this.picture.TabStop = false;

            componentResourceManager.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.okButton_Click);

            componentResourceManager.ApplyResources(this.TB_Support_Space, "TB_Support_Space");
            this.TB_Support_Space.DecimalPlaces = 4;
            this.TB_Support_Space.Increment = new decimal(new int[] { 1, 0, 0, 196608 });
            this.TB_Support_Space.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.TB_Support_Space.Name = "TB_Support_Space";

            componentResourceManager.ApplyResources(this.TB_Support_Height, "TB_Support_Height");
            this.TB_Support_Height.DecimalPlaces = 4;
            this.TB_Support_Height.Increment = new decimal(new int[] { 1, 0, 0, 196608 });
            this.TB_Support_Height.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.TB_Support_Height.Name = "TB_Support_Height";

            componentResourceManager.ApplyResources(this.TB_Support_Vertical, "TB_Support_Vertical");
            this.TB_Support_Vertical.DecimalPlaces = 4;
            this.TB_Support_Vertical.Increment = new decimal(new int[] { 1, 0, 0, 196608 });
            this.TB_Support_Vertical.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.TB_Support_Vertical.Name = "TB_Support_Vertical";

            componentResourceManager.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.TB_Support_Vertical);
            this.Controls.Add(this.TB_Support_Height);
            this.Controls.Add(this.TB_Support_Space);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.picture);
            this.Controls.Add(this.RB_NonAir);
            this.Controls.Add(this.RB_Air);
            this.Controls.Add(this.cb_Type);
            this.Controls.Add(this.cb_Material);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label6);
            this.ForeColor = SystemColors.ControlText;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WireDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new EventHandler(this.WireLineForm_Load);
            ((ISupportInitialize)this.picture).EndInit();
            ((ISupportInitialize)this.TB_Support_Space).EndInit();
            ((ISupportInitialize)this.TB_Support_Height).EndInit();
            ((ISupportInitialize)this.TB_Support_Vertical).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public double AntennaHeight
        {
            get
            {
                return this.antennaHeight;
            }
            set
            {
                this.antennaHeight = value;
            }
        }
	}
}
