/*
 * Sets the About dialog's title and label from the resource application name, and the label adds
 * the assembly version.
 */
using System.Windows.Forms;

namespace TrayCalendar
{
    public partial class AboutForm : Form
    {
        public AboutForm()
        {
            InitializeComponent();

            Text = "About " + Properties.Resources.ApplicationName;
            nameLabel.Text = Properties.Resources.ApplicationName + " " + typeof(AboutForm).Assembly.GetName().Version;
        }
    }
}
