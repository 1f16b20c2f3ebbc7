using System;
using System.Windows.Forms;
using MelvaLin.Forms;

namespace MelvaLin
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // frmLogin is the main form, so the application ends when it closes.
            Application.Run(new frmLogin());
        }
    }
}
