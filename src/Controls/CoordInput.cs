/*
 * A fixed-size, always-on-top dialog that edits one coordinate point. The constructor lays out
 * seven labelled input rows and the OK and Cancel buttons. The Coord setter copies a CoordLib into
 * the boxes, and the getter builds a new CoordLib from them. The buttons close the form through
 * their DialogResult. The FormClosing handler keeps the form open on OK while any of the four
 * plain numeric boxes fails to parse. So a caller that reads Coord after an OK close gets parsed
 * values from those boxes.
 */
using System.Drawing;
using System.Windows.Forms;
using TelveVik.FunctionClass;

namespace TelveVik.Controls
{
    /// <summary>
    /// 编辑一个坐标点：点名、北、东、高程、纬度、经度、大地高
    /// </summary>
    public class CoordInput : Form
    {
        private TextBox TextBox_Name = new TextBox();
        private TextBox TextBox_North = new TextBox();
        private TextBox TextBox_East = new TextBox();
        private TextBox TextBox_Height = new TextBox();
        private CoordTextBox CoordTextBox_B = new CoordTextBox();
        private CoordTextBox CoordTextBox_L = new CoordTextBox();
        private TextBox TextBox_GeoHeight = new TextBox();
        private Button Button_OK = new Button();
        private Button Button_Cancel = new Button();

        public CoordInput()
        {
            Text = "坐标点";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // With a manual start position, the form opens at whatever Location holds instead of
            // being centred.
            StartPosition = FormStartPosition.Manual;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            TopMost = true;
            ClientSize = new Size(300, 300);
            CoordTextBox_B.AngleType = AngleFormat.Latitude;
            CoordTextBox_L.AngleType = AngleFormat.Longitude;
            // The labels and the boxes pair by index, so both arrays must keep the same length and
            // order.
            string[] labels = { "点名", "北坐标", "东坐标", "高程", "纬度", "经度", "大地高" };
            Control[] boxes = { TextBox_Name, TextBox_North, TextBox_East, TextBox_Height, CoordTextBox_B, CoordTextBox_L, TextBox_GeoHeight };
            // Rows are 34 pixels apart, and each label sits 3 pixels below its box. For example,
            // row 4 (纬度) puts its label at y 151 and its box at y 148. The last row's box ends at
            // y 240, above the buttons at y 260.
            for (int i = 0; i < boxes.Length; i++)
            {
                Controls.Add(new Label { Text = labels[i], Location = new Point(12, 15 + i * 34), AutoSize = true });
                boxes[i].Location = new Point(90, 12 + i * 34);
                boxes[i].Size = new Size(196, 24);
                // TabIndex follows the row order, so Tab moves from top to bottom.
                boxes[i].TabIndex = i;
                Controls.Add(boxes[i]);
            }
            foreach (CoordTextBox box in new[] { CoordTextBox_B, CoordTextBox_L })
            {
                box.UnitType = UnitFormat.typeDMS;
                box.DecimalPlaces = 4;
            }
            Button_OK.Text = "确定";
            Button_OK.DialogResult = DialogResult.OK;
            Button_OK.Location = new Point(110, 260);
            Button_Cancel.Text = "取消";
            Button_Cancel.DialogResult = DialogResult.Cancel;
            Button_Cancel.Location = new Point(200, 260);
            Controls.Add(Button_OK);
            Controls.Add(Button_Cancel);
            // Enter acts as OK and Esc acts as Cancel, through AcceptButton and CancelButton.
            AcceptButton = Button_OK;
            CancelButton = Button_Cancel;
            // The handler runs on every close, including the title-bar close, but it can only
            // block a close whose DialogResult is OK. The check also covers the 大地高 box; the
            // latitude and longitude boxes are not checked here.
            FormClosing += (sender, e) =>
            {
                double number;
                // 北、东坐标或高程无法解析时不以确定关闭
                e.Cancel = DialogResult == DialogResult.OK && !(double.TryParse(TextBox_North.Text, out number) && double.TryParse(TextBox_East.Text, out number) && double.TryParse(TextBox_Height.Text, out number) && double.TryParse(TextBox_GeoHeight.Text, out number));
            };
        }

        public CoordLib Coord
        {
            // Each read builds a new CoordLib. TryParse uses the current culture and leaves a
            // field at 0 when its text does not parse, so an empty 高程 box gives h = 0.
            get
            {
                CoordLib coord = new CoordLib();
                coord.Name = TextBox_Name.Text;
                double.TryParse(TextBox_North.Text, out coord.Coord.dNorth);
                double.TryParse(TextBox_East.Text, out coord.Coord.dEast);
                double.TryParse(TextBox_Height.Text, out coord.h);
                coord.B = CoordTextBox_B.Value;
                coord.L = CoordTextBox_L.Value;
                double.TryParse(TextBox_GeoHeight.Text, out coord.H);
                return coord;
            }
            // The numbers are written with four decimals, so 12.3 shows as 12.3000. B and L go
            // through the CoordTextBox Value property instead.
            set
            {
                TextBox_Name.Text = value.Name;
                TextBox_North.Text = value.Coord.dNorth.ToString("0.0000");
                TextBox_East.Text = value.Coord.dEast.ToString("0.0000");
                TextBox_Height.Text = value.h.ToString("0.0000");
                CoordTextBox_B.Value = value.B;
                CoordTextBox_L.Value = value.L;
                TextBox_GeoHeight.Text = value.H.ToString("0.0000");
            }
        }
    }
}
