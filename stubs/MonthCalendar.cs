// Stand-in for the Pabo.Calendar month calendar control, which can't be had here. It holds only
// the members that TrayCalendar's MainForm uses, written from those callers: it draws one month
// with its date items, selection and (optionally) Jewish holidays, and raises the day click events.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;

namespace Pabo.Calendar
{
    public enum mcGradientMode { Horizontal, Vertical, ForwardDiagonal, BackwardDiagonal }

    /// <summary>
    /// In rows of three, so that value % 3 is the horizontal and value / 3 the vertical
    /// StringAlignment.
    /// </summary>
    public enum mcItemAlign { TopLeft, TopCenter, TopRight, Left, Center, Right, BottomLeft, BottomCenter, BottomRight }

    public enum mcSelectionMode { MultiExtended }

    public delegate void DayClickEventHandler(object sender, DayClickEventArgs e);

    public class DayClickEventArgs : EventArgs
    {
        public DayClickEventArgs(string date, MouseButtons button, int x, int y)
        {
            Date = date;
            Button = button;
            X = x;
            Y = y;
        }

        /// <summary>The day as a short date string of the current culture.</summary>
        public string Date { get; private set; }
        public MouseButtons Button { get; private set; }
        public int X { get; private set; }
        public int Y { get; private set; }
    }

    public class DateItem
    {
        public DateTime Date { get; set; }
        public string Text { get; set; }
        public Color TextColor { get; set; }
        public Image Image { get; set; }
        public Color BackColor1 { get; set; }
        public Color BackColor2 { get; set; }
    }

    public class DateItemCollection : Collection<DateItem>
    {
        private readonly Control owner;

        internal DateItemCollection(Control owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, DateItem item)
        {
            base.InsertItem(index, item);
            owner.Invalidate();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            owner.Invalidate();
        }
    }

    /// <summary>The selected days, each once, in date order.</summary>
    public class SelectedDatesCollection
    {
        private readonly List<DateTime> dates = new List<DateTime>();
        private readonly Control owner;

        internal SelectedDatesCollection(Control owner)
        {
            this.owner = owner;
        }

        public int Count
        {
            get { return dates.Count; }
        }

        public DateTime this[int index]
        {
            get { return dates[index]; }
        }

        public void Clear()
        {
            dates.Clear();
            owner.Invalidate();
        }

        internal void Add(DateTime date)
        {
            int i = dates.BinarySearch(date.Date);
            if (i < 0)
            {
                dates.Insert(~i, date.Date);
                owner.Invalidate();
            }
        }

        internal bool Contains(DateTime date)
        {
            return dates.BinarySearch(date.Date) >= 0;
        }
    }

    public class ActiveMonth
    {
        private readonly Control owner;
        private int month = DateTime.Today.Month;
        private int year = DateTime.Today.Year;

        internal ActiveMonth(Control owner)
        {
            this.owner = owner;
        }

        public int Month
        {
            get { return month; }
            set { month = value; owner.Invalidate(); }
        }

        public int Year
        {
            get { return year; }
            set { year = value; owner.Invalidate(); }
        }
    }

    public class Header
    {
        public Color BackColor1 { get; set; }
        public Color BackColor2 { get; set; }
        public mcGradientMode GradientMode { get; set; }
        public Font Font { get; set; }
        public Color TextColor { get; set; }
        public bool YearSelectors { get; set; }
    }

    public class Footer
    {
        public Font Font { get; set; }
    }

    /// <summary>The weekday names and the week numbers.</summary>
    public class TextPart
    {
        public Font Font { get; set; }
        public Color TextColor { get; set; }
    }

    public class BorderStyles
    {
        public ButtonBorderStyle Normal { get; set; }
    }

    public class DayColors
    {
        public Color BackColor { get; set; }
        public Color Border { get; set; }
        public Color Date { get; set; }
    }

    public class WeekendColors
    {
        public Color BackColor1 { get; set; }
        public bool Sunday { get; set; }
        public bool Friday { get; set; }
        public bool Saturday { get; set; }
    }

    public class MonthColors
    {
        public DayColors Focus { get; private set; }
        public DayColors Selected { get; private set; }
        public WeekendColors Weekend { get; private set; }

