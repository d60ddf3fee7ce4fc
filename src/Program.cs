/*
 * Shows a splash form until it closes, then checks for the dongle and quits with a message if it
 * is absent. Otherwise the main form is registered as a message filter and run as the
 * application's main window.
 */
using System;
using System.Windows.Forms;
using TelveVik.DataSturct;

namespace TelveVik
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new TelveVik.Controls.StartForm());   // 启动画面，自行关闭
            if (!TalsaTecSys.CurrentDog.CheckDog())                // DogControl.CheckDog()：无加密狗时返回 false
            {
                MessageBox.Show(TelveVik.Properties.Resources.DogNotFound);
                return;
            }
            var main = new TelveVik.AppForms.FrmTelveVik2();
            Application.AddMessageFilter(main);
            Application.Run(main);
        }
    }
}
