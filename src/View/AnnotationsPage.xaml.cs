/*
 * Shows the stored Annotation records as a list, or a label instead when none exist. Each
 * appearance subscribes to the "Loading" message so another sender can trigger a recount, sends an
 * "AnnotationItem" Message and reloads the list, and disappearing unsubscribes again. Selecting a
 * row opens the editor for that annotation.
 */
using MyProgress.DAL;
using MyProgress.Model;
using MyProgress.Model.CardViewModel;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MyProgress.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AnnotationsPage : ContentPage
    {
        public bool IsZero { get; set; }

        public AnnotationsPage()
        {
            InitializeComponent();
            UpdateComponents();

            lvItems.ItemSelected += LvItems_ItemSelected;
            lvItems.Refreshing += LvItems_Refreshing;
        }

        private void UpdateComponents()
        {
            // Queries every annotation only to count them, and Load then queries again.
            if (new Access().Select<Annotation>().Count > 0)
            {
                IsZero = false;
                Load();
            }
            else
            {
                IsZero = true;
            }

            // The label and the list always take opposite states, so exactly one of them shows.
            labelIsZero.IsEnabled = IsZero;
            labelIsZero.IsVisible = IsZero;

            lvItems.IsEnabled = !IsZero;
            lvItems.IsVisible = !IsZero;
        }

        protected override void OnAppearing()
        {
            // The subscription lasts only while the page is visible, since OnDisappearing removes
            // it.
            MessagingCenter.Subscribe<string>(this, "Loading", sender => UpdateComponents());
            MessagingCenter.Send<Message>(new Message(1, 0), "AnnotationItem");
            Load();
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            MessagingCenter.Unsubscribe<String>(this, "Loading");
            base.OnDisappearing();
        }

        private void LvItems_Refreshing(object sender, EventArgs e)
        {
            // Load runs synchronously, so the refresh spinner can be stopped right after it.
            Load();
            (sender as ListView).IsRefreshing = false;
        }

        private void LvItems_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (!(lvItems.SelectedItem is CVAnnotation))
                return;

            Navigation.PushAsync(new EditorAnnotationPage((lvItems.SelectedItem as CVAnnotation).Annotation));
        }

        public void Load()
        {
            // Each call wraps every Annotation from a fresh query in a new CVAnnotation.
            List<CVAnnotation> Items = new List<CVAnnotation>();
            new Access().Select<Annotation>().ForEach(a => Items.Add(new CVAnnotation(a)));

            lvItems.ItemsSource = null;
            lvItems.ItemsSource = Items;
        }
    }
}
