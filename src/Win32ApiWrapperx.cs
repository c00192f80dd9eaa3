/*
 * Declares user32 entry points for locating a window by class or title and for restoring, raising,
 * minimizing or destroying it, with handles passed as int.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
    internal sealed class Win32ApiWrapperx
    {
        /// <summary>
        /// Returns zero when no window matches the class or title given.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern int FindWindow(String lpClassName, String lpWindowName);

        /// <summary>
        /// Returns the owner handle itself when it has no active popup.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern int GetLastActivePopup(int hwndOwnder);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern int BringWindowToTop(int hwnd);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern int OpenIcon(int hwnd);

        /// <summary>
        /// Nonzero means the window is minimized; OpenIcon can then restore it.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern int IsIconic(int hwnd);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern int ShowWindow(int hwnd, int nCmdShow);

        /// <summary>
        /// In Win32 this minimizes the window rather than destroying it.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern int CloseWindow(int hwnd);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern int DestroyWindow(int hwnd);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern int SetForegroundWindow(int hwnd);
        
        /// <summary>
        /// The private constructor keeps the class static-only.
        /// </summary>
        private Win32ApiWrapperx()
        {
        }
    }

}