        internal MonthColors()
        {
            Focus = new DayColors();
            Selected = new DayColors();
            Weekend = new WeekendColors();
            Weekend.Saturday = Weekend.Sunday = true;
        }
    }

    public class Month
    {
        internal Month()
        {
            BorderStyles = new BorderStyles();
            Colors = new MonthColors();
        }

        public Image BackgroundImage { get; set; }
        public BorderStyles BorderStyles { get; private set; }
        public MonthColors Colors { get; private set; }
        public mcItemAlign DateAlign { get; set; }
        public Font DateFont { get; set; }
        public mcItemAlign ImageAlign { get; set; }
        public mcItemAlign TextAlign { get; set; }
        public Font TextFont { get; set; }
        public bool ShowJewishHolidays { get; set; }

        /// <summary>Takes effect only while ShowJewishHolidays is on.</summary>
        public bool ShowJewishRoshHodesh { get; set; }
    }

    public class MonthCalendar : Control
    {
        private static readonly HebrewCalendar hebrew = new HebrewCalendar();

        private DateTime anchor;
        private DateTime focusDay;
        private bool dragging;

        public MonthCalendar()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            Font font = Control.DefaultFont;
            ActiveMonth = new ActiveMonth(this);
            Header = new Header { BackColor1 = SystemColors.ActiveCaption, BackColor2 = SystemColors.ActiveCaption, Font = font, TextColor = Color.Black };
            Footer = new Footer { Font = font };
            Weekdays = new TextPart { Font = font, TextColor = Color.Black };
            Weeknumbers = new TextPart { Font = font, TextColor = Color.Black };
            Month = new Month { DateFont = font, TextFont = font };
            Dates = new DateItemCollection(this);
            SelectedDates = new SelectedDatesCollection(this);
            Culture = CultureInfo.CurrentCulture;
            BorderColor = Color.Black;
            SelectedDayItem = -1;
        }

        public event DayClickEventHandler DayClick;
        public event DayClickEventHandler DayDoubleClick;

        public ActiveMonth ActiveMonth { get; private set; }
        public Color BorderColor { get; set; }
        public CultureInfo Culture { get; set; }
        public Footer Footer { get; private set; }
        public Header Header { get; private set; }
        public ImageList ImageList { get; set; }

        /// <summary>Kept only: the calendar shows and selects any day.</summary>
        public DateTime MaxDate { get; set; }
        public DateTime MinDate { get; set; }

        public Month Month { get; private set; }
        /// <summary>
        /// Only stored: this stub always selects as multi-extended (click, shift-click range,
        /// ctrl-click add), while the library's control selects according to this mode.
        /// </summary>
        public mcSelectionMode SelectionMode { get; set; }
        public bool ShowFocus { get; set; }
        public TextPart Weekdays { get; private set; }
        public TextPart Weeknumbers { get; private set; }
        public DateItemCollection Dates { get; private set; }
        public SelectedDatesCollection SelectedDates { get; private set; }

        /// <summary>
        /// The index, among the clicked day's date items in the order they were added, of the item
        /// whose line was hit by the last click; -1 when no item line was hit.
        /// </summary>
        public int SelectedDayItem { get; private set; }

        public void SelectDate(DateTime date)
        {
            SelectedDates.Add(date);
        }

        #region layout

        private int HeaderHeight
        {
            get { return Header.Font.Height + 10; }
        }

        private Rectangle GridBounds
        {
            get
            {
                int top = HeaderHeight + Weekdays.Font.Height + 4;
                int left = Weeknumbers.Font.Height * 2;
                return new Rectangle(left, top, ClientSize.Width - left, ClientSize.Height - top - Footer.Font.Height - 6);
            }
        }

        private DateTime FirstShownDay
        {
            get
            {
                DateTime first = new DateTime(ActiveMonth.Year, ActiveMonth.Month, 1);
                return first.AddDays(-(((int)first.DayOfWeek - (int)Culture.DateTimeFormat.FirstDayOfWeek + 7) % 7));
            }
        }

        private Rectangle CellBounds(int index)
        {
            Rectangle grid = GridBounds;
            int w = grid.Width / 7, h = grid.Height / 6;
            return new Rectangle(grid.X + index % 7 * w, grid.Y + index / 7 * h, w, h);
        }

