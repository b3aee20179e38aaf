/*
 * Starts the WinForms app by enabling visual styles and GDI+ text rendering, then runs one
 * mainForm as the message loop and disposes it on exit.
 */
using System;
using System.Windows.Forms;

namespace WallChanger
{
    static class Program
    {
        public static mainForm mainFormRef;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            using (mainForm form = new mainForm())
            {
                Application.Run(form);
            }
        }
    }
}
