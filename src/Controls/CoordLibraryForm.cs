/*
 * A modal Windows Forms dialog for editing a list of coordinate points and choosing some of them.
 * It reads the stored points on Load and writes the whole list back on FormClosing, with a null
 * path both times. The list _CoordList and the rows of ListView_CoordGrid are kept parallel, so
 * row i shows _CoordList[i] and each row's Tag points to that same CoordLib. Add, Insert, Modify,
 * Delete and Read change both together; OK returns the selected rows' Tags through CoordData.
 */
using System;

using System.Collections.Generic;

using System.ComponentModel;

using System.Windows.Forms;





using TelveVik.FunctionClass;

using TelveVik.DataSturct;


namespace TelveVik.Controls
{
	public class CoordLibraryForm : SkinForm
	{
		/// <summary>
		/// Number format for north, east and both heights: three decimals, so 12.3456 shows as
		/// "12.346".
		/// </summary>
		private const string coord_dataformat = "0.000";
		
		/// <summary>
		/// When true, Load hides the OK and Cancel buttons.
		/// </summary>
		private bool _Enable = false;
		private CoordLibrary _CoordClass = new CoordLibrary();
		/// <summary>
		/// The working list, index-aligned with the grid rows; Delete and Modify depend on that
		/// alignment.
		/// </summary>
		private List<CoordLib> _CoordList = new List<CoordLib>();
		/// <summary>
		/// Filled only by OK; stays null if the dialog closes any other way.
		/// </summary>
		private CoordLib[] _CoordData;
		
