/*
 * Drives the app in tests the way a user would, giving each session its own temporary data folder
 * through XDG_DATA_HOME. The constructor points that variable at the folder, hooks the alert
 * signal, then starts the app, while the helpers find named controls and raise their events
 * directly. Replies queued before an action answer the alerts it raises, in order. The variable
 * and the subscription are process-wide, so the assembly turns test parallelization off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MyProgress.DAL;
using MyProgress.Desktop;
using MyProgress.View;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MyProgress.Tests
{
    /// <summary>
    /// The app started as the program starts it, on a new database, with the user's hands: taps,
    /// typing and answers to alerts.
    /// </summary>
    public sealed class Session : IDisposable
    {
        /// <summary>
        /// Answers for upcoming alerts, used first in, first out; when none are left, an alert is
        /// recorded but not answered.
        /// </summary>
        readonly Queue<bool> _replies = new Queue<bool>();
        readonly string _folder = Path.Combine(Path.GetTempPath(), "myprogress-tests", Guid.NewGuid().ToString());

        public App App { get; private set; }
        public List<string> Alerts { get; } = new List<string>();
        /// <summary>
        /// Each read creates a new Access.
        /// </summary>
        public Access Db => new Access();

        public Session()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", _folder);
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, alert) =>
            {
                Alerts.Add(alert.Title);
                if (_replies.Count > 0)
                    alert.SetResult(_replies.Dequeue());
            });
            Restart();
        }

        /// <summary>
        /// The folder stays the same, so a restarted app sees data written before.
        /// </summary>
        public void Restart() => App = Program.Start();

        public MenuPage Menu => (MenuPage)App.MainPage;
        public NavigationPage Detail => (NavigationPage)Menu.Detail;
        public Page Shown => Detail.CurrentPage;
        public Page Popup => App.MainPage.Navigation.ModalStack.LastOrDefault();

        public string Text(Element root, string name) => root.FindByName<Label>(name).Text;

        public void Click(Element root, string name) => ((IButtonController)root.FindByName<Button>(name)).SendClicked();

        public void Type(Element root, string name, string text) => root.FindByName<InputView>(name).Text = text;

        public void Toolbar(int index = 0) => ((IMenuItemController)Detail.ToolbarItems[index]).Activate();

        public void Reply(params bool[] answers) => Array.ForEach(answers, _replies.Enqueue);

        public ListView List(Page page) => page.FindByName<ListView>("lvItems");

        /// <summary>
        /// Copies the items into a new list in the source's order.
        /// </summary>
        public List<T> Items<T>(Page page) => ((IEnumerable)List(page).ItemsSource).Cast<T>().ToList();

        /// <summary>
        /// ItemsSource must be an IList, since the row is chosen by index.
        /// </summary>
        public void Pick(Page page, int row) => List(page).SelectedItem = ((IList)List(page).ItemsSource)[row];

        /// <summary>
        /// Taps the icon of a row's card, on the cell that the list's template makes for it.
        /// </summary>
        public void Tap(Page page, int row, string icon)
        {
            // Expects a ViewCell whose named view has a tap recognizer first.
            var cell = (ViewCell)List(page).TemplatedItems[row];
            var image = cell.View.FindByName<Xamarin.Forms.View>(icon);
            ((TapGestureRecognizer)image.GestureRecognizers[0]).SendTapped(image);
        }

        public void Dispose()
        {
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            // Removes the folder with everything in it.
            Directory.Delete(_folder, true);
        }
    }
}