        /// <summary>The day under a point of the grid, or null.</summary>
        private DateTime? DayAt(Point p)
        {
            for (int i = 0; i < 42; i++)
            {
                if (CellBounds(i).Contains(p))
                {
                    return FirstShownDay.AddDays(i);
                }
            }
            return null;
        }

        /// <summary>The header's buttons, left to right, with the months each one moves by.</summary>
        private List<KeyValuePair<Rectangle, int>> HeaderButtons()
        {
            int h = HeaderHeight;
            List<KeyValuePair<Rectangle, int>> buttons = new List<KeyValuePair<Rectangle, int>>();
            if (Header.YearSelectors)
            {
                buttons.Add(new KeyValuePair<Rectangle, int>(new Rectangle(0, 0, h, h), -12));
            }
            buttons.Add(new KeyValuePair<Rectangle, int>(new Rectangle(buttons.Count * h, 0, h, h), -1));
            buttons.Add(new KeyValuePair<Rectangle, int>(new Rectangle(ClientSize.Width - buttons.Count * h, 0, h, h), 1));
            if (Header.YearSelectors)
            {
                buttons.Add(new KeyValuePair<Rectangle, int>(new Rectangle(ClientSize.Width - h, 0, h, h), 12));
            }
            return buttons;
        }

        /// <summary>A day's date items, in the order they were added.</summary>
        private List<DateItem> ItemsOn(DateTime day)
        {
            return new List<DateItem>(Dates).FindAll(item => item.Date.Date == day);
        }

        /// <summary>The text lines of a day: its date items' texts in order, then its holidays.</summary>
        private List<KeyValuePair<string, Color>> DayLines(DateTime day)
        {
            List<KeyValuePair<string, Color>> lines = new List<KeyValuePair<string, Color>>();
            foreach (DateItem item in ItemsOn(day))
            {
                lines.Add(new KeyValuePair<string, Color>(item.Text, item.TextColor));
            }
            if (Month.ShowJewishHolidays)
            {
                foreach (string holiday in JewishHolidays(day, Month.ShowJewishRoshHodesh))
                {
                    lines.Add(new KeyValuePair<string, Color>(holiday, Color.DarkBlue));
                }
            }
            return lines;
        }

        /// <summary>Where a box of the given size stands in cell, as align places it.</summary>
        private static Rectangle Place(Rectangle cell, Size size, mcItemAlign align)
        {
            cell.Inflate(-2, -2);
            return new Rectangle(cell.X + (cell.Width - size.Width) * ((int)align % 3) / 2,
                cell.Y + (cell.Height - size.Height) * ((int)align / 3) / 2, size.Width, size.Height);
        }

        /// <summary>The bounds of each text line of a day's cell.</summary>
        private Rectangle[] LineBounds(Rectangle cell, int count)
        {
            int lineHeight = Month.TextFont.Height;
            Rectangle block = Place(cell, new Size(cell.Width - 4, count * lineHeight), Month.TextAlign);
            Rectangle[] bounds = new Rectangle[count];
            for (int i = 0; i < count; i++)
            {
                bounds[i] = new Rectangle(block.X, block.Y + i * lineHeight, block.Width, lineHeight);
            }
            return bounds;
        }

        #endregion

        #region Jewish holidays

        /// <summary>
        /// The Jewish holidays on a day, from .NET's HebrewCalendar. Months are counted as in a
        /// common year (1 Tishrei ... 6 Adar, 7 Nisan ... 12 Elul); in a leap year Adar I has no
        /// holiday and Adar II counts as Adar.
        /// </summary>
        internal static IEnumerable<string> JewishHolidays(DateTime day, bool roshHodesh)
        {
            if (day < hebrew.MinSupportedDateTime || day > hebrew.MaxSupportedDateTime)
            {
                yield break;
            }
            int year = hebrew.GetYear(day), month = hebrew.GetMonth(day), date = hebrew.GetDayOfMonth(day);
            if (hebrew.IsLeapYear(year) && month >= 6)
            {
                month = (month == 6) ? 0 : month - 1;
            }
            int hanukkah = (day - hebrew.ToDateTime(year, 3, 25, 0, 0, 0, 0)).Days;

            if (month == 1 && date <= 2) yield return "Rosh Hashanah";
            if (month == 1 && date == 10) yield return "Yom Kippur";
            if (month == 1 && date >= 15 && date <= 21) yield return "Sukkot";
            if (month == 1 && date == 22) yield return "Simchat Torah";
            if (hanukkah >= 0 && hanukkah < 8) yield return "Hanukkah";
            if (month == 6 && date == 14) yield return "Purim";
            if (month == 7 && date >= 15 && date <= 21) yield return "Pesach";
            if (month == 9 && date == 6) yield return "Shavuot";
            if (roshHodesh && (date == 1 || date == 30)) yield return "Rosh Hodesh";
        }