		public CoordLib[] CoordData {
			get { return this._CoordData; }
		}		
		public CoordLibraryForm() { InitializeComponent(); }
		
		
		# region 事件
		# region 关闭窗口
		private void Button_Cancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}
		# endregion
		
		
		# region 加载坐标库
		/// <summary>
		/// AddRange must run before AddCoordLib, because AddCoordLib takes row i's Tag from
		/// _CoordList[i], not from its argument.
		/// </summary>
		private void CoordLibraryForm_Load(object sender, EventArgs e)
		{
			CoordLib[] lib;
			
			if (this._Enable)
			{
				this.Button_OK.Visible = false;
				this.Button_Cancel.Visible = false;
			}
			
			this._CoordClass.Read(out lib, null);
			this._CoordList.AddRange(lib);
			this.AddCoordLib(lib);
		}
		# endregion
		
		
		# region 删除坐标
		/// <summary>
		/// Only this handler and OK look past the first selected row.
		/// </summary>
		private void Button_Delete_Click(object sender, EventArgs e)
		{
			int count = this.ListView_CoordGrid.Items.Count;
			if (count <= 0)
				return;
			
			// i advances only past unselected rows, since a removal shifts the next row into index
			// i; e.g. rows 0–3 with 1 and 2 selected: i=0 stays, row 1 is removed, old row 2 moves
			// to index 1 and is removed, old row 3 is kept.
			int i = 0;
			while (i < count)
			{
				if (this.ListView_CoordGrid.Items[i].Selected)
				{
					this._CoordList.RemoveAt(i);
					this.ListView_CoordGrid.Items.RemoveAt(i);
					count--;
				}
				else
				{
					i++;
				}
			}
		}
		# endregion
		
		
		# region 确定按钮
		/// <summary>
		/// With nothing selected it shows a message and leaves the dialog open; on an exception it
		/// also returns, leaving _CoordData as it was.
		/// </summary>
		private void Button_OK_Click(object sender, EventArgs e)
		{
			List<CoordLib> coordlibList = new List<CoordLib>();
			
			try
			{
				int SelectCount = this.ListView_CoordGrid.SelectedItems.Count;
			
				if (SelectCount==0)
				{
					MessageBox.Show(Properties.Resources.MsgNoSelectCoord);
					return;
				}
			
				for(int i=0; i<SelectCount; i++)
				{
					coordlibList.Add((CoordLib)this.ListView_CoordGrid.SelectedItems[i].Tag);
				}
			}
			catch 
			{
				MessageBox.Show(Properties.Resources.MsgException);
				return;
			}
			
			this._CoordData = coordlibList.ToArray();
			// Setting DialogResult closes the modal dialog.
			this.DialogResult = DialogResult.OK;
		}
		# endregion
		
		
		# region 增加按钮
		private void Button_Add_Click(object sender, EventArgs e)
		{
			CoordInput input = new CoordInput();
			
			CoordLib coord = new CoordLib();
			// The default name uses the current row count, e.g. five rows give "Pt5", even if that
			// name already exists.
			int MaxIndex = this.ListView_CoordGrid.Items.Count;
			coord.Name = "Pt" + MaxIndex.ToString();
			input.Coord = coord;
			// Places the input box so its bottom lines up with the grid's bottom, using the grid's
			// Left and Bottom converted through the form's PointToScreen.
			input.Location = this.PointToScreen(new System.Drawing.Point(this.ListView_CoordGrid.Left, this.ListView_CoordGrid.Bottom - input.Height));
			
			if (input.ShowDialog() != DialogResult.OK)
				return;
			
			coord = input.Coord;
			this._CoordList.Add(coord);

			// Seven columns in grid order: name, north, east, h, B as latitude (true), L as
			// longitude (false), H.
			ListViewItem item = new ListViewItem(new string[] { coord.Name, coord.Coord.dNorth.ToString(coord_dataformat), coord.Coord.dEast.ToString(coord_dataformat),coord.h.ToString(coord_dataformat),
																Units.ToFormatCoord(coord.B,TalsaTecSys.CurrentDisplayConfig.DisplayUnits.CoordUnit,true),Units.ToFormatCoord(coord.L,TalsaTecSys.CurrentDisplayConfig.DisplayUnits.CoordUnit,false),coord.H.ToString(coord_dataformat)});
			item.Tag = this._CoordList[this._CoordList.Count - 1];
			this.ListView_CoordGrid.Items.Add(item);
		}
		# endregion
		
		
		# region 插入坐标库
		/// <summary>
		/// Puts the new point before the first selected row, at the same index in the list and the
		/// grid, so they stay aligned.
		/// </summary>
		private void Button_Insert_Click(object sender, EventArgs e)
		{
			if (this.ListView_CoordGrid.SelectedIndices.Count <= 0)
				return;
			
			int index = this.ListView_CoordGrid.SelectedIndices[0];
			CoordInput input = new CoordInput();

			CoordLib coord = new CoordLib(); ListViewItem item;
			coord.Name = "Pt" + this.ListView_CoordGrid.Items.Count.ToString();
			input.Coord = coord;
			input.Location = this.PointToScreen(new System.Drawing.Point(this.ListView_CoordGrid.Left, this.ListView_CoordGrid.Bottom - input.Height));

			if (input.ShowDialog() != DialogResult.OK)
				return;
			
			coord = input.Coord;
			this._CoordList.Insert(index, coord);
			item = new ListViewItem(new string[] { coord.Name, coord.Coord.dNorth.ToString(coord_dataformat), coord.Coord.dEast.ToString(coord_dataformat),
													coord.h.ToString(coord_dataformat),Units.ToFormatCoord(coord.B,TalsaTecSys.CurrentDisplayConfig.DisplayUnits.CoordUnit,true),Units.ToFormatCoord(coord.L,TalsaTecSys.CurrentDisplayConfig.DisplayUnits.CoordUnit,false),coord.H.ToString(coord_dataformat)});
			item.Tag = this._CoordList[index];
			this.ListView_CoordGrid.Items.Insert(index, item);
		}
		# endregion
			
			
			
