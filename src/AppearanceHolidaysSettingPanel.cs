/*
 * Ties two check boxes to the Jewish holiday display options in Settings.instance. The boxes are
 * loaded once at construction, and each change is written back at once. The Rosh Hodesh box stays
 * enabled only while holidays are shown.
 */
using System;
using System.Windows.Forms;

namespace TrayCalendar
{
    public partial class AppearanceHolidaysSettingPanel : UserControl
    {
        public AppearanceHolidaysSettingPanel()
        {
            InitializeComponent();

            // Must follow InitializeComponent, which creates the check boxes and wires their
            // CheckedChanged handlers.
            init();
        }

        private void init()
        {
            jewishHolidaysCheckBox.Checked = Settings.instance.ShowJewishHolidays;
            showJewishRoshHodeshCheckBox.Checked = Settings.instance.ShowJewishRoshHodesh;

            // Set explicitly because CheckedChanged fires only on a change, so an unchecked
            // holidays box would never run the handler that sets this.
            showJewishRoshHodeshCheckBox.Enabled = jewishHolidaysCheckBox.Checked;
        }

        private void jewishHolidaysCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            Settings.instance.ShowJewishHolidays = jewishHolidaysCheckBox.Checked;
            // Disabling leaves the Rosh Hodesh box's checked state and its stored setting
            // untouched.
            showJewishRoshHodeshCheckBox.Enabled = jewishHolidaysCheckBox.Checked;
        }

        private void showJewishRoshHodeshCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            Settings.instance.ShowJewishRoshHodesh = showJewishRoshHodeshCheckBox.Checked;
        }
    }
}
