/*
 * Collects support measurements for a wire line and turns them into an antenna height when OK is
 * pressed. On load, filling and selecting the combos triggers their handlers, which copy the
 * material's spacing and height into the numeric boxes and show or hide the air/non-air choice.
 * The radio handlers set useSpacing, and okButton_Click uses it together with showOptions to pick
 * a formula.
 */
using System.Windows.Forms;
using System;

namespace TelveVik.Controls
{
    public partial class WireLineForm : SkinForm
    {
        /// <summary>
        /// Read by callers through AntennaHeight; set to 0.0 when parsing fails on OK.
        /// </summary>
        private double antennaHeight;
        private bool useSpacing;
        /// <summary>
        /// Mirrors whether cb_Type index 0 is selected; only then does okButton_Click consult
        /// useSpacing.
        /// </summary>
        private bool showOptions;
        private string[] materials;
        private string[] types;
        /// <summary>
        /// Indexed by the material combo's index, as heights is, so both must stay as long as
        /// materials.
        /// </summary>
        private string[] spacings;
        private string[] heights;


        public WireLineForm()
        {

            // 支架材质及其间距、高度（最后一项为自定义）；类型 0 可选架空/非架空
            this.materials = new string[] { "自定义" };
            this.spacings = new string[] { "0" };
            this.heights = new string[] { "0" };
            this.types = new string[] { "拉线式", "固定式" };
            this.InitializeComponent();
        }

        private void WireLineForm_Load(object sender, EventArgs e)
        {
            this.LoadMaterials(0);
            this.LoadTypes(0);
            // Called directly because RB_Air is checked before its event is wired, so the default
            // vertical value would otherwise never be applied.
            this.RB_Air_CheckedChanged(this.RB_Air, EventArgs.Empty);
        }

        private void LoadMaterials(int index)
        {
            this.cb_Material.Items.Clear();
            foreach (string text in this.materials)
            {
                this.cb_Material.Items.Add(text);
            }
            // Setting the index raises SelectedIndexChanged, which fills the spacing and height
            // boxes.
            this.cb_Material.SelectedIndex = index;
        }

        private void UpdateSpacing(int index)
        {
            this.TB_Support_Space.Text = this.spacings[index];
            // Only the last entry is editable; with the single entry here, index 0 is last, so the
            // box is enabled.
            if (index == this.spacings.Length - 1)
            {
                this.TB_Support_Space.Enabled = true;
            }
            else
            {
                this.TB_Support_Space.Enabled = false;
            }
        }

        private void UpdateHeight(int index)
        {
            this.TB_Support_Height.Text = this.heights[index];
            if (index == this.heights.Length - 1)
            {
                this.TB_Support_Height.Enabled = true;
            }
            else
            {
                this.TB_Support_Height.Enabled = false;
            }
        }

        private void LoadTypes(int index)
        {
            this.cb_Type.Items.Clear();
            foreach (string text in this.types)
            {
                this.cb_Type.Items.Add(text);
            }
            this.cb_Type.SelectedIndex = index;
        }

        private void cb_Material_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateSpacing(this.cb_Material.SelectedIndex);
            this.UpdateHeight(this.cb_Material.SelectedIndex);
            if (this.cb_Material.SelectedIndex != this.materials.Length - 1)
            {
                this.cb_Type.Enabled = true;
            }
            else
            {
                this.cb_Type.Enabled = false;
            }
        }

        private void cb_Type_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.cb_Type.SelectedIndex == 0)
            {
                this.RB_NonAir.Visible = true;
                this.RB_Air.Visible = true;
                this.showOptions = true;
            }
            else
            {
                this.RB_NonAir.Visible = false;
                this.RB_Air.Visible = false;
                this.showOptions = false;
            }
        }

        /// <summary>
        /// Runs on both check and uncheck, like the non-air handler, so each overwrites the box and
        /// flag regardless.
        /// </summary>
        private void RB_Air_CheckedChanged(object sender, EventArgs e)
        {
            this.TB_Support_Vertical.Text = "3000";
            this.useSpacing = false;
        }

        private void RB_NonAir_CheckedChanged(object sender, EventArgs e)
        {
            this.TB_Support_Vertical.Text = this.TB_Support_Space.Text;
            this.useSpacing = true;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.showOptions)
                {
                    if (this.useSpacing)
                    {
                        double spacing = double.Parse(this.TB_Support_Space.Text);
                        double vertical = double.Parse(this.TB_Support_Vertical.Text);
                        // Vertical acts as a hypotenuse over the spacing: vertical 5, spacing 3
                        // and height 2 give sqrt(25 - 9) + 2 = 6.
                        this.antennaHeight = Math.Sqrt(Math.Pow(vertical, 2.0) - Math.Pow(spacing, 2.0)) + double.Parse(this.TB_Support_Height.Text);
                    }
                    else
                    {
                        this.antennaHeight = double.Parse(this.TB_Support_Vertical.Text) + double.Parse(this.TB_Support_Height.Text);
                    }
                }
                else
                {
                    this.antennaHeight = double.Parse(this.TB_Support_Vertical.Text) + double.Parse(this.TB_Support_Height.Text);
                }
            }
            catch
            {
                // Any parse failure yields 0.0, and the dialog still closes with OK.
                this.antennaHeight = 0.0;
            }
            this.DialogResult = DialogResult.OK;
        }
    }
}
