/*
 * Holds the user's preferences as one shared instance, stored as XML in TrayCalendarSettings.xml
 * under the AppData TrayCalendar folder. load replaces the shared instance with the file's
 * contents, and save writes the current one. Both report success as a bool instead of throwing,
 * and only on success do they call Utils.ModifyStartWithWindows. The two weekend properties are
 * kept as opposites, so exactly one weekend style is on at a time.
 */
using System;
using System.Xml.Serialization;

namespace TrayCalendar
{
    [XmlRoot("Settings", Namespace = "TrayCalendar", IsNullable = false)]
    public class Settings
    {
        /// <summary>
        /// Starts false to match the Saturday-Sunday default below. The two weekend setters keep
        /// these fields opposite.
        /// </summary>
        private bool _weekend_friday_saturday = false;
        private bool _showJewishHolidays = false;
        private bool _showJewishRoshHodesh = false;
        private AutomaticPurgeUnits _autopurgeUnits = AutomaticPurgeUnits.Years;

        public enum AutomaticPurgeUnits
        {
            Months,
            Years
        }

        /// <summary>
        /// Public and not const, so it can be reassigned. save and load read it each time they
        /// build the path.
        /// </summary>
        public static string DATA_FILE_NAME = "TrayCalendarSettings.xml";

        /// <summary>
        /// Created with defaults at startup. load swaps in a new object, so a reference kept
        /// elsewhere still points to the old settings afterward.
        /// </summary>
        public static Settings instance = new Settings();

        private Settings()
        {
        }

        private static void onSave()
        {
            Utils.ModifyStartWithWindows();
        }

        private static void onLoad()
        {
            Utils.ModifyStartWithWindows();
        }

        #region Save/Load
        public static bool save()
        {
            try
            {
                ObjectXMLSerializer<Settings>.Save(Settings.instance, 
                    System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\TrayCalendar\\" + DATA_FILE_NAME);
                onSave();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool load()
        {
            try
            {
                instance = ObjectXMLSerializer<Settings>.Load(
                    System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\TrayCalendar\\" + DATA_FILE_NAME);
                onLoad();
                return true;
            }
            catch (Exception)
            {
                // If reading fails, instance keeps its previous object (the defaults on first
                // run), and onLoad is not called.
                return false;
            }
        }
        #endregion

        #region property pages

        private bool _startupwithwindows = true;
        public bool StartUpWithWindows
        {
            get { return _startupwithwindows; }
            set { _startupwithwindows = value; }
        }

        private bool _startupminimized = true;
        public bool StartUpMinimized
        {
            get { return _startupminimized; }
            set { _startupminimized = value; }
        }

        private bool _notifyeventsonstartup = true;
        public bool NotifyEventsOnStartup
        {
            get { return _notifyeventsonstartup; }
            set { _notifyeventsonstartup = value; }
        }

        private bool _checkforupdate = true;
        public bool CheckForNewVersion
        {
            get { return _checkforupdate; }
            set { _checkforupdate = value; }
        }

        private bool _markweekends = true;
        public bool MarkWeekends
        {
            get { return _markweekends; }
            set { _markweekends = value; }
        }

        private bool _weekend_saturday_sunday = true;
        /// <summary>
        /// Setting either weekend property sets the other to the opposite value, so assigning false
        /// here switches to Friday-Saturday weekends.
        /// </summary>
        public bool WeekendSaterdaySunday
        {
            get { return _weekend_saturday_sunday; }
            set
            {
                _weekend_saturday_sunday = value;
                _weekend_friday_saturday = !value;
            }
        }

        public bool WeekendFridaySaturday
        {
            get { return _weekend_friday_saturday; }
            set
            {
                _weekend_friday_saturday = value;
                _weekend_saturday_sunday = !value;
            }
        }

        public bool ShowJewishHolidays
        {
            get { return _showJewishHolidays; }
            set { _showJewishHolidays = value; }
        }

        public bool ShowJewishRoshHodesh
        {
            get { return _showJewishRoshHodesh; }
            set { _showJewishRoshHodesh = value; }
        }

        private bool _autopurge = true;
        public bool AutomaticPurge
        {
            get { return _autopurge; }
            set { _autopurge = value; }
        }

        /// <summary>
        /// The defaults pair 3 with Years. No setter checks the range, so zero or negative values
        /// are stored as given.
        /// </summary>
        private int _autopurgeValue = 3;
        public int AutomaticPurgeValue
        {
            get { return _autopurgeValue; }
            set { _autopurgeValue = value; }
        }

        public AutomaticPurgeUnits AutomaticPurgeUnit
        {
            get { return _autopurgeUnits; }
            set { _autopurgeUnits = value; }
        }

        #endregion

    }
}
