using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace TrayCalendar
{
    static class Program
    {
        /// <summary>
        /// WM_APP + 1: posted by a second start to the running copy's window, which then shows
        /// itself.
        /// </summary>
        public const int InstanceMessageID = 0x8001;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr FindWindow(string className, string windowName);

        [DllImport("user32.dll")]
        private static extern bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [STAThread]
        static void Main()
        {
            bool createdNew;
            using (Mutex mutex = new Mutex(true, "TrayCalendarSingleInstance", out createdNew))
            {
                // Another copy runs: hand it the message and exit. Under Mono a named mutex does
                // not cross processes, so this branch, with its Windows-only calls, never runs.
                if (!createdNew)
                {
                    // The main window's title is the application name (MainForm.resx).
                    PostMessage(FindWindow(null, Properties.Resources.ApplicationName), InstanceMessageID, IntPtr.Zero, IntPtr.Zero);
                    return;
                }

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                // Disposed here, so that the tray icon is removed while the display is still open.
                using (MainForm mainForm = new MainForm())
                {
                    // The window is made before Load: under Mono, InvokeRequired is false while the
                    // window is being made, so reminders due at start would show off the UI thread.
                    IntPtr handle = mainForm.Handle;
                    Application.Run(mainForm);
                }
            }
        }
    }
}
