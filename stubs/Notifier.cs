// Stand-in for the WelnoLio popup notifier, which can't be had here. It holds only the members that
// TrayCalendar's MainForm uses, written from those callers: small borderless topmost popups at the
// bottom right of the screen, closed by a click.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace WelnoLio
{
    public delegate void NotificationClosedEventHandler(object sender, EventArgs e);

    public static class Notifier
    {
        private static readonly List<Popup> open = new List<Popup>();

        /// <summary>Raised when the user closes a popup.</summary>
        public static event NotificationClosedEventHandler NotificationClosed;

        /// <summary>Shows a popup above those already open, on the UI thread that calls it.</summary>
        public static void Show(string title, string text, Image image)
        {
            int slot = 0;
            while (open.Exists(p => p.Slot == slot))
            {
                slot++;
            }
            Popup popup = new Popup(title, text, image, slot);
            open.Add(popup);
            popup.Show();
        }

        private class Popup : Form
        {
            private readonly string title;
            private readonly string text;
            private readonly Image image;

            public Popup(string title, string text, Image image, int slot)
            {
                this.title = title;
                this.text = text;
                this.image = image;
                Slot = slot;
                FormBorderStyle = FormBorderStyle.None;
                ShowInTaskbar = false;
                TopMost = true;
                BackColor = Color.LightYellow;
                StartPosition = FormStartPosition.Manual;
                Rectangle area = Screen.PrimaryScreen.WorkingArea;
                Bounds = new Rectangle(area.Right - 260, area.Bottom - (slot + 1) * 100, 250, 90);
            }

            public int Slot { get; private set; }

            protected override bool ShowWithoutActivation
            {
                get { return true; }
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                Graphics g = e.Graphics;
                g.DrawRectangle(Pens.Gray, 0, 0, Width - 1, Height - 1);
                int left = 8;
                if (image != null)
                {
                    g.DrawImage(image, 8, 8, image.Width, image.Height);
                    left += image.Width + 8;
                }
                using (Font bold = new Font(Font, FontStyle.Bold))
                {
                    g.DrawString(title, bold, Brushes.Black, new RectangleF(left, 8, Width - left - 20, 40));
                }
                g.DrawString(text, Font, Brushes.Black, new RectangleF(left, 48, Width - left - 8, Height - 52));
                g.DrawString("\u00d7", Font, Brushes.Gray, Width - 16, 4);
            }

            /// <summary>A click anywhere, the close box in the top right corner included, closes it.</summary>
            protected override void OnMouseClick(MouseEventArgs e)
            {
                base.OnMouseClick(e);
                Close();
                if (NotificationClosed != null)
                {
                    NotificationClosed(this, EventArgs.Empty);
                }
            }

            protected override void OnFormClosed(FormClosedEventArgs e)
            {
                open.Remove(this);
                base.OnFormClosed(e);
            }
        }
    }
}
