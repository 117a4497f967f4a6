/*
 * The caller passes the date or period as ready-made text. The form lists all of
 * DataModel.Instance's categories as objects, and its properties read and write the controls
 * directly.
 */
using System.Windows.Forms;

namespace TrayCalendar
{
    /// <summary>
    /// The name, category and reminder of a new event or of one being edited.
    /// </summary>
    public partial class EventDetailsForm : Form
    {
        public EventDetailsForm(string datePeriod, bool isNew)
        {
            InitializeComponent();

            Text = isNew ? "New Event" : "Edit Event";
            datePeriodLabel.Text = datePeriod;
            categoryComboBox.DisplayMember = "CategoryName";
            categoryComboBox.Items.AddRange(DataModel.Instance.categories.ToArray());
            // With no categories, nothing is selected and Category returns null.
            if (categoryComboBox.Items.Count > 0)
            {
                categoryComboBox.SelectedIndex = 0;
            }
        }

        public string EventName
        {
            get { return nameTextBox.Text; }
            set { nameTextBox.Text = value; }
        }

        public EventCategory Category
        {
            get { return (EventCategory)categoryComboBox.SelectedItem; }
            // Matched with Equals, which EventCategory doesn't override, so only an instance taken
            // from DataModel.Instance.categories is found.
            set { categoryComboBox.SelectedItem = value; }
        }

        public bool Reminder
        {
            get { return reminderCheckBox.Checked; }
            set { reminderCheckBox.Checked = value; }
        }
    }
}
