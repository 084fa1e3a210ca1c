/*
 * Draws a donut chart of completed subtasks split into four periods (days, weeks or months), or
 * shows a message instead when no subtask is completed at all. The constructor counts completed
 * subtasks once, sets IsZero, draws the four-day chart when there is data, and then calls
 * UpdateComponents to choose which views are shown. While the page is on screen it listens on the
 * MessagingCenter "Charts" channel, where a "Days", "Weeks" or "Months" string rebuilds the chart.
 * Each builder method writes the four label texts as a side effect and returns four entries,
 * newest period first, coloured Color1 to Color4 in that order.
 */
using Microcharts;
using MyProgress.DAL;
using MyProgress.Util;
using SkiaSharp;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Entry = Microcharts.Entry;

namespace MyProgress.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChartsPage : ContentPage
    {
        /// <summary>
        /// Within this class it is set only in the constructor, so subtasks completed after the
        /// page is built don't change it until a new page is created.
        /// </summary>
        public bool IsZero;
        /// <summary>
        /// The four colours are fixed; each getter parses its hex string again on every read. The
        /// first entry of each chart takes Color1 and the fourth takes Color4.
        /// </summary>
        public SKColor Color1
        {
            get => SKColor.Parse("#1125CC");
        }
        public SKColor Color2
        {
            get => SKColor.Parse("#FFA766");
        }
        public SKColor Color3
        {
            get => SKColor.Parse("#26AFFF");
        }
        public SKColor Color4
        {
            get => SKColor.Parse("#FF890E");
        }
        public ChartsPage()
        {
            InitializeComponent();

            // Any single completed subtask is enough to show the chart, even if none of them falls
            // in the four shown periods, so the donut can then have four zero entries.
            if (new Access().Select<Model.SubTaskModel>().Count(a => a.Completed) > 0)
            {
                IsZero = false;
                // LastFourDays also fills entry1 to entry4, so the labels match this first chart.
                chart.Chart = new DonutChart { Entries = LastFourDays(), IsAnimated = true, AnimationDuration = TimeSpan.FromSeconds(4) };
            }
            else
            {
                IsZero = true;
            }

            // This must run after IsZero is set, because it only copies that flag onto the views.
            UpdateComponents();
        }

        /// <summary>
        /// The message label is enabled and visible exactly when IsZero is true, and the chart and
        /// layoutInfo exactly when it is false, so only one of the two is ever shown.
        /// </summary>
        private void UpdateComponents()
        {
            labelIsZero.IsEnabled = IsZero;
            labelIsZero.IsVisible = IsZero;

            chart.IsEnabled = !IsZero;
            chart.IsVisible = !IsZero;

            layoutInfo.IsEnabled = !IsZero;
            layoutInfo.IsVisible = !IsZero;
        }

        protected override void OnAppearing()
        {
            // Subscribing here and unsubscribing in OnDisappearing limits handling to the time the
            // page is shown. Any other string is ignored, and so is every message while IsZero is
            // true.
            MessagingCenter.Subscribe<string>(this, "Charts", (sender) =>
            {
                if (sender == "Days" && !IsZero)
                {
                    chart.Chart = new DonutChart { Entries = LastFourDays(), IsAnimated = true, AnimationDuration = TimeSpan.FromSeconds(4) };
                }
                else if (sender == "Weeks" && !IsZero)
                {
                    chart.Chart = new DonutChart { Entries = LastFourWeeks(), IsAnimated = true, AnimationDuration = TimeSpan.FromSeconds(4) };
                }
                else if (sender == "Months" && !IsZero)
                {
                    chart.Chart = new DonutChart { Entries = LastFourMonths(), IsAnimated = true, AnimationDuration = TimeSpan.FromSeconds(4) };
                }
            });
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            MessagingCenter.Unsubscribe<string>(this, "Charts");
            base.OnDisappearing();
        }

        /// <summary>
        /// Rows are today and the three days before it, taken with AddDays(-n). Whether a subtask's
        /// DateUpdate counts for a day is decided by DateTimeManager.Compare.
        /// </summary>
        public Entry[] LastFourDays()
        {
            Access access = new Access();

            // Each label reads as the day name followed by the count in brackets, for example
            // "name (3)". The count uses the same predicate as the matching entry below, so both
            // must be changed together.
            entry1.Text = DateTimeManager.DayOfWeek(DateTime.Now.DayOfWeek) + " (" + access.Select<Model.SubTaskModel>().Count(a => a.Completed && DateTimeManager.Compare(a.DateUpdate, DateTime.Now)).ToString() + ")";
            entry2.Text = DateTimeManager.DayOfWeek(DateTime.Now.AddDays(-1).DayOfWeek) + " (" + access.Select<Model.SubTaskModel>().Count(a => a.Completed && DateTimeManager.Compare(a.DateUpdate, DateTime.Now.AddDays(-1))).ToString() + ")";
            entry3.Text = DateTimeManager.DayOfWeek(DateTime.Now.AddDays(-2).DayOfWeek) + " (" + access.Select<Model.SubTaskModel>().Count(a => a.Completed && DateTimeManager.Compare(a.DateUpdate, DateTime.Now.AddDays(-2))).ToString() + ")";
            entry4.Text = DateTimeManager.DayOfWeek(DateTime.Now.AddDays(-3).DayOfWeek) + " (" + access.Select<Model.SubTaskModel>().Count(a => a.Completed && DateTimeManager.Compare(a.DateUpdate, DateTime.Now.AddDays(-3))).ToString() + ")";

            return new Entry[]
            {
                new Entry(access.Select<Model.SubTaskModel>().Count(a => a.Completed && DateTimeManager.Compare(a.DateUpdate, DateTime.Now))) { Color = Color1 },
                new Entry(access.Select<Model.SubTaskModel>().Count(a => a.Completed && DateTimeManager.Compare(a.DateUpdate, DateTime.Now.AddDays(-1)))) { Color = Color2 },
                new Entry(access.Select<Model.SubTaskModel>().Count(a => a.Completed && DateTimeManager.Compare(a.DateUpdate, DateTime.Now.AddDays(-2)))) { Color = Color3  },
                new Entry(access.Select<Model.SubTaskModel>().Count(a => a.Completed && DateTimeManager.Compare(a.DateUpdate, DateTime.Now.AddDays(-3)))) { Color = Color4 }
            };
        }

        /// <summary>
        /// The four ranges use day offsets of -7 to 0, -15 to -8, -23 to -16 and -31 to -24. For
        /// example, when Now is the 31st, the second row runs from the 16th to the 23rd.
        /// DateTimeManager.Compare decides whether the ends of a range are included.
        /// </summary>
        public Entry[] LastFourWeeks()
        {
            Access access = new Access();

            entry1.Text = DateTimeManager.Week(DateTime.Now.AddDays(-7), DateTime.Now) + " (" + access.Select<Model.SubTaskModel>().Count(a => a.Completed && DateTimeManager.Compare(a.DateUpdate, DateTime.Now.AddDays(-7), DateTime.Now)).ToString() + ")";
            entry2.Text = DateTimeManager.Week(DateTime.Now.AddDays(-15), DateTime.Now.AddDays(-8)) + " (" + access.Select<Model.SubTaskModel>().Count(a => a.Completed && DateTimeManager.Compare(a.DateUpdate, DateTime.Now.AddDays(-15), DateTime.Now.AddDays(-8))).ToString() + ")";
            entry3.Text = DateTimeManager.Week(DateTime.Now.AddDays(-23), DateTime.Now.AddDays(-16)) + " (" + access.Select<Model.SubTaskModel>().Count(a => a.Completed && DateTimeManager.Compare(a.DateUpdate, DateTime.Now.AddDays(-23), DateTime.Now.AddDays(-16))).ToString() + ")";
            entry4.Text = DateTimeManager.Week(DateTime.Now.AddDays(-31), DateTime.Now.AddDays(-24)) + " (" + access.Select<Model.SubTaskModel>().Count(a => a.Completed && DateTimeManager.Compare(a.DateUpdate, DateTime.Now.AddDays(-31), DateTime.Now.AddDays(-24))).ToString() + ")";

            return new Entry[]
            {
                new Entry(access.Select<Model.SubTaskModel>().Count(a => a.Completed && DateTimeManager.Compare(a.DateUpdate, DateTime.Now.AddDays(-7), DateTime.Now))) { Color = Color1 },
                new Entry(access.Select<Model.SubTaskModel>().Count(a => a.Completed && DateTimeManager.Compare(a.DateUpdate, DateTime.Now.AddDays(-15), DateTime.Now.AddDays(-8)))) { Color = Color2 },
                new Entry(access.Select<Model.SubTaskModel>().Count(a => a.Completed && DateTimeManager.Compare(a.DateUpdate, DateTime.Now.AddDays(-23), DateTime.Now.AddDays(-16)))) { Color = Color3 },
                new Entry(access.Select<Model.SubTaskModel>().Count(a => a.Completed && DateTimeManager.Compare(a.DateUpdate, DateTime.Now.AddDays(-31), DateTime.Now.AddDays(-24)))) { Color = Color4 }
            };
        }

        /// <summary>
        /// The months are matched by Month and Year, so when Now is February the rows are Feb and Jan
        /// of this year and Dec and Nov of the one before.
        /// </summary>
        public Entry[] LastFourMonths()
        {
            Access access = new Access();

            // AddMonths clamps the day, so on 31 March AddMonths(-1) gives the last day of
            // February. Its Month and Year still name the right month, and no month is skipped.
            entry1.Text = DateTimeManager.Month(DateTime.Now.Month) + " (" + access.Select<Model.SubTaskModel>().Count(a => a.Completed && DateTimeManager.Compare(a.DateUpdate, DateTime.Now.Month, DateTime.Now.Year)).ToString() + ")";
            entry2.Text = DateTimeManager.Month(DateTime.Now.AddMonths(-1).Month) + " (" + access.Select<Model.SubTaskModel>().Count(a => a.Completed && DateTimeManager.Compare(a.DateUpdate, DateTime.Now.AddMonths(-1).Month, DateTime.Now.AddMonths(-1).Year)).ToString() + ")";
            entry3.Text = DateTimeManager.Month(DateTime.Now.AddMonths(-2).Month) + " (" + access.Select<Model.SubTaskModel>().Count(a => a.Completed && DateTimeManager.Compare(a.DateUpdate, DateTime.Now.AddMonths(-2).Month, DateTime.Now.AddMonths(-2).Year)).ToString() + ")";
            entry4.Text = DateTimeManager.Month(DateTime.Now.AddMonths(-3).Month) + " (" + access.Select<Model.SubTaskModel>().Count(a => a.Completed && DateTimeManager.Compare(a.DateUpdate, DateTime.Now.AddMonths(-3).Month, DateTime.Now.AddMonths(-3).Year)).ToString() + ")";

            // Entry values repeat the label counts above, in the same order and with the same
            // colours as the day and week charts.
            return new Entry[]
            {
                new Entry(access.Select<Model.SubTaskModel>().Count(a => a.Completed && DateTimeManager.Compare(a.DateUpdate, DateTime.Now.Month, DateTime.Now.Year))) { Color = Color1 },
                new Entry(access.Select<Model.SubTaskModel>().Count(a => a.Completed && DateTimeManager.Compare(a.DateUpdate, DateTime.Now.AddMonths(-1).Month, DateTime.Now.AddMonths(-1).Year))) { Color = Color2 },
                new Entry(access.Select<Model.SubTaskModel>().Count(a => a.Completed && DateTimeManager.Compare(a.DateUpdate, DateTime.Now.AddMonths(-2).Month, DateTime.Now.AddMonths(-2).Year))) { Color = Color3 },
                new Entry(access.Select<Model.SubTaskModel>().Count(a => a.Completed && DateTimeManager.Compare(a.DateUpdate, DateTime.Now.AddMonths(-3).Month, DateTime.Now.AddMonths(-3).Year))) { Color = Color4 }
            };
        }
    }
}
