namespace TelveVik.Controls
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;

	public partial class HeightEdit
	{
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
			((ISupportInitialize)this).BeginInit();
			this.SuspendLayout();
			this.Cursor = Cursors.Cross;
			this.MouseLeave += new EventHandler(this.HeightEdit_MouseLeave);
			this.MouseMove += new MouseEventHandler(this.HeightEdit_MouseMove);
			this.MouseDown += new MouseEventHandler(this.HeightEdit_MouseDown);
			this.Paint += new PaintEventHandler(this.HeightEdit_Paint);
			this.MouseUp += new MouseEventHandler(this.HeightEdit_MouseUp);
			this.SizeChanged += new EventHandler(this.HeightEdit_SizeChanged);
			((ISupportInitialize)this).EndInit();
			this.ResumeLayout(false);
		}
	}
}
