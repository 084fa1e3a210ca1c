/*
 * Lists the SubTaskModel rows whose TaskModelID matches one TaskModel, with the same empty-state
 * toggle and "Loading" subscription used for projects. Selecting a subtask asks whether to mark it
 * as current or to change its completion status. A completion change saves the subtask and then
 * recomputes and saves the PorcentValue of its parent task, then of that task's project. The list
 * reloads after every selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MyProgress.DAL;
using MyProgress.Model;
using MyProgress.Model.CardViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MyProgress.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SubTaskModelsPage : ContentPage
    {
        /// <summary>
        /// Parent task whose subtasks are listed; its ID filters Load and is sent in the "TypeItem"
        /// message.
        /// </summary>
        public TaskModel TaskModel;
        public Access access;
        public bool IsZero { get; set; }

        public SubTaskModelsPage(TaskModel task)
        {
            InitializeComponent();

            Title = task.Name;
            TaskModel = task;

            access = new Access();

            UpdateComponents();
            lvItems.ItemSelected += LvItems_ItemSelected;
            lvItems.Refreshing += LvItems_Refreshing;
        }

        private void UpdateComponents()
        {
            // The empty-state check uses TaskModel.GetSubTaskModels, while Load filters
            // access.Select by TaskModelID.
            if (TaskModel.GetSubTaskModels().Count > 0)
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
            // Sends EItemType.SubTask together with this task's ID in the "TypeItem" message.
            MessagingCenter.Send<Message>(new Message(EItemType.SubTask, TaskModel.ID), "TypeItem");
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
            Load();
            ((ListView)sender).IsRefreshing = false;
        }

        /// <summary>
        /// Declared async void because it awaits dialogs inside an event handler.
        /// </summary>
        async void LvItems_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (!(lvItems.SelectedItem is CVSubTaskModel))
                return;

            var subtask = ((CVSubTaskModel)lvItems.SelectedItem).SubTaskModel;

            // DisplayAlert returns true for the first button, which marks the subtask as current,
            // and false for "Alterar Status".
            var answer1 = await DisplayAlert("Status", "Deseja adicionar as subtarefas atuais ou alterar o status ?", "Adicionar a Subtarefas Atuais", "Alterar Status");

            if (answer1)
            {
                // Only a subtask that is neither completed nor already current is flagged and
                // written; otherwise nothing is saved.
                if (!subtask.Completed && !subtask.IsCurrent)
                {
                    subtask.IsCurrent = true;
                    var access = new Access();
                    access.Update(subtask);
                }
            }

            else if (!answer1)
            {
                // True means "Concluída" (mark complete); false means "Em andamento" (mark in
                // progress).
                var answer2 = await DisplayAlert("Status", "Qual o status desse subtarefa ?", "Concluída", "Em andamento");

                if (answer2)
                {
                    // An already completed subtask is left as it is; otherwise it is completed,
                    // timestamped and saved.
                    if (!subtask.Completed)
                    {
                        subtask.Completed = true;
                        subtask.DateUpdate = DateTime.Now;
                        var access = new Access();
                        access.Update(subtask);

                        // Recalculation goes upward: the saved subtask's task is updated, then
                        // that task's project. First throws if no matching row exists.
                        var task = access.Select<TaskModel>().First(a => a.ID == subtask.TaskModelID);
                        task.PorcentValue = task.Calculate();
                        access.Update(task);

                        var project = access.Select<Project>().First(a => a.ID == task.ProjectID);
                        project.PorcentValue = project.Calculate();

                        access.Update(project);
                    }
                }
                else if (!answer2)
                {
                    // Only a completed subtask is reverted; DateUpdate is not changed on this
                    // path, and the same upward recalculation follows.
                    if (subtask.Completed)
                    {
                        subtask.Completed = false;
                        var access = new Access();
                        access.Update(subtask);

                        var task = access.Select<TaskModel>().First(a => a.ID == subtask.TaskModelID);
                        task.PorcentValue = task.Calculate();
                        access.Update(task);

                        var project = access.Select<Project>().First(a => a.ID == task.ProjectID);
                        project.PorcentValue = project.Calculate();

                        access.Update(project);
                    }
                }
            }

            // Reloads whatever branch ran, so the cards show the updated flags.
            Load();
        }

        public void Load()
        {
            List<CVSubTaskModel> Items = new List<CVSubTaskModel>();
            // Reads every SubTaskModel row, then keeps only those belonging to this task in
            // memory.
            access.Select<SubTaskModel>().Where(a => a.TaskModelID == TaskModel.ID).ToList().ForEach(a => Items.Add(new CVSubTaskModel(a)));
            lvItems.ItemsSource = null;
            lvItems.ItemsSource = Items;
        }

    }
}