		# region 修改坐标
		private void Button_Modify_Click(object sender, EventArgs e)
		{  
			if (this.ListView_CoordGrid.SelectedIndices.Count <= 0)
				return;
			
			int index = this.ListView_CoordGrid.SelectedIndices[0];
			CoordInput input = new CoordInput();
			input.Location = this.PointToScreen(new System.Drawing.Point(this.ListView_CoordGrid.Left, this.ListView_CoordGrid.Bottom - input.Height));
			// The input box gets the row's own CoordLib object from its Tag.
			input.Coord = (CoordLib)this.ListView_CoordGrid.SelectedItems[0].Tag;
			
			if (input.ShowDialog() == DialogResult.OK)
			{
				this._CoordList[index] = input.Coord;
				ListViewItem item = new ListViewItem(
					new string[] { input.Coord.Name, input.Coord.Coord.dNorth.ToString(coord_dataformat), input.Coord.Coord.dEast.ToString(coord_dataformat), input.Coord.h.ToString(coord_dataformat),
						Units.ToFormatCoord(input.Coord.B, TalsaTecSys.CurrentDisplayConfig.DisplayUnits.CoordUnit, true), Units.ToFormatCoord(input.Coord.L, TalsaTecSys.CurrentDisplayConfig.DisplayUnits.CoordUnit, false), input.Coord.H.ToString(coord_dataformat) });
				item.Tag = this._CoordList[index];
				// The row is removed and a new one inserted at the same index to refresh its text.
				this.ListView_CoordGrid.Items.RemoveAt(index);
				this.ListView_CoordGrid.Items.Insert(index, item);
			}
		}
		# endregion
		
