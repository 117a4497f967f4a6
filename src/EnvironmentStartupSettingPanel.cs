/*
 * Mirrors four startup and update options from Settings.instance in check boxes, writing each
 * change straight back to the setting. It also offers a button that runs a version check on
 * demand. Values are read once in init after the designer builds the controls, so changes made
 * elsewhere to Settings.instance while the panel exists are not reflected.
 */
using System;
using System.Windows.Forms;

namespace TrayCalendar
{
    public partial class EnvironmentStartupSettingPanel : UserControl
    {
        public EnvironmentStartupSettingPanel()
        {
            InitializeComponent();

            init();
        }

        private void init()
        {
            // Assigning Checked raises CheckedChanged when the value differs from the designer's
            // unchecked default, so for true settings the handlers below immediately write the
            // same value back.
            autoStartCheckBox.Checked = Settings.instance.StartUpWithWindows;
            minimizedStartupCheckBox.Checked = Settings.instance.StartUpMinimized;
            notifyCheckBox.Checked = Settings.instance.NotifyEventsOnStartup;
            checkForUpdateCheckBox.Checked = Settings.instance.CheckForNewVersion;
        }

        private void autoStartCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            Settings.instance.StartUpWithWindows = autoStartCheckBox.Checked;
        }

        private void minimizedStartupCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            Settings.instance.StartUpMinimized = minimizedStartupCheckBox.Checked;
        }

        private void notifyCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            Settings.instance.NotifyEventsOnStartup = notifyCheckBox.Checked;
        }

        private void checkForUpdateCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            Settings.instance.CheckForNewVersion = checkForUpdateCheckBox.Checked;
        }

        private void checkForUpdateButton_Click(object sender, EventArgs e)
        {
            // This panel shows a message only for a false result; a true result leaves any user
            // feedback to CheckVersionUpdate.
            if (!MainForm.CheckVersionUpdate())
            {
                // Passing this as owner ties the message box to the window hosting the panel.
                MessageBox.Show(
                            this,
                            TrayCalendar.Properties.Resources.NoNewVersion,
                            TrayCalendar.Properties.Resources.Title,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information
                                );
            }
        }
    }
}
