/*
 * Shows an image above a caption and acts as one clickable button. Render builds a picture box
 * that fills the control and a label docked at the bottom, and wires the hover and paint handlers.
 * The constructor then passes the picture box's clicks on to the control's own Click and
 * MouseClick events. Hover state lives in the picture box's Tag: entering sets it, leaving clears
 * it, and painting draws a translucent square only while it is set. Resizing scales the caption
 * font to the picture height.
 */
namespace TelveVik
{
        using System.Windows.Forms;
        using System.Drawing;
        using System.Drawing.Imaging;
        using System;
    [System.ComponentModel.DefaultEvent("Click")]
    public class ImgButton : UserControl
    {
        private System.ComponentModel.IContainer components;
        private Label label;
        private PictureBox pictureBox;

        public ImgButton()
        {
            Render();

            // The image covers most of the control, so clicks on it are raised again as this
            // control's MouseClick and Click events for its subscribers.
            this.pictureBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ImgBtn_MouseClick);
            this.pictureBox.Click += new System.EventHandler(this.ImgBtn_Click);
        }

        private void ImgBtn_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            PictureBox pb = (PictureBox)sender;

            Rectangle crect = pb.ClientRectangle;
            // The square's side comes from the client height and it is centred horizontally. With
            // a 100x96 client it is at x=(100-96)/2=2, 95x95. If the width is less than the
            // height, x is negative, for example -8 for 80x96.
            Rectangle rcBMP = new Rectangle((crect.Width - crect.Height) / 2, 0, crect.Height - 1, crect.Height - 1);
            // A non-null Tag means the pointer is over the image; only ImgBtn_MouseEnter sets it.
            if (pb.Tag != null)
            {
                using (Brush g = new System.Drawing.SolidBrush(Color.FromArgb(40, 235, 235, 235)))
                {
                    e.Graphics.FillRectangle(g, rcBMP);
                }
                using (Pen pen = new Pen(Color.FromArgb(80, 235, 235, 235), 1.5F))
                {
                    e.Graphics.DrawRectangle(pen, rcBMP);
                }
            }
        }
        /// <summary>
        /// 鼠标离开
        /// </summary>
        private void ImgBtn_MouseLeave(object sender, EventArgs e)
        {
            PictureBox pb = (PictureBox)sender;
            // Clearing the Tag and refreshing at once repaints without the highlight.
            pb.Tag = null;
            pb.Refresh();

        }
        /// <summary>
        /// 鼠标单击
        /// </summary>
        private void ImgBtn_Click(object sender, EventArgs e)
        {
            OnClick(e);
        }
        private void ImgBtn_MouseClick(object sender, MouseEventArgs e)
        {
            OnMouseClick(e);
        }
        /// <summary>
        /// 鼠标移入
        /// </summary>
        private void ImgBtn_MouseEnter(object sender, EventArgs e)
        {
            PictureBox pb = (PictureBox)sender;
            // Any non-null object marks the hover; its value is never read.
            pb.Tag = new object();
            pb.Refresh();
        }
        /// <summary>
        /// 调整标签大小
        /// </summary>
        private void ImgBtn_Resize(object sender, EventArgs e)
        {
            // A collapsed picture box would give a font size of zero or less, which the Font
            // constructor rejects.
            if (pictureBox.Height <= 0) return;
            Font old = label.Font;
            // The size is 13% of the picture height: at 96 pixels it is 12.48.
            label.Font = new Font(label.Font.FontFamily, (13f * pictureBox.Height) / 100f);
            // The old font is disposed only after the label holds the new one, so the label never
            // points at a disposed font.
            old.Dispose();
        }

        #region 组件设计器生成的代码
        /// <summary>
        /// 控件标签
        /// </summary>
        [System.ComponentModel.Category("TalsaTec")]
        public string HLabel
        {
            get { return label.Text; }
            set { label.Text = value; }
        }

        /// <summary>
        /// 控件图片
        /// </summary>
        [System.ComponentModel.Category("TalsaTec")]
        [System.ComponentModel.Bindable(true)]
        public Image HImage
        {
            get { return pictureBox.Image; }
            set { pictureBox.Image = value; }
        }
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应该释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region 组件设计器生成的代码
        //初始化控件
        private void Render()
        {
            label = new Label();
            pictureBox = new PictureBox();

            ((System.ComponentModel.ISupportInitialize)(pictureBox)).BeginInit();
            // Layout stays suspended while the children are set up; ResumeLayout(false) later
            // resumes it without forcing an immediate layout pass.
            SuspendLayout();
            // 
            // label
            // 
            label.Dock = DockStyle.Bottom;
            label.Font = new Font("微软雅黑", 12F);
            label.ForeColor = Color.White;
            label.ImeMode = ImeMode.NoControl;
            label.Location = new Point(0, 96);
            label.Name = "label";
            label.Size = new Size(100, 24);
            label.TabIndex = 14;
            label.Text = "工具按钮";
            label.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // pictureBox
            // 
            pictureBox.BackColor = Color.Transparent;
            pictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            pictureBox.Dock = DockStyle.Fill;
            pictureBox.ImeMode = ImeMode.NoControl;
            pictureBox.Location = new Point(0, 0);
            pictureBox.Name = "pictureBox";
            pictureBox.Size = new Size(100, 96);
            pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            pictureBox.TabIndex = 13;
            pictureBox.TabStop = false;
            pictureBox.MouseLeave += new System.EventHandler(this.ImgBtn_MouseLeave);
            pictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.ImgBtn_Paint);
            pictureBox.MouseEnter += new System.EventHandler(this.ImgBtn_MouseEnter);
            // 
            // control
            // 
            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.Transparent;
            // Docking is applied in reverse z-order, so the label (added last) takes the bottom
            // strip first and the Fill picture box gets the rest.
            Controls.Add(pictureBox);
            Controls.Add(label);
            Margin = new Padding(10);
            Name = "control";
            Size = new Size(100, 120);
            // This is attached after Size is set, so the initial size does not rescale the font.
            this.Resize += new System.EventHandler(this.ImgBtn_Resize);

            ((System.ComponentModel.ISupportInitialize)(pictureBox)).EndInit();
            ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
