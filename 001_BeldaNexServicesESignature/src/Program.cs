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
            // Application.Run(main) would show the form: it stays hidden behind the tray icon until
            // View Job List, with its handle made so that timer threads can marshal onto it.
            IntPtr handle = main.Handle;
            // No main form is passed, so closing a window does not end the loop; only
            // Application.Exit does.
            Application.Run();
            main.Dispose();
        }
    }
}