        #endregion

        #region painting

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(Color.White);
            DateTimeFormatInfo format = Culture.DateTimeFormat;
            Rectangle grid = GridBounds;
            if (grid.Width < 7 || grid.Height < 6)
            {
                return;
            }

            // header: gradient, month and year, and the buttons
            Rectangle header = new Rectangle(0, 0, ClientSize.Width, HeaderHeight);
            using (Brush brush = new LinearGradientBrush(header, Header.BackColor1, Header.BackColor2, (LinearGradientMode)Header.GradientMode))
            {
                g.FillRectangle(brush, header);
            }
            DrawText(g, format.GetMonthName(ActiveMonth.Month) + " " + ActiveMonth.Year, Header.Font, Header.TextColor, header, mcItemAlign.Center);
            foreach (KeyValuePair<Rectangle, int> button in HeaderButtons())
            {
                DrawText(g, button.Value < -1 ? "<<" : button.Value < 0 ? "<" : button.Value > 1 ? ">>" : ">", Header.Font, Header.TextColor, button.Key, mcItemAlign.Center);
            }

            // weekday names
            for (int i = 0; i < 7; i++)
            {
                Rectangle cell = CellBounds(i);
                DrawText(g, format.AbbreviatedDayNames[((int)format.FirstDayOfWeek + i) % 7], Weekdays.Font, Weekdays.TextColor,
                    new Rectangle(cell.X, HeaderHeight, cell.Width, grid.Y - HeaderHeight), mcItemAlign.Center);
            }

            DateTime day = FirstShownDay;
            for (int i = 0; i < 42; i++, day = day.AddDays(1))
            {
                Rectangle cell = CellBounds(i);
                if (i % 7 == 0)
                {
                    string week = format.Calendar.GetWeekOfYear(day, format.CalendarWeekRule, format.FirstDayOfWeek).ToString();
                    DrawText(g, week, Weeknumbers.Font, Weeknumbers.TextColor, new Rectangle(0, cell.Y, grid.X, cell.Height), mcItemAlign.Center);
                }
                DrawDay(g, cell, day);
            }

            // footer with today's date
            Rectangle footer = new Rectangle(0, grid.Bottom, ClientSize.Width, ClientSize.Height - grid.Bottom);
            DrawText(g, DateTime.Today.ToString(format.LongDatePattern, Culture), Footer.Font, ForeColor, footer, mcItemAlign.Center);

