using Rg.Plugins.Popup.Pages;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MyProgress.Model;
using MyProgress.DAL;

namespace MyProgress.View.AddItems
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddTaskModelView : PopupPage
    {
        public int IdProject;

        //Constructor with parameter int for Add a Task relationed with parameter
        // id is a ID value for identify a Project
        public AddTaskModelView(int idProject)
        {
            InitializeComponent();

            IdProject = idProject;

            // Saving does not close the popup; only the close button pops it, so several tasks can
            // be added in one visit.
            btnOK.Clicked += (a, b) =>
            {
                // Blank or whitespace-only names are ignored silently and nothing is stored.
                if (!string.IsNullOrWhiteSpace(entryName.Text))
                {
                    TaskModel item = new TaskModel();
                    item.Name = entryName.Text;
                    item.ProjectID = IdProject;
                    Access access = new Access();
                    access.Add(item);
                }
            };

            btnClose.Clicked += BtnClose_Clicked;
        }

        //Constructor with parameter TaskModel for Edit a type Task
        public AddTaskModelView(TaskModel task)
        {
            // Initialization of components
            InitializeComponent();

            //Get the name of Task
            entryName.Text = task.Name;

            //Link that process to button with event
            btnOK.Clicked += (a, b) =>
            {
                if (!string.IsNullOrWhiteSpace(entryName.Text))
                {
                    // The passed task is changed in place, so the caller's object shows the new
                    // name even before any reload.
                    task.Name = entryName.Text;
                    Access access = new Access();
                    access.Update(task);
                }
            };

            //Link that process to button with event
            btnClose.Clicked += BtnClose_Clicked;

        }

        //Event for close this view
        private void BtnClose_Clicked(object sender, EventArgs e)
        {
            // Sends "Loading" with an empty sender before popping so whatever subscribes can
            // reload after adds or edits.
            MessagingCenter.Send<string>("", "Loading");
            Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
        }
    }
}
