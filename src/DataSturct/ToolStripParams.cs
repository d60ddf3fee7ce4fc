/*
 * Stores toolbar settings: icon size as comma-separated text, default 24,24, and a comma-separated
 * list of style names in Flag.
 */
namespace TelveVik.DataSturct
{
    /// <summary>
    /// 工具栏大小
    /// </summary>
    public class ToolStripParams
    {
        public string IconSize;
        public bool ShowText;
        public bool Show3D;
        public string Flag;
        public ToolStripParams()
        {
            this.IconSize = "24,24";
            this.Flag = "Butter,BlueScreen,BugdeVisualStudio,Cacao,Gesso,Tonys,VisualStudio";
        }
    }
}
