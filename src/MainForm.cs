/*
 * A month-calendar window that lives in the system tray. It loads settings and stored events,
 * shows each event day as a calendar date item, and feeds reminder dates to a Scheduler. The
 * context menu and double-clicks change DataModel.Instance.calendarEvents, then call
 * syncCalendarModel to rebuild both the calendar's dates and the scheduler, then save. Each
 * scheduler event shows a Notifier popup and also feeds the Nagger, whose repeats stop when the
 * popup closes or the balloon is clicked. The constructor's init creates the scheduler and nagger
 * before Load wires their events and starts them. A user close only hides the window; the Exit
 * menu item really quits.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Pabo.Calendar;
using WelnoLio;

namespace TrayCalendar
{
    public class MainForm : Form
    {
        /// <summary>
        /// Lets scheduler and nagger callbacks, which may arrive off the UI thread, be re-posted to
        /// the form with BeginInvoke.
        /// </summary>
        delegate void SchedulerEventInvoker(object sender, SchedulerEventArgs e);
        /// <summary>
        /// Used the same way so that syncCalendarModel can re-post itself to the UI thread.
        /// </summary>
        delegate void syncCalendarModelInvoker() ;

        private System.ComponentModel.IContainer components;
        private Pabo.Calendar.MonthCalendar monthCalendar;
        private ContextMenuStrip contextMenu;
        private ToolStripMenuItem newEventToolStripMenuItem;
        private ToolStripMenuItem deleteEventToolStripMenuItem;
        private NotifyIcon notifyIcon;
        private ContextMenuStrip trayContextMenu;
        private ToolStripMenuItem restoreToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem editEventToolStripMenuItem;
        private ToolStrip toolStrip1;
        private ToolStripButton todayToolStripButton;
        private ToolStripButton settingsToolStripButton;
        private ToolStripButton aboutToolStripButton;
        private ToolStripSeparator toolStripSeparator1;

        /// <summary>
        /// Holds the reminder times built by syncCalendarModel. It is cleared and refilled on every
        /// sync.
        /// </summary>
        private Scheduler scheduler;
        private Nagger nagger;
        /// <summary>
        /// Set only by the Exit menu item, so that MainForm_FormClosing lets the close go through
        /// instead of hiding the window.
        /// </summary>
        private bool stop;

        /// <summary>
        /// True until the first syncCalendarModel pass ends. While it is set and
        /// NotifyEventsOnStartup is on, events on today's date are also scheduled.
        /// </summary>
        bool bFirstLoad = true;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Mono's NotifyIcon does not add itself to the container it is given.
                notifyIcon.Dispose();
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and wires the controls. contextMenu keeps its items in the order new, edit,
        /// delete, and monthCalendar_DayClick shows or hides them by index 1 and 2, so a reorder
        /// here changes which items that code toggles.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.monthCalendar = new Pabo.Calendar.MonthCalendar();
            this.contextMenu = new ContextMenuStrip(this.components);
            this.newEventToolStripMenuItem = new ToolStripMenuItem();
            this.editEventToolStripMenuItem = new ToolStripMenuItem();
            this.deleteEventToolStripMenuItem = new ToolStripMenuItem();
            this.notifyIcon = new NotifyIcon(this.components);
            this.trayContextMenu = new ContextMenuStrip(this.components);
            this.restoreToolStripMenuItem = new ToolStripMenuItem();
            this.exitToolStripMenuItem = new ToolStripMenuItem();
            this.toolStrip1 = new ToolStrip();
            this.todayToolStripButton = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.settingsToolStripButton = new ToolStripButton();
            this.aboutToolStripButton = new ToolStripButton();
            this.contextMenu.SuspendLayout();
            this.trayContextMenu.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // monthCalendar
            // 
            this.monthCalendar.ActiveMonth.Month = 4;
            this.monthCalendar.ActiveMonth.Year = 2009;
            resources.ApplyResources(this.monthCalendar, "monthCalendar");
            this.monthCalendar.BorderColor = Color.FromArgb(197, 198, 214);
            this.monthCalendar.Culture = new System.Globalization.CultureInfo("en-US");
            this.monthCalendar.Footer.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
            this.monthCalendar.Header.BackColor1 = Color.Yellow;
            this.monthCalendar.Header.BackColor2 = Color.RoyalBlue;
            this.monthCalendar.Header.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
            this.monthCalendar.Header.GradientMode = mcGradientMode.ForwardDiagonal;
            this.monthCalendar.Header.TextColor = Color.White;
            this.monthCalendar.Header.YearSelectors = true;
            this.monthCalendar.ImageList = null;
            this.monthCalendar.MaxDate = new DateTime(2019, 4, 4, 14, 41, 44, 851);
            this.monthCalendar.MinDate = new DateTime(1999, 4, 4, 14, 41, 44, 851);
            this.monthCalendar.Month.BackgroundImage = null;
            this.monthCalendar.Month.BorderStyles.Normal = ButtonBorderStyle.Solid;
            this.monthCalendar.Month.Colors.Focus.BackColor = Color.FromArgb(211, 213, 224);
            this.monthCalendar.Month.Colors.Focus.Border = Color.FromArgb(197, 198, 214);
            this.monthCalendar.Month.Colors.Selected.BackColor = Color.WhiteSmoke;
            this.monthCalendar.Month.Colors.Selected.Border = Color.Black;
            this.monthCalendar.Month.Colors.Selected.Date = Color.Red;
            this.monthCalendar.Month.DateAlign = mcItemAlign.BottomCenter;
            this.monthCalendar.Month.DateFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
            this.monthCalendar.Month.ImageAlign = mcItemAlign.TopCenter;
            this.monthCalendar.Month.TextAlign = mcItemAlign.Right;
            this.monthCalendar.Month.TextFont = new Font("Microsoft Sans Serif", 8.25F);
            this.monthCalendar.Name = "monthCalendar";
            this.monthCalendar.SelectionMode = mcSelectionMode.MultiExtended;
            this.monthCalendar.ShowFocus = false;
            this.monthCalendar.Weekdays.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.monthCalendar.Weekdays.TextColor = Color.FromArgb(177, 179, 200);
            this.monthCalendar.Weeknumbers.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.monthCalendar.Weeknumbers.TextColor = Color.FromArgb(177, 179, 200);
            this.monthCalendar.DayDoubleClick += new DayClickEventHandler(this.monthCalendar_DayDoubleClick);
            this.monthCalendar.DayClick += new DayClickEventHandler(this.monthCalendar_DayClick);
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new ToolStripItem[] {
            this.newEventToolStripMenuItem,
            this.editEventToolStripMenuItem,
            this.deleteEventToolStripMenuItem});
            this.contextMenu.Name = "contextMenu";
            resources.ApplyResources(this.contextMenu, "contextMenu");
            // 
            // newEventToolStripMenuItem
            // 
            this.newEventToolStripMenuItem.Name = "newEventToolStripMenuItem";
            resources.ApplyResources(this.newEventToolStripMenuItem, "newEventToolStripMenuItem");
            this.newEventToolStripMenuItem.Click += new EventHandler(this.newEventToolStripMenuItem_Click);
            // 
            // editEventToolStripMenuItem
            // 
            this.editEventToolStripMenuItem.Name = "editEventToolStripMenuItem";
            resources.ApplyResources(this.editEventToolStripMenuItem, "editEventToolStripMenuItem");
            this.editEventToolStripMenuItem.Click += new EventHandler(this.editEventToolStripMenuItem_Click);
            // 
            // deleteEventToolStripMenuItem
            // 
            this.deleteEventToolStripMenuItem.Name = "deleteEventToolStripMenuItem";
            resources.ApplyResources(this.deleteEventToolStripMenuItem, "deleteEventToolStripMenuItem");
            this.deleteEventToolStripMenuItem.Click += new EventHandler(this.deleteEventToolStripMenuItem_Click);
            // 
            // notifyIcon
            // 
            this.notifyIcon.ContextMenuStrip = this.trayContextMenu;
            resources.ApplyResources(this.notifyIcon, "notifyIcon");
            this.notifyIcon.BalloonTipClicked += new EventHandler(this.notifyIcon_BalloonTipClicked);
            this.notifyIcon.MouseDoubleClick += new MouseEventHandler(this.notifyIcon_MouseDoubleClick);
            // 
            // trayContextMenu
            // 
            this.trayContextMenu.Items.AddRange(new ToolStripItem[] {
            this.restoreToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.trayContextMenu.Name = "trayContextMenu";
            resources.ApplyResources(this.trayContextMenu, "trayContextMenu");
            // 
            // restoreToolStripMenuItem
            // 
            this.restoreToolStripMenuItem.Name = "restoreToolStripMenuItem";
            resources.ApplyResources(this.restoreToolStripMenuItem, "restoreToolStripMenuItem");
            this.restoreToolStripMenuItem.Click += new EventHandler(this.restoreToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
            this.exitToolStripMenuItem.Click += new EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
            this.todayToolStripButton,
            this.toolStripSeparator1,
            this.settingsToolStripButton,
            this.aboutToolStripButton});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // todayToolStripButton
            // 
            this.todayToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.todayToolStripButton, "todayToolStripButton");
            this.todayToolStripButton.Name = "todayToolStripButton";
            this.todayToolStripButton.Click += new EventHandler(this.todayToolStripButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // settingsToolStripButton
            // 
            this.settingsToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.settingsToolStripButton, "settingsToolStripButton");
            this.settingsToolStripButton.Name = "settingsToolStripButton";
            this.settingsToolStripButton.Click += new EventHandler(this.settingsToolStripButton_Click);
            // 
            // aboutToolStripButton
            // 
            this.aboutToolStripButton.Alignment = ToolStripItemAlignment.Right;
            this.aboutToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.aboutToolStripButton, "aboutToolStripButton");
            this.aboutToolStripButton.Name = "aboutToolStripButton";
            this.aboutToolStripButton.Click += new EventHandler(this.aboutToolStripButton_Click);
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.monthCalendar);
            this.Name = "MainForm";
            this.Load += new EventHandler(this.MainForm_Load);
            this.Shown += new EventHandler(this.MainForm_Shown);
            this.FormClosing += new FormClosingEventHandler(this.MainForm_FormClosing);
            this.Resize += new EventHandler(this.MainForm_Resize);
            this.contextMenu.ResumeLayout(false);
            this.trayContextMenu.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// InitializeComponent must run before init, because init sets properties on monthCalendar.
        /// init also creates scheduler and nagger, which MainForm_Load needs later.
        /// </summary>
        public MainForm()
        {
            Logger.Log("Tray Calendar is starting");
            InitializeComponent();
            init();
        }

        protected override void DefWndProc(ref Message m)
        {
            // A message with Program.InstanceMessageID brings the window back from hidden or
            // minimized and activates it, and that message skips default processing. Every other
            // message goes to the base handler.
            if (m.Msg == Program.InstanceMessageID)
            {
                base.Show();
                WindowState = FormWindowState.Normal;
                Activate();
                this.Focus();
            }
            else
            {
                base.DefWndProc(ref m);
            }
        }

        /// <summary>
        /// Prepares the data folder and settings, loads events, builds the calendar and scheduler
        /// state, applies weekend display options, and may check for a new version. It runs once,
        /// from the constructor.
        /// </summary>
        private void init()
        {
            if (!System.IO.Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\TrayCalendar"))
            {
                System.IO.Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\TrayCalendar");
            }
            
            // If loading fails, the in-memory settings are written out. The user is warned only
            // when that save fails too.
            if( !Settings.load() )
            {
                if( !Settings.save() )
                {
                    MessageBox.Show(this, Properties.Resources.OpenSettingsFailed,Properties.Resources.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
                }
            }

            // Add the default category and load from XML
            DataModel.Instance.categories.Add(new EventCategory(Properties.Resources.DefaultCategoryName, Color.Black, false, false, 0, false,0));
            // The default category is added to the list before the stored data is loaded.
            DataModel.Load();

            // create the scheduler
            scheduler = new Scheduler();
            // Both objects must exist before syncCalendarModel, which calls scheduler.clear and
            // addEvent. They are started only later, in MainForm_Load.
            nagger = new Nagger();

            // syncs calender data to calender model
            syncCalendarModel();

            if( Settings.instance.MarkWeekends )
            {
                monthCalendar.Month.Colors.Weekend.BackColor1 = Color.LightGray;
            }
            else
            {
                monthCalendar.Month.Colors.Weekend.BackColor1 = Color.Transparent;
            }

            // When neither weekend flag is set, the calendar keeps the weekend days it already
            // has.
            if (Settings.instance.WeekendFridaySaturday)
            {
                monthCalendar.Month.Colors.Weekend.Sunday = false;
                monthCalendar.Month.Colors.Weekend.Friday = true;
                monthCalendar.Month.Colors.Weekend.Saturday = true;
            }
            else if (Settings.instance.WeekendSaterdaySunday)
            {
                monthCalendar.Month.Colors.Weekend.Sunday = true;
                monthCalendar.Month.Colors.Weekend.Friday = false;
                monthCalendar.Month.Colors.Weekend.Saturday = true;
            }

            // set the current month as the month that is displayed
            monthCalendar.ActiveMonth.Month = DateTime.Now.Month;
            // This overrides the month and year set in InitializeComponent, so the view opens on
            // the current month.
            monthCalendar.ActiveMonth.Year = DateTime.Now.Year;

            // perform a version update check, if enabled
            if (Settings.instance.CheckForNewVersion)
            {
                // This runs synchronously during construction, so the feed request finishes before
                // the form is shown.
                CheckVersionUpdate();
            }
        }
 
        /// <summary>
        /// Rebuilds everything derived from the event list. When called off the UI thread, it posts
        /// itself with BeginInvoke and returns at once, so the rebuild happens later. On the UI
        /// thread it clears the scheduler and date items, purges old events, then re-adds a date
        /// item and any reminders for every day of every event.
        /// </summary>
        private void syncCalendarModel()
        {
            Logger.Log("syncCalendarModel start");
            if (this.InvokeRequired)
            {
                BeginInvoke(new syncCalendarModelInvoker(syncCalendarModel));
                Logger.Log("syncCalendarModel invoke required");
            }
            else
            {
                // clear calender model
                scheduler.clear();
                // Both are cleared first so the full re-add below does not leave duplicates.
                monthCalendar.Dates.Clear();

                // data cleanup
                handleDataPurging();

                // syn calender model
                monthCalendar.Month.ShowJewishHolidays = Settings.instance.ShowJewishHolidays;
                monthCalendar.Month.ShowJewishRoshHodesh = Settings.instance.ShowJewishRoshHodesh;

                // The do-while runs from StartDate through EndDate inclusive, and at least once
                // per event. For example, a start of March 3 and an end of March 5 gives three
                // passes and three date items.
                foreach (CalendarEvent evt in DataModel.Instance.calendarEvents)
                {
                    DateItem dItem;
                    Logger.Log("syncCalendarModel event" + evt.StartDate + " " + evt.Name);
                    DateTime date;
                    DateTime aRemindDate;
                    bool shouldNotify;
                    date = evt.StartDate;
                    do
                    {
                        // check if the item isn't scheduled for reminder. we will notify about it at the first time
                        shouldNotify = false;
                        // On the first sync with NotifyEventsOnStartup, events for today are also
                        // announced. After bFirstLoad is cleared, and always without that setting,
                        // only days after today are scheduled.
                        if (Settings.instance.NotifyEventsOnStartup && bFirstLoad)
                        {
                            shouldNotify = date.Date >= DateTime.Now.Date;
                        }
                        else
                        {
                            shouldNotify = date.Date > DateTime.Now.Date;
                        }
                        Logger.Log("syncCalendarModel shouldNotify=" + shouldNotify);

                        // A reminder set on the event or on its category schedules it.
                        if (evt.Reminder || evt.Category.Reminder)
                        {
                            if (shouldNotify)
                            {
                                // On today's date the reminder is scheduled at the current time.
                                // On later days it is scheduled at midnight of that day.
                                if (date.Date == DateTime.Now.Date)
                                {
                                    scheduler.addEvent(DateTime.Now,evt);
                                }
                                else
                                {
                                    scheduler.addEvent(date.Date, evt);
                                }
                            }
                        }

                        // add advanced reminders
                        if (evt.Category.AdvancedReminder)
                        {
                            // The reminders start AdvancedReminderDays - 1 days before the day.
                            // For example, with 3 days and a date of June 10, this gives June 8,
                            // and the loop below adds copies for June 8 and June 9. With a value
                            // of 1, it gives June 10 itself, so no copies are added.
                            aRemindDate = date.AddDays((-1 * (evt.Category.AdvancedReminderDays - 1)));
                            // A start already in the past moves to now, but only on the first load
                            // with NotifyEventsOnStartup. Otherwise it moves to midnight of
                            // tomorrow.
                            if (aRemindDate < DateTime.Now)
                            {
                                if (Settings.instance.NotifyEventsOnStartup && bFirstLoad)
                                {
                                    aRemindDate = DateTime.Now;
                                }
                                else
                                {
                                    aRemindDate = DateTime.Now.Date + TimeSpan.FromDays(1); // we don't want to set the time for the same day at an advanced date
                                }
                            }
                            // Each pass adds a copy dated one day earlier than the event day,
                            // which keeps its own reminder above. The copies are new objects that
                            // are never put into DataModel. They live only in the scheduler and
                            // are rebuilt on each sync.
                            for (aRemindDate = aRemindDate.Date; aRemindDate < date.Date; aRemindDate = aRemindDate.AddDays(1))
                            {
                                CalendarEvent advncEvt = new CalendarEvent();                                    // clones the event
                                advncEvt.StartDate = aRemindDate;
                                advncEvt.Reminder = evt.Reminder;
                                // The copy's name carries the real event date, so the popup shows
                                // which day the reminder is for.
                                advncEvt.Name = evt.Name + "\n\n(" + date.ToLongDateString() + ")";
                                advncEvt.EndDate = evt.EndDate.Date;
                                advncEvt.Category = evt.Category;
                                advncEvt.XmlCategory = evt.XmlCategory;
                                
                                scheduler.addEvent(aRemindDate, advncEvt);
                            }
                        }

                        // Each day of the event gets its own date item with the event's name in
                        // its category colour.
                        dItem = new DateItem();
                        dItem.Date = date;
                        dItem.Text = evt.Name;
                        dItem.TextColor = evt.Category.CategoryColor;
                        if( evt.Reminder || evt.Category.Reminder)
                        {
                                // The clock icon marks days whose event or category has reminders
                                // on.
                                dItem.Image = Properties.Resources.clock_16x16;
                        }

                        // remove the date items colors so we can see that it is selected
                        dItem.BackColor1 = Color.Transparent;
                        dItem.BackColor2 = Color.Transparent;

                        this.monthCalendar.Dates.Add(dItem);

                        date = date.AddDays(1);
                    } while (date.CompareTo(evt.EndDate) <= 0);
                }
                // After this, later syncs (after edits or settings changes) only schedule days
                // after today.
                bFirstLoad = false;
                Logger.Log("syncCalendarModel exit");
            }
        }

        /// <summary>
        /// Shows a popup with the event name and no extra text. Exceptions from the popup are
        /// discarded, and in that case the log line is skipped.
        /// </summary>
        private void scheduler_SchedulerEvent(object sender, SchedulerEventArgs e)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new SchedulerEventInvoker(scheduler_SchedulerEvent), sender, e);
            }
            else
            {
                try
                {
                    Notifier.Show( e.calEvent.Name, "", Properties.Resources.TrayCalendar_32x32);
                    Logger.Log("Notifier (shceduler): " + e.calEvent.Name);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Same as scheduler_SchedulerEvent, but the popup carries the StopTrayNotification text.
        /// </summary>
        private void nagger_NaggerEvent(object sender, SchedulerEventArgs e)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new SchedulerEventInvoker(nagger_NaggerEvent), sender, e);
            }
            else
            {
                try
                {
                    Notifier.Show( e.calEvent.Name, Properties.Resources.StopTrayNotification, Properties.Resources.TrayCalendar_32x32);
                    Logger.Log("Notifier (nagger): " + e.calEvent.Name);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Closing the popup ends the repeats from the nagger.
        /// </summary>
        private void Notifier_NotificationClosed(object sender, EventArgs e)
        {
            nagger.clear();
        }

        /// <summary>
        /// e.Date arrives as a string and is parsed with the current culture. A left click just
        /// makes the clicked day the only selection. A right click also opens the menu, showing
        /// edit and delete only when the day has events and the calendar reports a selected item.
        /// </summary>
        private void monthCalendar_DayClick(object sender, DayClickEventArgs e)
        {
            DateTime date = DateTime.Parse(e.Date);

            this.monthCalendar.SelectedDates.Clear();
            this.monthCalendar.SelectDate(date);

            CalendarEvent[] dayEvents = findEventsForDate(date);

            if (e.Button == MouseButtons.Right)
            {
                // SelectedDayItem is the index of the item clicked within the day, and a negative
                // value means none.
                int i = this.monthCalendar.SelectedDayItem;

                if (dayEvents.Length > 0 && i >= 0)
                {
                    this.contextMenu.Items[1].Visible = true;
                    this.contextMenu.Items[2].Visible = true;
                }
                else
                {
                    this.contextMenu.Items[1].Visible = false;
                    this.contextMenu.Items[2].Visible = false;
                }

                contextMenu.Show(this.monthCalendar, new Point(e.X, e.Y));
            }
        }

        /// <summary>
        /// Opens the clicked day's selected event for editing. When no item is selected or the day
        /// has no events, it starts a new event instead. It acts only when exactly one date is
        /// selected.
        /// </summary>
        private void monthCalendar_DayDoubleClick(object sender, DayClickEventArgs e)
        {
            DateTime date = DateTime.Parse(e.Date);

            this.monthCalendar.SelectDate(date);

            SelectedDatesCollection selectedDates = this.monthCalendar.SelectedDates;
            if (selectedDates.Count == 1)
            {
                CalendarEvent[] dayEvents = findEventsForDate(selectedDates[0]);

                int i = this.monthCalendar.SelectedDayItem;

                if (dayEvents.Length > 0 && i >= 0)
                {
                    // The calendar's item index is used directly as an index into
                    // findEventsForDate's result.
                    editSelectedEvent(dayEvents[i]);
                }
                else
                {
                    createNewEvent();
                }
            }
        }

        private void newEventToolStripMenuItem_Click(object sender, EventArgs e)
        {
            createNewEvent();
        }

        /// <summary>
        /// The event is removed from the list before the save. If saving fails, the user sees an
        /// error but the in-memory removal stays.
        /// </summary>
        public void removeEvent(CalendarEvent calEvent)
        {
            DataModel.Instance.calendarEvents.Remove(calEvent);

            syncCalendarModel();

            if (!DataModel.Save())
            {
                MessageBox.Show(this, Properties.Resources.DataSaveFailed, Properties.Resources.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens the details dialog for the selected date or range, and on OK adds events from it.
        /// Nothing happens when no date is selected or the dialog is cancelled.
        /// </summary>
        private void createNewEvent()
        {
            DateTime date;

            SelectedDatesCollection selectedDates = this.monthCalendar.SelectedDates;
            if (selectedDates.Count > 0)
            {
                string datePeriodstr;
                if (selectedDates.Count == 1)
                {
                    datePeriodstr = selectedDates[0].ToShortDateString();
                }
                else
                {
                    // More than one selected date is shown as a range from the first selected date
                    // to the last.
                    datePeriodstr = selectedDates[0].ToShortDateString() + " - " + selectedDates[selectedDates.Count - 1].ToShortDateString();
                }

                EventDetailsForm eventDetailsForm = new EventDetailsForm(datePeriodstr, true);
                DialogResult result = eventDetailsForm.ShowDialog(this);

                if (result == DialogResult.OK)
                {
                    // One single-day event is made for every day from the first selected date to
                    // the last, including days between them that were not selected. For example,
                    // March 3 to March 5 gives three events.
                    for (date = selectedDates[0]; date <= selectedDates[selectedDates.Count - 1]; date += TimeSpan.FromDays(1))
                    {
                        CalendarEvent calEvent = new CalendarEvent();

                        calEvent.Name = eventDetailsForm.EventName;
                        calEvent.StartDate = date;
                        calEvent.EndDate = date;
                        calEvent.Category = eventDetailsForm.Category;
                        calEvent.Reminder = eventDetailsForm.Reminder;

                        DataModel.Instance.calendarEvents.Add(calEvent);
                    }

                    syncCalendarModel();

                    // save the data
                    if (!DataModel.Save())
                    {
                        MessageBox.Show(this, Properties.Resources.DataSaveFailed, Properties.Resources.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }


        /// <summary>
        /// Deletes the event at the calendar's selected item index for the one selected date. The
        /// calendar is then repainted.
        /// </summary>
        private void deleteEventToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SelectedDatesCollection selectedDates = this.monthCalendar.SelectedDates;
            if (selectedDates.Count == 1 && this.monthCalendar.SelectedDayItem >= 0)
            {
                CalendarEvent[] dayEvents = findEventsForDate(selectedDates[0]);
                if (dayEvents.Length > 0)
                {
                    removeEvent(dayEvents[this.monthCalendar.SelectedDayItem]);
                    this.monthCalendar.Invalidate();
                }
            }
        }

        /// <summary>
        /// Matches on the exact StartDate value, so a multi-day event is found only on its first
        /// day. Results follow the order of calendarEvents, and the array grows by one slot per
        /// match. With no match, an empty array is returned.
        /// </summary>
        private CalendarEvent[] findEventsForDate(DateTime date)
        {
            CalendarEvent[] events = new CalendarEvent[0];

            int j = 0;
            foreach (CalendarEvent evt in DataModel.Instance.calendarEvents)
            {
                if (evt.StartDate.CompareTo(date) == 0)
                {
                    Array.Resize(ref events, j + 1);
                    events[j] = evt;
                    j++;
                }
            }
            return events;
        }

        private void editEventToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SelectedDatesCollection selectedDates = this.monthCalendar.SelectedDates;
            if (selectedDates.Count == 1)
            {
                CalendarEvent[] dayEvents = findEventsForDate(selectedDates[0]);

                if (dayEvents.Length > 0)
                {
                    // Like delete, this indexes the day's events with the calendar's
                    // SelectedDayItem.
                    editSelectedEvent(dayEvents[this.monthCalendar.SelectedDayItem]);
                }
            }
        }

        /// <summary>
        /// Passing false opens the dialog for editing an existing event. Only the name, category
        /// and reminder flag are copied back onto the same object; the dates stay unchanged.
        /// </summary>
        public void editSelectedEvent(CalendarEvent selectedEvent)
        {
            string datePeriodstr;

            datePeriodstr = selectedEvent.StartDate.ToShortDateString();

            EventDetailsForm eventDetailsForm = new EventDetailsForm(datePeriodstr, false);
            eventDetailsForm.EventName = selectedEvent.Name;
            eventDetailsForm.Category = selectedEvent.Category;
            eventDetailsForm.Reminder = selectedEvent.Reminder;

            DialogResult result = eventDetailsForm.ShowDialog(this);

            if (result == DialogResult.OK)
            {
                selectedEvent.Name = eventDetailsForm.EventName;
                selectedEvent.Category = eventDetailsForm.Category;
                selectedEvent.Reminder = eventDetailsForm.Reminder;

                syncCalendarModel();

                // save the data
                if (!DataModel.Save())
                {
                    MessageBox.Show(this, Properties.Resources.DataSaveFailed, Properties.Resources.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Brings the window back into the taskbar and restores it from the tray.
        /// </summary>
        private void notifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.ShowInTaskbar = true;
            this.Show();
            this.WindowState = FormWindowState.Normal;
        }

        private void restoreToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ShowInTaskbar = true;
            this.Show();
            this.WindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// Stops the scheduler and nagger first, then sets stop so that MainForm_FormClosing lets
        /// the close through and exits the application.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            scheduler.exit();
            nagger.exit();
            stop = true;
            Close();
            Logger.Log("Tray Calendar is sttoping");
        }

        /// <summary>
        /// Clicking the balloon also ends the repeats from the nagger.
        /// </summary>
        private void notifyIcon_BalloonTipClicked(object sender, EventArgs e)
        {
            nagger.clear();
        }

        /// <summary>
        /// Minimizing sends the window to the tray by hiding it.
        /// </summary>
        private void MainForm_Resize(object sender, EventArgs e)
        {
            if (FormWindowState.Minimized == this.WindowState)
                Hide();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // We only want to cancel the close request if the user it closing, not the OS or app
            if (!stop && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            else
            {
                // Under Mono, Application.Exit raises FormClosing again for every open form.
                this.FormClosing -= new FormClosingEventHandler(this.MainForm_FormClosing);
                Application.Exit();
            }
        }

        private void todayButton_Click(object sender, EventArgs e)
        {
            monthCalendar.ActiveMonth.Month = DateTime.Now.Month;
            monthCalendar.ActiveMonth.Year = DateTime.Now.Year;
        }

        private void settingsButton_Click(object sender, EventArgs e)
        {

        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // Under Mono, setting ShowInTaskbar below recreates the window and raises Load again;
            // the scheduler and nagger are hooked up and started once. It is set before the window
            // is hidden, as Mono otherwise leaves the old window on screen.
            this.Load -= new EventHandler(this.MainForm_Load);

            // Starting minimized drops the taskbar button and hides the window. MainForm_Shown
            // hides it again.
            if (Settings.instance.StartUpMinimized)
            {
                ShowInTaskbar = false; // Remove from taskbar.
                Visible = false; // Hide form window.
            }

            scheduler.SchedulerEvent += new SchedulerEventHandler(scheduler_SchedulerEvent);
            // The nagger also listens to the scheduler, so each reminder both shows a popup and
            // starts nagging.
            scheduler.SchedulerEvent += new SchedulerEventHandler(nagger.SchedulerEvent);

            nagger.NaggerEvent += new NaggerEventHandler(nagger_NaggerEvent);

            Notifier.NotificationClosed += new NotificationClosedEventHandler(Notifier_NotificationClosed);

            // Both are started only after every handler is attached, so no early event is lost.
            scheduler.start();
            nagger.start();
        }

        private void MainForm_Shown(object sender, EventArgs e)
        {
            // This hides the window once more after the first show when the app starts minimized.
            if (Settings.instance.StartUpMinimized)
            {
                this.Hide();
            }            
        }

        private void todayToolStripButton_Click(object sender, EventArgs e)
        {
            monthCalendar.ActiveMonth.Month = DateTime.Now.Month;
            monthCalendar.ActiveMonth.Year = DateTime.Now.Year;
        }

        /// <summary>
        /// On OK, settings are saved, and then the model is rebuilt so purge and holiday settings
        /// take effect, and the data is saved. Any other result reloads the settings from storage
        /// and repaints.
        /// </summary>
        private void settingsToolStripButton_Click(object sender, EventArgs e)
        {
            SettingsForm settingsForm = new SettingsForm();
            DialogResult result = settingsForm.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                if (!Settings.save())
                {
                    MessageBox.Show(this, Properties.Resources.SettingsSaveFailed, Properties.Resources.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                syncCalendarModel();
                if (!DataModel.Save())
                {
                    MessageBox.Show(this, Properties.Resources.DataSaveFailed, Properties.Resources.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                this.monthCalendar.Invalidate();
            }
            else
            {
                // The load result is ignored here.
                Settings.load();
                this.monthCalendar.Invalidate();
            }
        }

        private void aboutToolStripButton_Click(object sender, EventArgs e)
        {
            AboutForm about = new AboutForm();
            about.ShowDialog(this);
        }

        private void categoriesToolStripButton_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Removes events that start before a cutoff, which is now minus AutomaticPurgeValue years
        /// or months. For example, with 2 months on June 15 at 10:00, the cutoff is April 15 at
        /// 10:00. Matches are collected first and then removed, because changing the list inside
        /// its own foreach would throw. Data is saved only when something was removed. It runs on
        /// every sync.
        /// </summary>
        private void handleDataPurging()
        {
            if (Settings.instance.AutomaticPurge)
            {
                DateTime now = DateTime.Now;
                if (Settings.instance.AutomaticPurgeUnit == Settings.AutomaticPurgeUnits.Years)
                {
                    now = now.AddYears(-1 * Settings.instance.AutomaticPurgeValue);
                }
                else
                {
                    now = now.AddMonths(-1 * Settings.instance.AutomaticPurgeValue);
                }

                List<CalendarEvent> removedEvents = new List<CalendarEvent>();
                foreach (CalendarEvent evt in DataModel.Instance.calendarEvents)
                {
                    if (evt.StartDate < now)
                    {
                        removedEvents.Add(evt);
                    }
                }


                foreach (CalendarEvent evt in removedEvents)
                {
                    DataModel.Instance.calendarEvents.Remove(evt);
                }

                if (removedEvents.Count > 0)
                {
                    if (!DataModel.Save())
                    {
                        MessageBox.Show(this, Properties.Resources.DataSaveFailed, Properties.Resources.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Looks for the first feed item whose Title matches and treats its Description as a
        /// version string. Any feed error returns false, and an item whose Description is not a
        /// valid version is skipped. Returns true once the newer-version prompt
        /// has been shown, whatever the answer.
        /// </summary>
        public static bool CheckVersionUpdate()
        {
            // The feed is read from the URL resource with "/update.xml" appended. An error message
            // that is present and not empty ends the check.
            RssFeed feed = RssReader.GetFeed( Properties.Resources.URL + "/update.xml");
            if (feed.ErrorMessage != null && feed.ErrorMessage != "")
            {
                return false;
            }

            foreach (RssItem item in feed.Items)
            {
                if (item.Title == Properties.Resources.Title)
                {
                    Version newVersion;
                    if (!Version.TryParse(item.Description, out newVersion))
                    {
                        continue;
                    }
                    // The running assembly's version is the one compared against.
                    Version curVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;

                    if (newVersion.CompareTo(curVersion) > 0)
                    {
                        // With a null owner, the prompt is not tied to any window.
                        DialogResult result = MessageBox.Show(null, Properties.Resources.NewVersionMessage, Properties.Resources.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (result == DialogResult.Yes)
                        {
                            launchBrowser(Properties.Resources.URL);
                        }
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Hands the URL to Process.Start so the system opens it. Any exception is discarded.
        /// </summary>
        public static void launchBrowser(string url)
        {
            try
            {
                System.Diagnostics.Process.Start(url);
            }
            catch (Exception)
            {
                // eat it
            }
        }
 
    }
}
