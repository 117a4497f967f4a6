/*
 * NUnit tests drive TrayCalendar through its main window, its settings and its data file, and read
 * private fields by reflection where no public member shows the state they check. SetUp gives each
 * test an empty data folder and new Settings and DataModel objects. Dialogs are answered by a
 * WinForms timer that is started before the click that opens them and that polls the open forms.
 * Reload builds a new DataModel and MainForm to see what a restart of the program would find. The
 * scheduler tests run real background timing with short waits and bounded polling.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using NUnit.Framework;

namespace TrayCalendar.Tests
{
    /// <summary>
    /// Run with HOME pointed at a fresh folder (see the README): the settings, the data file and
    /// Mono's registry are written there.
    /// </summary>
    [TestFixture, RequiresSTA]
    public class TrayCalendarTests
    {
        /// <summary>
        /// With HOME pointed at a fresh folder, ApplicationData, and so this folder, lies inside
        /// it.
        /// </summary>
        private static readonly string DataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/TrayCalendar";

        [SetUp]
        public void SetUp()
        {
            // Deleting and recreating the folder means every test starts with no settings file and
            // no data file.
            if (Directory.Exists(DataFolder))
            {
                Directory.Delete(DataFolder, true);
            }
            Directory.CreateDirectory(DataFolder);
            // The true argument lets Activator use Settings' non-public constructor, so values set
            // by an earlier test do not carry over.
            Settings.instance = (Settings)Activator.CreateInstance(typeof(Settings), true);
            Settings.instance.CheckForNewVersion = false;
            DataModel.Instance = new DataModel();
        }

        /// <summary>
        /// Reads a private instance field by name; GetField finds none for a wrong name or a field
        /// declared only on a base class, and GetValue on that null then throws a
        /// NullReferenceException.
        /// </summary>
        private static T Field<T>(object obj, string name)
        {
            return (T)obj.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obj);
        }

        /// <summary>The data as the program finds it at its next start.</summary>
        private static List<CalendarEvent> Reload()
        {
            // Constructing the form fills the new DataModel from disk; the returned list belongs
            // to DataModel.Instance and is still usable after the form is disposed.
            DataModel.Instance = new DataModel();
            using (new MainForm())
            {
                return DataModel.Instance.calendarEvents;
            }
        }

        /// <summary>Fills in the next EventDetailsForm that opens and presses OK.</summary>
        private static void AnswerEventDetails(string name, bool reminder, EventCategory category = null)
        {
            // A Forms timer ticks on the thread that started it and only while that thread pumps
            // messages, so the tick can find the dialog while the click that opened it has not yet
            // returned.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                // Only the first EventDetailsForm found is answered; the timer keeps polling every
                // 100 ms until one appears.
                foreach (Form form in Application.OpenForms)
                {
                    EventDetailsForm details = form as EventDetailsForm;
                    if (details != null)
                    {
                        // Disposing first stops later ticks from answering some other dialog.
                        timer.Dispose();
                        details.EventName = name;
                        details.Reminder = reminder;
                        if (category != null)
                        {
                            details.Category = category;
                        }
                        // Setting DialogResult on a form shown with ShowDialog closes it and makes
                        // ShowDialog return OK.
                        details.DialogResult = DialogResult.OK;
                        return;
                    }
                }
            };
            timer.Start();
        }

        private static void CreateEvents(MainForm form, string name, bool reminder, params DateTime[] selectedDays)
        {
            Pabo.Calendar.MonthCalendar calendar = Field<Pabo.Calendar.MonthCalendar>(form, "monthCalendar");
            // Clearing first keeps selections from an earlier call from adding extra events.
            calendar.SelectedDates.Clear();
            foreach (DateTime day in selectedDays)
            {
                calendar.SelectDate(day);
            }
            // The answer is armed before the click, as the click does not return until the dialog
            // closes.
            AnswerEventDetails(name, reminder);
            Field<ToolStripMenuItem>(form, "newEventToolStripMenuItem").PerformClick();
        }

        [Test]
        public void EventsAreCreatedEditedAndDeletedAndFoundAfterReload()
        {
            DateTime day = DateTime.Today.AddDays(3);
            using (MainForm form = new MainForm())
            {
                // a selection of two days makes one event on each
                CreateEvents(form, "Dentist", false, day, day.AddDays(1));
                // the default category's names are drawn on white day cells
                Pabo.Calendar.DateItem item = Field<Pabo.Calendar.MonthCalendar>(form, "monthCalendar").Dates[0];
                Assert.AreNotEqual(Color.White.ToArgb(), item.TextColor.ToArgb());
            }

            // The new form reads what the first form saved; the assertions expect the second
            // selected day at index 1.
            DataModel.Instance = new DataModel();
            using (MainForm form = new MainForm())
            {
                List<CalendarEvent> reloaded = DataModel.Instance.calendarEvents;
                Assert.AreEqual(2, reloaded.Count);
                Assert.AreEqual("Dentist", reloaded[1].Name);
                Assert.AreEqual(day.AddDays(1), reloaded[1].StartDate);

                // The edit gives the second-day event a new name and a reminder, then the
                // first-day event is removed, so one event should survive the next start.
                AnswerEventDetails("Doctor", true);
                form.editSelectedEvent(reloaded[1]);
                form.removeEvent(reloaded[0]);
            }

            List<CalendarEvent> events = Reload();
            Assert.AreEqual(1, events.Count);
            Assert.AreEqual("Doctor", events[0].Name);
            Assert.AreEqual(day.AddDays(1), events[0].StartDate);
            Assert.IsTrue(events[0].Reminder);
            // No category was passed, so the event keeps the default one.
            Assert.AreEqual(Properties.Resources.DefaultCategoryName, events[0].Category.CategoryName);
        }

        private static string RunValue()
        {
            // CreateSubKey opens the key or creates it; GetValue gives null when the application's
            // value is absent.
            using (RegistryKey run = Registry.CurrentUser.CreateSubKey(Utils.RUN_KEY))
            {
                return (string)run.GetValue(Properties.Resources.ApplicationName);
            }
        }

        [Test]
        public void SettingsAreSavedAndLoadedAndTheRunKeyFollowsStartUpWithWindows()
        {
            // Saved values are 7 and false; the later in-memory changes to true and 1 must be
            // undone by load.
            Settings.instance.StartUpWithWindows = false;
            Settings.instance.AutomaticPurgeValue = 7;
            Assert.IsTrue(Settings.save());
            Settings.instance.StartUpWithWindows = true;
            Settings.instance.AutomaticPurgeValue = 1;

            Assert.IsTrue(Settings.load());
            Assert.IsFalse(Settings.instance.StartUpWithWindows);
            Assert.AreEqual(7, Settings.instance.AutomaticPurgeValue);
            // After a save with StartUpWithWindows false, the fresh registry under HOME holds no
            // run value.
            Assert.IsNull(RunValue());

            Settings.instance.StartUpWithWindows = true;
            Assert.IsTrue(Settings.save());
            Assert.IsNotNull(RunValue());
        }

        [Test]
        public void SettingsLoadFailsOnAMissingOrBadFile()
        {
            // SetUp left the folder empty, so there is no settings file yet; the second attempt
            // uses an unclosed root element.
            Assert.IsFalse(Settings.load());
            File.WriteAllText(DataFolder + "/" + Settings.DATA_FILE_NAME, "<Settings>");
            Assert.IsFalse(Settings.load());
        }

        [Test]
        public void TheSchedulerRaisesADueEventAndTheNaggerRepeatsItUntilCleared()
        {
            // AllDayReminder every 0.005 minutes (0.3 s)
            EventCategory category = new EventCategory("Calls", Color.Red, true, false, 0, true, 0.005);
            DataModel.Instance.categories.Add(category);
            CalendarEvent call = new CalendarEvent();
            call.Name = "Call";
            call.StartDate = call.EndDate = DateTime.Today;
            call.Category = category;

            Scheduler scheduler = new Scheduler();
            Nagger nagger = new Nagger();
            // The nagger is subscribed ahead of the handler that throws.
            scheduler.SchedulerEvent += new SchedulerEventHandler(nagger.SchedulerEvent);
            ManualResetEvent raised = new ManualResetEvent(false);
            int raises = 0;
            // a failing subscriber must not make the entry fire again
            scheduler.SchedulerEvent += delegate(object sender, SchedulerEventArgs e) { Interlocked.Increment(ref raises); raised.Set(); throw new InvalidOperationException(); };
            int nags = 0;
            nagger.NaggerEvent += delegate(object sender, SchedulerEventArgs e) { Interlocked.Increment(ref nags); };
            scheduler.start();
            nagger.start();
            try
            {
                scheduler.addEvent(DateTime.Now, call);
                // Waits up to 5 s for the scheduler to raise the entry added for now.
                Assert.IsTrue(raised.WaitOne(5000));
                // Polls at most 50 times 100 ms, that is 5 s, for two nags; at a 0.3 s interval
                // two should come in well under a second.
                for (int i = 0; i < 50 && nags < 2; i++)
                {
                    Thread.Sleep(100);
                }
                Assert.GreaterOrEqual(nags, 2);
                // One raise only, although the second handler threw.
                Assert.AreEqual(1, raises);

                nagger.clear();
                // After clear, a further second, about three nag intervals, must add no nags.
                int cleared = nags;
                Thread.Sleep(1000);
                Assert.AreEqual(cleared, nags);
            }
            finally
            {
                // The finally stops both background threads even when an assertion fails.
                scheduler.exit();
                nagger.exit();
            }
        }

        private static int Scheduled(MainForm form)
        {
            // messageQueue is a SortedList keyed by time, so its count is the number of pending
            // scheduled entries.
            return Field<SortedList<DateTime, CalendarEvent>>(Field<Scheduler>(form, "scheduler"), "messageQueue").Count;
        }

        [Test]
        public void RemindersAddedAfterTheFirstSyncAndCategoryRemindersAreScheduled()
        {
            EventCategory birthdays = new EventCategory("Birthdays", Color.Red, true, false, 0, false, 0);
            DataModel.Instance.categories.Add(birthdays);
            using (MainForm form = new MainForm())
            {
                // Tomorrow with a reminder gives one pending entry.
                CreateEvents(form, "Gym", true, DateTime.Today.AddDays(1));
                Assert.AreEqual(1, Scheduled(form));

                // after the first sync, only days after today are scheduled
                CreateEvents(form, "Lunch", true, DateTime.Today);
                Assert.AreEqual(1, Scheduled(form));

                // The first event loses its own reminder but moves to Birthdays; the count staying
                // at 1 shows the category's reminder is scheduled in its place.
                AnswerEventDetails("Mom", false, birthdays);
                form.editSelectedEvent(DataModel.Instance.calendarEvents[0]);
                Assert.AreEqual(1, Scheduled(form));
            }
        }

        [Test]
        public void TheSchedulerWaitsForAnEntryMonthsAhead()
        {
            // The scheduler's log tells each time its thread goes to sleep.
            Logger.Log("");
            MemoryStream log = new MemoryStream();
            // AutoFlush puts each log line into the MemoryStream at once, so the bytes are
            // complete when read after exit.
            StreamWriter writer = new StreamWriter(log);
            writer.AutoFlush = true;
            typeof(Logger).GetField("_logger", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, writer);
            FieldInfo enabled = typeof(Logger).GetField("_enabled", BindingFlags.NonPublic | BindingFlags.Static);
            enabled.SetValue(null, true);

            CalendarEvent later = new CalendarEvent();
            later.Name = "Later";
            Scheduler scheduler = new Scheduler();
            scheduler.start();
            // An entry 60 days ahead; in the one-second window the thread should sleep a few times
            // at most rather than waking repeatedly.
            scheduler.addEvent(DateTime.Now.AddDays(60), later);
            Thread.Sleep(1000);
            scheduler.exit();
            enabled.SetValue(null, false);

            // Splitting on the phrase gives one more piece than it has occurrences, for example
            // two sleeps give three pieces.
            string[] sleeps = System.Text.Encoding.UTF8.GetString(log.ToArray()).Split(new string[] { "going to sleep" }, StringSplitOptions.None);
            Assert.LessOrEqual(sleeps.Length - 1, 3);
        }

        /// <summary>Points Properties.Resources.URL at the test's data folder.</summary>
        private class FeedInDataFolder : System.Resources.ResourceManager
        {
            /// <summary>
            /// Same base name and assembly as the generated resources, so every string but URL is
            /// read as usual.
            /// </summary>
            public FeedInDataFolder() : base("TrayCalendar.Properties.Resources", typeof(MainForm).Assembly)
            {
            }

            public override string GetString(string name, System.Globalization.CultureInfo culture)
            {
                // The URL becomes the data folder's file URI, which WebRequest can read; the test
                // writes update.xml there for the check to find.
                return name == "URL" ? new Uri(DataFolder).AbsoluteUri : base.GetString(name, culture);
            }
        }

        [Test]
        public void TheUpdateCheckReturnsFalseOnAFeedErrorOrABadVersion()
        {
            // Properties.Resources.URL points at this machine, where nothing serves the feed.
            Assert.IsFalse(MainForm.CheckVersionUpdate());

            // A feed whose title matches the application's title but whose description cannot be
            // read as a version.
            File.WriteAllText(DataFolder + "/update.xml", "<rss><channel><item><title>" + Properties.Resources.Title +
                "</title><description>not a version</description></item></channel></rss>");
            // resourceMan is the cached manager behind the generated Resources class; setting it
            // makes every resource lookup go through FeedInDataFolder.
            FieldInfo resources = typeof(Properties.Resources).GetField("resourceMan", BindingFlags.NonPublic | BindingFlags.Static);
            resources.SetValue(null, new FeedInDataFolder());
            try
            {
                Assert.IsFalse(MainForm.CheckVersionUpdate());
            }
            finally
            {
                // Back to null, the generated class builds its usual manager again on the next
                // access, so later tests get the real URL.
                resources.SetValue(null, null);
            }
        }

        [Test]
        public void OldEventsArePurgedAutomatically()
        {
            // 37 and 35 months lie on either side of the three-year default; 3 and 1 lie on either
            // side of the two-month setting used later.
            foreach (int monthsAgo in new int[] { 37, 35, 3, 1 })
            {
                CalendarEvent evt = new CalendarEvent();
                evt.Name = monthsAgo + " months ago";
                evt.StartDate = evt.EndDate = DateTime.Today.AddMonths(-monthsAgo);
                DataModel.Instance.calendarEvents.Add(evt);
            }
            Assert.IsTrue(DataModel.Save());

            // the default: older than 3 years
            List<CalendarEvent> events = Reload();
            // 37 months is past 36 and is dropped; 35 is kept.
            Assert.AreEqual(new string[] { "35 months ago", "3 months ago", "1 months ago" }, events.ConvertAll(e => e.Name).ToArray());

            // Saved so the next start reads it: with two months, the 35- and 3-month events go and
            // only the 1-month one remains.
            Settings.instance.AutomaticPurgeUnit = Settings.AutomaticPurgeUnits.Months;
            Settings.instance.AutomaticPurgeValue = 2;
            Settings.save();
            events = Reload();
            Assert.AreEqual(new string[] { "1 months ago" }, events.ConvertAll(e => e.Name).ToArray());
        }

        [Test]
        public void AnEventWithAnUnknownOrNoCategoryFallsBackToTheDefaultCategory()
        {
            // The form stays open while the category lookups run.
            using (new MainForm())
            {
                CalendarEvent evt = new CalendarEvent();
                // A name matching no category resolves to the default category.
                evt.XmlCategory = "Deleted";
                Assert.AreEqual(Properties.Resources.DefaultCategoryName, evt.Category.CategoryName);

                // Setting a null category stores the default category's name.
                evt.Category = null;
                Assert.AreEqual(Properties.Resources.DefaultCategoryName, evt.XmlCategory);
            }
        }

        [Test]
        public void TheWeekendSettingsStayOppositeAndMarkTheCalendar()
        {
            // Turning on Friday and Saturday must turn off Saturday and Sunday, and the form's
            // calendar must mark only Friday and Saturday.
            Settings.instance.WeekendFridaySaturday = true;
            Assert.IsFalse(Settings.instance.WeekendSaterdaySunday);
            using (MainForm form = new MainForm())
            {
                Pabo.Calendar.WeekendColors weekend = Field<Pabo.Calendar.MonthCalendar>(form, "monthCalendar").Month.Colors.Weekend;
                Assert.IsTrue(weekend.Friday && weekend.Saturday && !weekend.Sunday);
            }

            // The reverse change must clear the Friday and Saturday setting.
            Settings.instance.WeekendSaterdaySunday = true;
            Assert.IsFalse(Settings.instance.WeekendFridaySaturday);
        }
    }
}
