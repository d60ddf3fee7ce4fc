/*
 * Declares a main form that derives from the shared base form and can act as a Windows Forms
 * message filter; its filter returns false, which lets every message through.
 */
using System.IO.Ports;
using System.Timers;
using System.Windows.Forms;
using TelveVik.AppForms;
using TelveVik.DataSturct;
using TelveVik.FunctionClass;
using RegisterRelateLib;
using DockPanel = WeifenLuo.WinFormsUI.Docking.DockPanel;
using DockState = WeifenLuo.WinFormsUI.Docking.DockState;
using DockContent = WeifenLuo.WinFormsUI.Docking.DockContent;
using System.Runtime.CompilerServices;
using System.Net.Sockets;

namespace TelveVik.AppForms
{
	public class FrmTelveVik2 : TelveVik.Controls.BaseMainFrm, IMessageFilter
	{
		public bool PreFilterMessage(ref Message m) { return false; }
	}
}
