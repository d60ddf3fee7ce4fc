// Stand-in for DockPanelSuite (WeifenLuo.WinFormsUI.Docking), which no registry serves:
// a panel that holds dock contents, and a content form that can be put on or taken off a panel.
using System.Collections.Generic;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    public enum DockState { Unknown }

    public class DockPanel : Panel
    {
        public List<DockContent> Contents { get; } = new List<DockContent>();
    }

    public class DockContent : Form
    {
        private DockPanel dockPanel;

        /// <summary>The panel the content is on; null takes it off its panel.</summary>
        public DockPanel DockPanel
        {
            get { return dockPanel; }
            set
            {
                if (dockPanel != null) dockPanel.Contents.Remove(this);
                dockPanel = value;
                if (dockPanel != null) dockPanel.Contents.Add(this);
            }
        }
    }
}
