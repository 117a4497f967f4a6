/*
 * Holds one calendar event as an XML-serializable record, keeping its category only as a name
 * string that is written under the "Category" element through XmlCategory and resolved again
 * through DataModel.Instance on every read of Category.
 */
namespace TrayCalendar
{
    using System;
    using System.Xml.Serialization;

    [XmlRoot("CalendarEvent", Namespace = "TrayCalendar", IsNullable=false)]
    public class CalendarEvent
    {
        private DateTime _startDate;
        private DateTime _endDate;
        private string _name;
        private string _categoryName;
        private bool _reminder;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create instances.
        /// </summary>
        public CalendarEvent()
        {
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public DateTime StartDate
        {
            get { return _startDate; }
            set { _startDate = value; }
        }

        public DateTime EndDate
        {
            get { return _endDate; }
            set { _endDate = value; }
        }

        [XmlIgnore]
        public EventCategory Category
        {
            // If the lookup throws, for example for an unknown or unset name, the category named
            // by DefaultCategoryName is returned instead.
            get {
                try {
                    return DataModel.Instance.getCategoryByName(_categoryName);
                }
                catch (Exception) {
                    return DataModel.Instance.getCategoryByName(Properties.Resources.DefaultCategoryName);
                }
            }
            set {
                // A null value throws when CategoryName is read, so the default category name is
                // stored instead.
                try {
                    _categoryName = value.CategoryName;
                }
                catch (Exception) {
                    _categoryName = Properties.Resources.DefaultCategoryName;
                }
            }
        }

        [XmlElement("Category")]
        public string XmlCategory
        {
            get { return _categoryName; }
            set { _categoryName = value; }
        }

        public bool Reminder
        {
            get { return _reminder; }
            set { _reminder = value; }
        }
    }
}
