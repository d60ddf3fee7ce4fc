// Stand-in for the vendor's ZHD.Win32: PostMessage to a window of this process (Mono has no user32)
// and the GPS power control of the vendor's WinCE handheld (not such a handheld: power always on).
using System;
using System.Reflection;
using System.Windows.Forms;

namespace ZHD.Win32
{
    public static class Win32API
    {
        public static bool PostMessage(int hwnd, int msg, int wParam, int lParam)
        {
            // Unlike Win32 PostMessage, this reaches only Controls of this process; anything else
            // gives false.
            Control target = Control.FromHandle((IntPtr)hwnd);
            if (target == null)
                return false;
            MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
            Message m = Message.Create((IntPtr)hwnd, msg, (IntPtr)wParam, (IntPtr)lParam);
            target.BeginInvoke((MethodInvoker)delegate { wndProc.Invoke(target, new object[] { m }); });
            return true;
        }
    }

    public class ZCore
    {
        public enum QType { None, QMobile }

        private static readonly ZCore instance = new ZCore();

        public static ZCore Instance { get { return instance; } }

        public QType QSeriesType { get { return QType.None; } }

        public static bool GetGPSPowerState() { return true; }

        public static void OpenGPS() { }

        public static void CloseGPS() { }
    }
}
