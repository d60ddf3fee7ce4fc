using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace TelveVik.Controls
{
	/// <summary>
	/// 
	/// </summary>
	public class ColorPicker : ComboBox
	{
		/// <summary>
		/// 
		/// </summary>
		private bool enableText;

		/// <summary>
		/// 
		/// </summary>
		public bool EnableText
		{
			get
			{
				return this.enableText;
			}
			set
			{
				this.enableText = value;
			}
		}


		/// <summary>
		/// 
		/// </summary>
		public Color Color
		{
			get
			{
				if(this.SelectedItem != null)
				{
					return (Color)this.SelectedItem;
				}
				else
				{
					// An empty selection reports red.
					return Color.Red;
				}
			}
			set
			{
				Color color;
				foreach(object item in this.Items)
				{
					color = (Color)item;
					// Matching is by ARGB, so a named color selects an equal unnamed entry; with
					// no match the selection stays unchanged.
					if(color.ToArgb() == value.ToArgb())
					{
						this.SelectedItem = item;
					}
				}
			}
		}

		/// <summary>
		/// 
		/// </summary>
		public ColorPicker()
		{
			this.InitializeComponent();
			// Under the designer the list stays empty and owner drawing is never switched on.
			if(IsInDesigner())
			{
				return;
			}
			object[] colors = new object[]
			{
				Color.Green,
				Color.Yellow,
				Color.Blue,
				Color.Red,
				Color.HotPink,
				Color.Black,
				Color.Brown,
				Color.Pink,
				Color.RoyalBlue,
				Color.YellowGreen,
				Color.Orange,
				Color.LightSeaGreen,
				Color.DarkRed,
				Color.DarkGray,
				Color.CornflowerBlue,
				Color.DarkOrchid
			};
			this.DrawMode = DrawMode.OwnerDrawVariable;
			this.DropDownStyle = ComboBoxStyle.DropDownList;
			this.Items.AddRange(colors);
			this.SelectedIndex = 0;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		private static bool IsInDesigner()
		{
			string fileName = Path.GetFileName(Application.ExecutablePath);
			if (fileName == null)
			{
				return false;
			}
			if (fileName.Length != 10)
			{
				return false;
			}
			// Only the host executable's file name is compared, ignoring case; the length test
			// rejects names that cannot match.
			return fileName.ToUpper() == "DEVENV.EXE";
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			Rectangle bounds;
			if(e.Index < 0)
			{
				return;
			}
			if(this.Items.Count < 1)
			{
				return;
			}
			if(e.Index >= this.Items.Count)
			{
				return;
			}
			e.DrawBackground();
			//绘制项目在combox中所占的区域大小
			bounds = new Rectangle(2, e.Bounds.Top + 1, e.Bounds.Width, e.Bounds.Height - 2);
			try
			{
				using(SolidBrush solidBrush = new SolidBrush((Color)this.Items[e.Index]))
				{
					e.Graphics.FillRectangle(solidBrush, bounds);
				}
			}
			catch
			{
			}
			base.OnDrawItem(e);
		}

		/// <summary>
		/// 
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.ItemHeight = 12;
			this.ResumeLayout(false);
		}
	}
}