		# region 读取坐标库
		private void Button_Read_Click(object sender, EventArgs e)
		{
			bool tag; CoordLib[] CoordData;
			string pathfile;
			
			if (this.OpenFileDialog_CoordFile.ShowDialog()==DialogResult.OK)
			{
				pathfile = this.OpenFileDialog_CoordFile.FileName;
			}
			else
			{
				return;
			}
			
			CoordData = new CoordLib[0];
			tag = false;
			
			// FilterIndex is 1-based; filters 1 and 3 both go through Read, and filter 2 goes
			// through ReadDXF.
			if (this.OpenFileDialog_CoordFile.FilterIndex ==1)               //格式坐标库
			{
				tag = this._CoordClass.Read(out CoordData, pathfile);
			}
			else if (this.OpenFileDialog_CoordFile.FilterIndex == 3)
			{
				tag = this._CoordClass.Read(out CoordData, pathfile);
			}
			else if (this.OpenFileDialog_CoordFile.FilterIndex == 2)        //DXF坐标库
			{
				tag = this._CoordClass.ReadDXF(out CoordData, pathfile);
			}
			
			// 读取失败
			if (!tag)
			{
				MessageBox.Show(Properties.Resources.MsgNoFileLoaded);
			}
			
			if (CoordData.Length == 0)
				return;
			
			this._CoordList.AddRange(CoordData);
			
			int count = CoordData.Length;
			string[] values = new string[7];
			ListViewItem item = new ListViewItem();
			for (int i = 0; i < count; i++)
			{
				values[0] = CoordData[i].Name;
				values[1] = CoordData[i].Coord.dNorth.ToString(coord_dataformat);
				values[2] = CoordData[i].Coord.dEast.ToString(coord_dataformat);
				values[3] = CoordData[i].h.ToString(coord_dataformat);
				values[4] = Units.ToFormatCoord(CoordData[i].B, TalsaTecSys.CurrentDisplayConfig.DisplayUnits.CoordUnit, true);
				values[5] = Units.ToFormatCoord(CoordData[i].L, TalsaTecSys.CurrentDisplayConfig.DisplayUnits.CoordUnit, false);
				values[6] = CoordData[i].H.ToString(coord_dataformat);
				item = new ListViewItem(values);
				// Points each new row at the block just appended; e.g. a list of 4 plus 3 read
				// points gives Tags at indices 4, 5 and 6.
				item.Tag = this._CoordList[this._CoordList.Count - count + i];
				this.ListView_CoordGrid.Items.Add(item);
			}
		}
		# endregion
		
		
		# region 保存坐标库
		/// <summary>
		/// Saves the grid rows in display order; an empty grid returns before the save dialog
		/// opens.
		/// </summary>
		private void Button_Save_Click(object sender, EventArgs e)
		{
			string filename;
			bool tag;
			
			List<CoordLib> coordList = new List<CoordLib>();
			CoordLib coord = new CoordLib();
			int count = this.ListView_CoordGrid.Items.Count;
			for (int i = 0; i < count; i++)
			{
				coord = (CoordLib)this.ListView_CoordGrid.Items[i].Tag;
				coordList.Add(coord);
			}
			
			if (coordList.Count <= 0)
				return;
			
			if (this.SaveFileDialog_CoordFile.ShowDialog()==DialogResult.OK)
			{
				 filename = this.SaveFileDialog_CoordFile.FileName;
			}
			else
			{
				return;
			}
			
			// The success message depends on the bool from Write or WriteDXF; an exception shows
			// the generic message.
			tag = true;
			try
			{
				 if (this.SaveFileDialog_CoordFile.FilterIndex == 1)				//格式坐标库
				{
					tag = this._CoordClass.Write(coordList.ToArray(), filename);
				}
				else if (this.SaveFileDialog_CoordFile.FilterIndex == 3)
				{
					tag = this._CoordClass.Write(coordList.ToArray(), filename);
				}
				else if(this.SaveFileDialog_CoordFile.FilterIndex == 2)			//DXF坐标库
				{
					tag = this._CoordClass.WriteDXF(coordList.ToArray(), filename);
				}
				
				if (tag)
				{
					MessageBox.Show(Properties.Resources.MsgSaveSuccess);
				}
			}
			catch 
			{
				MessageBox.Show(Properties.Resources.MsgException);
			}		
		}
		# endregion
		
		
		# region 保存数据
		/// <summary>
		/// Runs however the dialog closes, including Cancel, so every edit made in the dialog is
		/// written with the null path that Load read from.
		/// </summary>
		private void CoordLibraryForm_FormClosing(Object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			_CoordClass.Write(this._CoordList.ToArray(), null);
		}
		# endregion
		# endregion
		
		
		# region 自定义方法
		//填充坐标库
		private void AddCoordLib(CoordLib[] coordLib)
		{
			// Clears the grid first, so it ends up showing only the passed array.
			this.ListView_CoordGrid.Items.Clear();
			
			int count = coordLib.Length;
			string[] values = new string[7];
			ListViewItem item = new ListViewItem();
			for (int i = 0; i < count; i++)
			{
				CoordLib coord = coordLib[i];
				values[0] = coord.Name;
				values[1] = coord.Coord.dNorth.ToString(coord_dataformat);
				values[2] = coord.Coord.dEast.ToString(coord_dataformat);
				values[3] = coord.h.ToString(coord_dataformat);
				values[4] = Units.ToFormatCoord(coord.B, TalsaTecSys.CurrentDisplayConfig.DisplayUnits.CoordUnit, true);
				values[5] = Units.ToFormatCoord(coord.L, TalsaTecSys.CurrentDisplayConfig.DisplayUnits.CoordUnit, false);
				values[6] = coord.H.ToString(coord_dataformat);
				
				item = new ListViewItem(values);
				item.Tag = this._CoordList[i];
				this.ListView_CoordGrid.Items.Add(item);
			}
		}
		# endregion
		
		
		# region 窗体设计
		/// <summary>
		/// Disposes the designer's component container along with the form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Builds the controls and takes text, sizes and dialog filters from the form's resources;
		/// the order of the Read and Save filters sets the FilterIndex values used above. The form
		/// has no border, stays on top, stays out of the taskbar and shows the grid as a full-row
		/// details view.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CoordLibraryForm));
			this.Panel_Main = new System.Windows.Forms.Panel();
			this.Button_Read = new System.Windows.Forms.Button();
			this.Button_Save = new System.Windows.Forms.Button();
			this.Button_Add = new System.Windows.Forms.Button();
			this.Button_Insert = new System.Windows.Forms.Button();
			this.ListView_CoordGrid = new System.Windows.Forms.ListView();
			this.ColumnHeader_Name = new System.Windows.Forms.ColumnHeader();
			this.ColumnHeader_North = new System.Windows.Forms.ColumnHeader();
			this.ColumnHeader_East = new System.Windows.Forms.ColumnHeader();
			this.ColumnHeader_Height = new System.Windows.Forms.ColumnHeader();
			this.ColumnHeader_Latitude = new System.Windows.Forms.ColumnHeader();
			this.ColumnHeader_Longitude = new System.Windows.Forms.ColumnHeader();
			this.ColumnHeader_GeoHeight = new System.Windows.Forms.ColumnHeader();
			this.Button_Cancel = new System.Windows.Forms.Button();
			this.Button_OK = new System.Windows.Forms.Button();
			this.Button_Modify = new System.Windows.Forms.Button();
			this.Button_Delete = new System.Windows.Forms.Button();
			this.SaveFileDialog_CoordFile = new System.Windows.Forms.SaveFileDialog();
			this.OpenFileDialog_CoordFile = new System.Windows.Forms.OpenFileDialog();
			this.Panel_Main.SuspendLayout();
			this.SuspendLayout();
			// 
			// Panel_Main
			// 
			this.Panel_Main.Controls.Add(this.Button_Read);
			this.Panel_Main.Controls.Add(this.Button_Save);
			this.Panel_Main.Controls.Add(this.Button_Add);
			this.Panel_Main.Controls.Add(this.Button_Insert);
			this.Panel_Main.Controls.Add(this.ListView_CoordGrid);
			this.Panel_Main.Controls.Add(this.Button_Cancel);
			this.Panel_Main.Controls.Add(this.Button_OK);
			this.Panel_Main.Controls.Add(this.Button_Modify);
			this.Panel_Main.Controls.Add(this.Button_Delete);
			resources.ApplyResources(this.Panel_Main, "Panel_Main");
			this.Panel_Main.Name = "Panel_Main";
			// 
			// Button_Read
			// 
			resources.ApplyResources(this.Button_Read, "Button_Read");
			this.Button_Read.Name = "Button_Read";
			this.Button_Read.UseVisualStyleBackColor = true;
			this.Button_Read.Click += new System.EventHandler(this.Button_Read_Click);
			// 
			// Button_Save
			// 
			resources.ApplyResources(this.Button_Save, "Button_Save");
			this.Button_Save.Name = "Button_Save";
			this.Button_Save.UseVisualStyleBackColor = true;
			this.Button_Save.Click += new System.EventHandler(this.Button_Save_Click);
			// 
			// Button_Add
			// 
			resources.ApplyResources(this.Button_Add, "Button_Add");
			this.Button_Add.Name = "Button_Add";
			this.Button_Add.UseVisualStyleBackColor = true;
			this.Button_Add.Click += new System.EventHandler(this.Button_Add_Click);
			// 
			// Button_Insert
			// 
			resources.ApplyResources(this.Button_Insert, "Button_Insert");
			this.Button_Insert.Name = "Button_Insert";
			this.Button_Insert.UseVisualStyleBackColor = true;
			this.Button_Insert.Click += new System.EventHandler(this.Button_Insert_Click);
			// 
			// ListView_CoordGrid
			// 
			this.ListView_CoordGrid.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.ColumnHeader_Name,
				this.ColumnHeader_North,
				this.ColumnHeader_East,
				this.ColumnHeader_Height,
				this.ColumnHeader_Latitude,
				this.ColumnHeader_Longitude,
				this.ColumnHeader_GeoHeight});
			resources.ApplyResources(this.ListView_CoordGrid, "ListView_CoordGrid");
			this.ListView_CoordGrid.FullRowSelect = true;
			this.ListView_CoordGrid.GridLines = true;
			this.ListView_CoordGrid.HideSelection = false;
			this.ListView_CoordGrid.Name = "ListView_CoordGrid";
			this.ListView_CoordGrid.UseCompatibleStateImageBehavior = false;
			this.ListView_CoordGrid.View = System.Windows.Forms.View.Details;
			// 
			// ColumnHeader_Name
			// 
			resources.ApplyResources(this.ColumnHeader_Name, "ColumnHeader_Name");
			// 
			// ColumnHeader_North
			// 
			resources.ApplyResources(this.ColumnHeader_North, "ColumnHeader_North");
			// 
			// ColumnHeader_East
			// 
			resources.ApplyResources(this.ColumnHeader_East, "ColumnHeader_East");
			// 
			// ColumnHeader_Height
			// 
			resources.ApplyResources(this.ColumnHeader_Height, "ColumnHeader_Height");
			// 
			// ColumnHeader_Latitude
			// 
			resources.ApplyResources(this.ColumnHeader_Latitude, "ColumnHeader_Latitude");
			// 
			// ColumnHeader_Longitude
			// 
			resources.ApplyResources(this.ColumnHeader_Longitude, "ColumnHeader_Longitude");
			// 
			// ColumnHeader_GeoHeight
			// 
			resources.ApplyResources(this.ColumnHeader_GeoHeight, "ColumnHeader_GeoHeight");
			// 
			// Button_Cancel
			// 
			resources.ApplyResources(this.Button_Cancel, "Button_Cancel");
			this.Button_Cancel.Name = "Button_Cancel";
			this.Button_Cancel.UseVisualStyleBackColor = true;
			this.Button_Cancel.Click += new System.EventHandler(this.Button_Cancel_Click);
			// 
			// Button_OK
			// 
			resources.ApplyResources(this.Button_OK, "Button_OK");
			this.Button_OK.Name = "Button_OK";
			this.Button_OK.UseVisualStyleBackColor = true;
			this.Button_OK.Click += new System.EventHandler(this.Button_OK_Click);
			// 
			// Button_Modify
			// 
			resources.ApplyResources(this.Button_Modify, "Button_Modify");
			this.Button_Modify.Name = "Button_Modify";
			this.Button_Modify.UseVisualStyleBackColor = true;
			this.Button_Modify.Click += new System.EventHandler(this.Button_Modify_Click);
			// 
			// Button_Delete
			// 
			resources.ApplyResources(this.Button_Delete, "Button_Delete");
			this.Button_Delete.Name = "Button_Delete";
			this.Button_Delete.UseVisualStyleBackColor = true;
			this.Button_Delete.Click += new System.EventHandler(this.Button_Delete_Click);
			// 
			// SaveFileDialog_CoordFile
			// 
			this.SaveFileDialog_CoordFile.DefaultExt = "txt";
			resources.ApplyResources(this.SaveFileDialog_CoordFile, "SaveFileDialog_CoordFile");
			// 
			// OpenFileDialog_CoordFile
			// 
			this.OpenFileDialog_CoordFile.DefaultExt = "txt";
			resources.ApplyResources(this.OpenFileDialog_CoordFile, "OpenFileDialog_CoordFile");
			// 
			// CoordLibraryForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.Panel_Main);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CoordLibraryForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.TopMost = true;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CoordLibraryForm_FormClosing);
			this.Load += new System.EventHandler(this.CoordLibraryForm_Load);
			this.Panel_Main.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		
		/// <summary>
		/// Container for the designer's components, released in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel Panel_Main;
		private System.Windows.Forms.Button Button_Delete;
		private System.Windows.Forms.Button Button_Modify;
		private System.Windows.Forms.Button Button_OK;
		private System.Windows.Forms.Button Button_Cancel;
		private System.Windows.Forms.ListView ListView_CoordGrid;
		private System.Windows.Forms.ColumnHeader ColumnHeader_Name;
		private System.Windows.Forms.ColumnHeader ColumnHeader_North;
		private System.Windows.Forms.ColumnHeader ColumnHeader_East;
		private System.Windows.Forms.ColumnHeader ColumnHeader_Height;
		private System.Windows.Forms.ColumnHeader ColumnHeader_Latitude;
		private System.Windows.Forms.ColumnHeader ColumnHeader_Longitude;
		private System.Windows.Forms.ColumnHeader ColumnHeader_GeoHeight;
		private System.Windows.Forms.Button Button_Insert;
		private System.Windows.Forms.Button Button_Read;
		private System.Windows.Forms.Button Button_Add;
		private System.Windows.Forms.Button Button_Save;
		private System.Windows.Forms.SaveFileDialog SaveFileDialog_CoordFile;
		private System.Windows.Forms.OpenFileDialog OpenFileDialog_CoordFile;
		# endregion
	}
}
