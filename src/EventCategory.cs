namespace TrayCalendar
{
    using System.Drawing;
    using System.Xml.Serialization;

    [XmlRoot("EventCategory", Namespace = "TrayCalendar", IsNullable = false)]
    public class EventCategory
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor.
        /// </summary>
        public EventCategory()
        {
        }

        public EventCategory(string categoryName, Color categoryColor, bool reminder, bool advancedReminder,
            int advancedReminderDays, bool allDayReminder, double allDayReminderInterval)
        {
            CategoryName = categoryName;
            CategoryColor = categoryColor;
            Reminder = reminder;
            AdvancedReminder = advancedReminder;
            AdvancedReminderDays = advancedReminderDays;
            AllDayReminder = allDayReminder;
            AllDayReminderInterval = allDayReminderInterval;
        }

        public string CategoryName { get; set; }

        /// <summary>
        /// The colour of the events' names in the calendar. Saved through XmlCategoryColor, since
        /// XmlSerializer writes no Color.
        /// </summary>
        [XmlIgnore]
        public Color CategoryColor { get; set; }

        [XmlElement("CategoryColor")]
        public string XmlCategoryColor
        {
            get { return ColorTranslator.ToHtml(CategoryColor); }
            set { CategoryColor = ColorTranslator.FromHtml(value); }
        }

        /// <summary>
        /// Reminds of every event of this category on its day.
        /// </summary>
        public bool Reminder { get; set; }

        /// <summary>
        /// Also reminds on the days before an event, AdvancedReminderDays counting the event day.
        /// </summary>
        public bool AdvancedReminder { get; set; }

        public int AdvancedReminderDays { get; set; }

        /// <summary>
        /// The Nagger repeats this category's reminders all day, every AllDayReminderInterval
        /// minutes.
        /// </summary>
        public bool AllDayReminder { get; set; }

        public double AllDayReminderInterval { get; set; }
    }
}
