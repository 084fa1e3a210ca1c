/*
 * Lists every stored Project as a CVProject card, or shows an empty-state label instead when there
 * are none. On appearing, the page subscribes to "Loading" messages so it can re-check that state.
 * It also sends a "TypeItem" message with EItemType.Project and ID 0, sends "LoadingMenu", and
 * reloads the list. The subscription is removed on disappearing. Selecting a card opens
 * TaskModelsPage for that project, and pulling to refresh reloads the cards.
 */
using System;
using System.Collections.Generic;
using MyProgress.DAL;
using MyProgress.Model;
using MyProgress.Model.CardViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MyProgress.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProjectsPage : ContentPage
    {
        /// <summary>
        /// True when no Project rows exist; it decides whether labelIsZero or lvItems is shown and
        /// enabled.
        /// </summary>
        public bool IsZero { get; set; }

        Access access;

        public ProjectsPage()
        {
            InitializeComponent();
            access = new Access();
            // Runs before the selection and refresh handlers are attached, so the first load
            // raises neither.
            UpdateComponents();
            lvItems.ItemSelected += LvItems_ItemSelected;
            lvItems.Refreshing += LvItems_Refreshing;

        }

        private void UpdateComponents()
        {
            // A count of zero skips Load and leaves the list hidden; any count above zero loads
            // cards and hides the label.
            if (new Access().Select<Project>().Count > 0)
            {
                IsZero = false;
                Load();
            }
            else
            {
                IsZero = true;
            }

            labelIsZero.IsEnabled = IsZero;
            labelIsZero.IsVisible = IsZero;
            lvItems.IsEnabled = !IsZero;
            lvItems.IsVisible = !IsZero;
        }

        protected override void OnAppearing()
        {
            MessagingCenter.Subscribe<string>(this, "Loading", sender =>
            {
               UpdateComponents();
            });
            // ID 0 goes with the Project type, since projects are listed here without a parent
            // item.
            MessagingCenter.Send<Message>(new Message(EItemType.Project, 0), "TypeItem");
            MessagingCenter.Send<string>("", "LoadingMenu");
            Load();
            base.OnAppearing();
        }
        protected override void OnDisappearing()
        {
            MessagingCenter.Unsubscribe<string>(this, "Loading");
            base.OnDisappearing();
        }

        void LvItems_Refreshing(object sender, EventArgs e)
        {
            // Reloads first, then clears the ListView's refresh spinner.
            Load();
            ((ListView)sender).IsRefreshing = false;
        }

        void LvItems_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Ignores selections that are not project cards, including a null selection.
            if (!(lvItems.SelectedItem is CVProject))
                return;

            Navigation.PushAsync(new TaskModelsPage(((CVProject)lvItems.SelectedItem).Project));
        }

        public void Load()
        {
            List<CVProject> Items = new List<CVProject>();
            access.Select<Project>().ForEach(a => Items.Add(new CVProject(a)));
            // Clearing ItemsSource before assigning the new list makes the ListView drop its old
            // items and bind to the fresh list.
            lvItems.ItemsSource = null;
            lvItems.ItemsSource = Items;
        }
    }
}
