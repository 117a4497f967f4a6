/*
 * Keeps the current user's Run registry value in step with Settings.instance.StartUpWithWindows,
 * so Windows starts the program at logon or not.
 */
using Microsoft.Win32;
using System.Windows.Forms;

namespace TrayCalendar
{
    public static class Utils
    {
        public const string RUN_KEY = @"Software\Microsoft\Windows\CurrentVersion\Run";

        /// <summary>
        /// Sets or removes the program's value under HKCU\...\Run, as StartUpWithWindows says.
        /// </summary>
        public static void ModifyStartWithWindows()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RUN_KEY))
            {
                if (Settings.instance.StartUpWithWindows)
                {
                    // Quoted so that a path with spaces is read as one program.
                    key.SetValue(Properties.Resources.ApplicationName, "\"" + Application.ExecutablePath + "\"");
                }
                else
                {
                    // false: removing a value that isn't there raises no error.
                    key.DeleteValue(Properties.Resources.ApplicationName, false);
                }
            }
        }
    }
}
