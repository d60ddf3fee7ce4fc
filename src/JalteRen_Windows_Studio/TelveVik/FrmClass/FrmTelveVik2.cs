using System.IO.Ports;
using System.Timers;
using System.Windows.Forms;
using HC_CollectorRealize;
using CollectorRealize;
using TelveVik.AppForms;
using TelveVik.DataSturct;
using TelveVik.Device;
using TelveVik.FunctionClass;
using HCWinForm;
using RegisterRelateLib;
using DockPanel = WeifenLuo.WinFormsUI.Docking.DockPanel;
using DockState = WeifenLuo.WinFormsUI.Docking.DockState;
using DockContent = WeifenLuo.WinFormsUI.Docking.DockContent;
using System.Runtime.CompilerServices;
using System.Net.Sockets;
using WaterColorArr;
using ZHDCommLib;

namespace TelveVik.AppForms
{
	public class FrmTelveVik2 : BaseForm, IMessageFilter
	{
	}
}
