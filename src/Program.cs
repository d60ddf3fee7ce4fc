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
            Application.Run(new TelveVik.Controls.StartForm());   // splash; closes itself
            if (!TalsaTecSys.CurrentDog.CheckDog())                // DogControl.CheckDog(): false without a dongle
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
