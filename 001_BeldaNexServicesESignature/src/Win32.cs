using System;
using System.Windows.Forms;

namespace BeldaNex.Services.ESignature
{
    /// <summary>
    /// Window helpers, through Windows Forms so that they also work where there is no user32.dll.
    /// </summary>
    internal static class Win32
    {
        public static void BringToFront(IntPtr handle)
        {
            Control window = Control.FromHandle(handle);
            if (window != null)
                window.BringToFront();
        }
    }
}
