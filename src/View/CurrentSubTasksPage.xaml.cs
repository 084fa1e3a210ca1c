/*
 * Lists the subtasks that are marked current and not completed, or shows a placeholder label when
 * there are none. UpdateComponents picks which of the two views is shown and calls Load, which
 * builds one card per subtask, labelled with the name of the project reached through the subtask's
 * task. Selecting a card asks whether the subtask is done. On yes, it saves the subtask as
 * completed, recomputes and saves the task and project percentages, sends "LoadingMenu", and then
 * rebuilds the page. Pull-to-refresh only reloads the list.
 */
using MyProgress.DAL;
using MyProgress.Model;
using MyProgress.Model.CardViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MyProgress.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CurrentSubTasksPage : ContentPage
    {
        /// <summary>
        /// True when no current, uncompleted subtask exists; it drives which of labelIsZero and
        /// lvItems is enabled and visible.
        /// </summary>
        public bool IsZero { get; set; }
        public CurrentSubTasksPage()
        {
            InitializeComponent();
            // Fills the list before the handlers below are attached.
            UpdateComponents();
            lvItems.ItemSelected += LvItems_ItemSelected;
            lvItems.Refreshing += LvItems_Refreshing;            
        }

        private void UpdateComponents()
        {
            // Uses the same filter as Load, so the placeholder only appears when Load would
            // produce an empty list.
            if(new Access().Select<SubTaskModel>().Where(a=>a.IsCurrent && !a.Completed).Count() > 0)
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

        private void LvItems_Refreshing(object sender, EventArgs e)
        {
            // Load runs synchronously, so the list is already rebuilt when the refresh indicator
            // is turned off below.
            Load();
            ((ListView)sender).IsRefreshing = false;
        }

        /// <summary>
        /// Runs on every selection change, including the one caused when UpdateComponents reloads
        /// the list, which leaves no selected card to handle.
        /// </summary>
        private async void LvItems_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (!(lvItems.SelectedItem is CVCurrentSubTask))
                return;

            var subtask = ((CVCurrentSubTask)lvItems.SelectedItem).SubTaskModel;
            bool answer = await DisplayAlert("Status", "Subtarefa concluída ?", "Sim", "Não");
            if (answer)
            {

                // An already completed subtask is left unchanged, so it is not saved or
                // recalculated again.
                if (!subtask.Completed)
                {
                    subtask.Completed = true;
                    subtask.DateUpdate = DateTime.Now;
                    // Clearing IsCurrent as well as setting Completed drops the subtask from this
                    // page's filter.
                    subtask.IsCurrent = false;
                    Access access = new Access();
                    access.Update(subtask);

                    // First throws if the parent task or project is missing. The percentages are
                    // recomputed in order from subtask to task to project.
                    var task = access.Select<TaskModel>().First(a => a.ID == subtask.TaskModelID);
                    task.PorcentValue = task.Calculate();
                    access.Update(task);
                    var project = access.Select<Project>().First(a => a.ID == task.ProjectID);
                    project.PorcentValue = project.Calculate();
                    access.Update(project);
                    MessagingCenter.Send("", "LoadingMenu");                    

                }

            }
            // Runs whatever the answer, so the page is rebuilt even when the user picks "Não".
            UpdateComponents();
        }
        public void Load()
        {
            Access access = new Access();
            List<CVCurrentSubTask> source = new List<CVCurrentSubTask>();

            var list = access.Select<SubTaskModel>().Where(a => !a.Completed && a.IsCurrent).ToList();

            foreach (var item in list)
            {
                var task = access.Select<TaskModel>().First(a => a.ID == item.TaskModelID);
                var project = access.Select<Project>().First(a => a.ID == task.ProjectID);
                source.Add(new CVCurrentSubTask(item, project.Name));
            }

            // Setting the source to null before assigning the new list makes the ListView bind the
            // new list from scratch.
            lvItems.ItemsSource = null;
            lvItems.ItemsSource = source;

        }
    }
}