            ControlPaint.DrawBorder(g, ClientRectangle, BorderColor, ButtonBorderStyle.Solid);
        }

        private void DrawDay(Graphics g, Rectangle cell, DateTime day)
        {
            WeekendColors weekend = Month.Colors.Weekend;
            DayColors colors = null;
            if (ShowFocus && day == focusDay)
            {
                colors = Month.Colors.Focus;
            }
            if (SelectedDates.Contains(day))
            {
                colors = Month.Colors.Selected;
            }

            if ((day.DayOfWeek == DayOfWeek.Sunday && weekend.Sunday) || (day.DayOfWeek == DayOfWeek.Friday && weekend.Friday)
                || (day.DayOfWeek == DayOfWeek.Saturday && weekend.Saturday))
            {
                Fill(g, cell, weekend.BackColor1, weekend.BackColor1);
            }
            List<DateItem> items = ItemsOn(day);
            foreach (DateItem item in items)
            {
                Fill(g, cell, item.BackColor1, item.BackColor2);
            }
            if (colors != null)
            {
                Fill(g, cell, colors.BackColor, colors.BackColor);
            }
            ControlPaint.DrawBorder(g, cell, BorderColor, Month.BorderStyles.Normal);
            if (colors != null)
            {
                ControlPaint.DrawBorder(g, Rectangle.Inflate(cell, -1, -1), colors.Border, ButtonBorderStyle.Solid);
            }

            foreach (DateItem item in items)
            {
                if (item.Image != null)
                {
                    g.DrawImage(item.Image, Place(cell, item.Image.Size, Month.ImageAlign));
                }
            }

            Color dateColor = (colors != null && !colors.Date.IsEmpty) ? colors.Date : (day.Month == ActiveMonth.Month ? ForeColor : Color.Gray);
            DrawText(g, day.Day.ToString(), Month.DateFont, dateColor, cell, Month.DateAlign);

            List<KeyValuePair<string, Color>> lines = DayLines(day);
            Rectangle[] bounds = LineBounds(cell, lines.Count);
            for (int i = 0; i < lines.Count; i++)
            {
                DrawText(g, lines[i].Key, Month.TextFont, lines[i].Value, bounds[i], Month.TextAlign);
            }
        }

        private static void Fill(Graphics g, Rectangle cell, Color color1, Color color2)
        {
            using (Brush brush = new LinearGradientBrush(cell, color1, color2, LinearGradientMode.Vertical))
            {
                g.FillRectangle(brush, cell);
            }
        }

        private static void DrawText(Graphics g, string text, Font font, Color color, Rectangle bounds, mcItemAlign align)
        {
            using (StringFormat format = new StringFormat())
            using (Brush brush = new SolidBrush(color))
            {
                format.Alignment = (StringAlignment)((int)align % 3);
                format.LineAlignment = (StringAlignment)((int)align / 3);
                format.Trimming = StringTrimming.EllipsisCharacter;
                g.DrawString(text, font, brush, bounds, format);
            }
        }

        #endregion

        #region mouse

        /// <summary>
        /// A left click selects the day, a shift-click the range from the last clicked day, a
        /// ctrl-click adds the day; then DayClick, and DayDoubleClick on a second click, are raised
        /// for any button.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            foreach (KeyValuePair<Rectangle, int> button in HeaderButtons())
            {
                if (button.Key.Contains(e.Location))
                {
                    DateTime shown = new DateTime(ActiveMonth.Year, ActiveMonth.Month, 1).AddMonths(button.Value);
                    ActiveMonth.Year = shown.Year;
                    ActiveMonth.Month = shown.Month;
                    return;
                }
            }

            DateTime? hit = DayAt(e.Location);
            if (hit == null)
            {
                return;
            }
            DateTime day = hit.Value;

            if (e.Button == MouseButtons.Left)
            {
                if ((ModifierKeys & Keys.Shift) != 0 && anchor != DateTime.MinValue)
                {
                    SelectRange(anchor, day);
                }
                else
                {
                    if ((ModifierKeys & Keys.Control) == 0)
                    {
                        SelectedDates.Clear();
                    }
                    SelectDate(day);
                    anchor = day;
                    dragging = true;
                }
            }

            SelectedDayItem = -1;
            Rectangle[] bounds = LineBounds(CellBounds((day - FirstShownDay).Days), DayLines(day).Count);
            for (int i = 0; i < ItemsOn(day).Count; i++)
            {
                if (bounds[i].Contains(e.Location))
                {
                    SelectedDayItem = i;
                }
            }

            DayClickEventArgs args = new DayClickEventArgs(day.ToShortDateString(), e.Button, e.X, e.Y);
            if (DayClick != null)
            {
                DayClick(this, args);
            }
            if (e.Clicks == 2 && DayDoubleClick != null)
            {
                DayDoubleClick(this, args);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            DateTime? hit = DayAt(e.Location);
            if (hit != null && hit.Value != focusDay)
            {
                focusDay = hit.Value;
                if (dragging && (e.Button & MouseButtons.Left) != 0 && focusDay != anchor)
                {
                    SelectRange(anchor, focusDay);
                }
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            dragging = false;
        }

        private void SelectRange(DateTime from, DateTime to)
        {
            SelectedDates.Clear();
            for (DateTime day = from < to ? from : to; day <= (from < to ? to : from); day = day.AddDays(1))
            {
                SelectDate(day);
            }
        }

        #endregion
    }
}
