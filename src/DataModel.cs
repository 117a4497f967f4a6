using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TrayCalendar
{
    /// <summary>
    /// The categories and the events, saved together in DATA_FILE_NAME beside the settings file.
    /// </summary>
    [XmlRoot("DataModel", Namespace = "TrayCalendar", IsNullable = false)]
    public class DataModel
    {
        public static string DATA_FILE_NAME = "TrayCalendarData.xml";

        public static DataModel Instance = new DataModel();

        public List<EventCategory> categories = new List<EventCategory>();
        public List<CalendarEvent> calendarEvents = new List<CalendarEvent>();

        /// <summary>
        /// Throws when no category has that name.
        /// </summary>
        public EventCategory getCategoryByName(string name)
        {
            EventCategory category = categories.Find(c => c.CategoryName == name);
            if (category == null)
            {
                throw new ArgumentException("There is no category named " + name);
            }
            return category;
        }

        private static string FilePath
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\TrayCalendar\\" + DATA_FILE_NAME; }
        }

        /// <summary>
        /// Replaces the events with those of the file, and adds its categories whose names are not
        /// there yet. A missing or unreadable file leaves the model as it is.
        /// </summary>
        public static void Load()
        {
            DataModel loaded;
            try
            {
                loaded = ObjectXMLSerializer<DataModel>.Load(FilePath);
            }
            catch (Exception)
            {
                return;
            }

            foreach (EventCategory category in loaded.categories)
            {
                if (!Instance.categories.Exists(c => c.CategoryName == category.CategoryName))
                {
                    Instance.categories.Add(category);
                }
            }
            Instance.calendarEvents = loaded.calendarEvents;
        }

        public static bool Save()
        {
            try
            {
                ObjectXMLSerializer<DataModel>.Save(Instance, FilePath);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
