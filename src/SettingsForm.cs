using System.Windows.Forms;

namespace TrayCalendar
{
    /// <summary>
    /// Hosts the setting panels, which write Settings.instance as they change. The caller saves
    /// on OK and reloads on Cancel.
    /// </summary>
    public partial class SettingsForm : Form
    {
        public SettingsForm()
        {
            InitializeComponent();
        }
    }
}
