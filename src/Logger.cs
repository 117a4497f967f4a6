/*
 * Writes timestamped diagnostic lines to a per-process file when a registry switch turns logging
 * on. The Instance initializer runs the private constructor, which reads the registry once and
 * sets the static flag and writer that Log checks on every call. After any setup failure, Log does
 * nothing.
 */
using System;
using System.IO;
using Microsoft.Win32;

namespace TrayCalendar
{
    public class Logger
    {
        public static Logger Instance = new Logger();

        private static bool _enabled;
        private static StreamWriter _logger;

        private Logger()
        {
            _enabled = false;
            _logger = null;

            try
            {
                using (RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\TrayCalendar\Log", false))
                {
                    if (key != null)
                    {
                        // A missing "enabled" value unboxes null, and a non-integer value fails
                        // the cast. Both throw into the catch below and leave logging off.
                        int val = (int)key.GetValue("enabled");
                        _enabled = (val == 1);

                        if (_enabled)
                        {
                            string fileName = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
                                "\\TrayCalendar\\" + DateTime.Now.ToString("yyyy.MM.dd") + "-" + System.Diagnostics.Process.GetCurrentProcess().Id + ".log";

                            // Throws if the TrayCalendar folder under AppData is absent, which
                            // also lands in the catch.
                            _logger = new StreamWriter(fileName);
                            _logger.AutoFlush = true;
                        }
                    }
                }
            }
            catch(Exception)
            {
                _enabled = false;
                _logger = null;
            }
        }

        public static void Log(string message)
        {
            if (_enabled)
            {
                if (_logger != null)
                {
                    lock (_logger)
                    {
                        _logger.WriteLine(DateTime.Now.ToString("dd-MM-yy HH:mm:ss ") + message);
                    }
                }
            }
        }
    }
}
