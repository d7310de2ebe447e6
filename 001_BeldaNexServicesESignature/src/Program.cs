using System;
using System.Windows.Forms;
using BeldaNex.Utilities.Logging;

namespace BeldaNex.Services.ESignature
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

            FormMain main = new FormMain();
            main.Visible = false;
            Application.Run(main);
        }
    }
}
