namespace TrayCalendar.Properties
{
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Strongly typed access to Resources.resx, in the form Visual Studio generates it.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("TrayCalendar.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static string ApplicationName
        {
            get { return ResourceManager.GetString("ApplicationName", Culture); }
        }

        internal static string Title
        {
            get { return ResourceManager.GetString("Title", Culture); }
        }

        internal static string DefaultCategoryName
        {
            get { return ResourceManager.GetString("DefaultCategoryName", Culture); }
        }

        internal static string URL
        {
            get { return ResourceManager.GetString("URL", Culture); }
        }

        internal static string NoNewVersion
        {
            get { return ResourceManager.GetString("NoNewVersion", Culture); }
        }

        internal static string NewVersionMessage
        {
            get { return ResourceManager.GetString("NewVersionMessage", Culture); }
        }

        internal static string OpenSettingsFailed
        {
            get { return ResourceManager.GetString("OpenSettingsFailed", Culture); }
        }

        internal static string SettingsSaveFailed
        {
            get { return ResourceManager.GetString("SettingsSaveFailed", Culture); }
        }

        internal static string DataSaveFailed
        {
            get { return ResourceManager.GetString("DataSaveFailed", Culture); }
        }

        internal static string StopTrayNotification
        {
            get { return ResourceManager.GetString("StopTrayNotification", Culture); }
        }

        internal static Bitmap clock_16x16
        {
            get { return (Bitmap)ResourceManager.GetObject("clock_16x16", Culture); }
        }

        internal static Bitmap TrayCalendar_32x32
        {
            get { return (Bitmap)ResourceManager.GetObject("TrayCalendar_32x32", Culture); }
        }
    }
}
