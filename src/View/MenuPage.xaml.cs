/*
 * Shows a master-detail menu with completion counts for projects, tasks and subtasks, and menu
 * buttons that swap the Detail page. The constructor builds a projects page and an annotations
 * page, each with an "ADD" toolbar item. Those toolbar items branch on TypeItem and IdItem. The
 * MessagingCenter handlers registered in OnAppearing set these fields, and OnDisappearing removes
 * the handlers, so the toolbar acts on the last message received while the page was visible.
 */
using System;
using System.Linq;
using MyProgress.DAL;
using MyProgress.Model;
using MyProgress.Util.NavigationPagesMenu;
using MyProgress.View;
using MyProgress.View.AddItems;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MyProgress.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuPage : MasterDetailPage
    {
        /// <summary>
        /// Picks which popup or action the toolbar items trigger, and IdItem is passed to the task
        /// and subtask add views; the "TypeItem" and "AnnotationItem" handlers write both.
        /// </summary>
        public int TypeItem;
        public int IdItem;
        public Object Value;
        public ToolbarItem toolAnnotations;
        public Access access;
        public MenuPage()
        {
            InitializeComponent();
            access = new Access();

            // Each label shows finished over total: with 5 projects, 3 of them at PorcentValue 100
            // or more, it reads "Projetos: 3/5". Subtasks count by Completed instead of a
            // percentage.
            this.labelNumProjects.Text = "Projetos: " + ((access.Select<Project>().Where(a => a.PorcentValue >= 100)).Count() + "/" + access.Select<Project>().Count);
            this.labelNumTaskModel.Text = "Tarefas: " + ((access.Select<TaskModel>().Where(a => a.PorcentValue >= 100)).Count() + "/" + access.Select<TaskModel>().Count);
            this.labelNumSubTaskModel.Text = "Subtarefas: " + ((access.Select<SubTaskModel>().Where(a => a.Completed == true)).Count() + "/" + access.Select<SubTaskModel>().Count);
            // navProjects is captured by the btnMyProjects handler, so returning to it reuses this
            // same instance and its navigation stack. The current subtasks and statistics pages
            // are instead rebuilt on every click.
            NavigationPage navProjects = new NavigationPage(new ProjectsPage());
            ToolbarItem toolProjects = new ToolbarItem();
            navProjects.ToolbarItems.Add(toolProjects);

            this.Detail = navProjects;

            toolProjects.Text = "ADD";
            toolProjects.Clicked += (object a, EventArgs b) =>
            {
                // Only the project branch ignores IdItem. The task and subtask views receive
                // IdItem from the last message.
                if (TypeItem == EItemType.Project)
                    PopupNavigation.Instance.PushAsync(new AddProjectView(), true);
                else if (TypeItem == 2)
                    PopupNavigation.Instance.PushAsync(new AddTaskModelView(IdItem), true);
                else if (TypeItem == EItemType.SubTask)
                    PopupNavigation.Instance.PushAsync(new AddSubTaskModelView(IdItem), true);
            };


            this.btnMyProjects.Clicked += (object a, EventArgs b) =>
            {
                this.Detail = navProjects;
                // Closing the master pane after switching returns the user straight to the new
                // detail page.
                this.IsPresented = false;
            };

            NavigationPage navAnnotations = new NavigationPage(new AnnotationsPage() { Title = "Minha anotações" });
            toolAnnotations = new ToolbarItem();
            navAnnotations.ToolbarItems.Add(toolAnnotations);
            toolAnnotations.Text = "ADD";
            toolAnnotations.Clicked += (object a, EventArgs b) =>
            {
                // In the annotation-not-saved state it opens no popup and instead broadcasts
                // "SaveAnnotation" with an empty string sender.
                if (TypeItem == 1)
                    PopupNavigation.Instance.PushAsync(new AddAnnotationView(), true);
                else if (TypeItem == (int)MessageType.AnnotationNotSave)
                {
                    MessagingCenter.Send("", "SaveAnnotation");
                }
            };
            this.btnMyAnnotations.Clicked += (object a, EventArgs b) =>
            {
                this.Detail = navAnnotations;
                this.IsPresented = false;
            };
            this.btnMyCurrentsSubTasks.Clicked += (object a, EventArgs b) =>
            {
                this.Detail = new NavigationPage(new CurrentSubTasksPage() { Title = "Subtarefas Atuais" });
                this.IsPresented = false;
            };
            this.btnMyStatistics.Clicked += (object a, EventArgs b) =>
            {
                this.Detail = new NP_MyStatistics().GetPage();
                this.IsPresented = false;
            };
        }

        protected override void OnAppearing()
        {
            // Subscribing here and unsubscribing in OnDisappearing keeps one handler per message
            // while visible, and avoids stacking duplicates across repeated appearances.
            MessagingCenter.Subscribe<string>(this, "LoadingMenu", (sender) =>
            {

                // Unlike the constructor, the refresh uses Calculate() rather than the stored
                // PorcentValue to decide completion.
                this.labelNumProjects.Text = "Projetos: " + ((access.Select<Project>().Where(a => a.Calculate() >= 100)).Count() + "/" + access.Select<Project>().Count);
                this.labelNumTaskModel.Text = "Tarefas: " + ((access.Select<TaskModel>().Where(a => a.Calculate() >= 100)).Count() + "/" + access.Select<TaskModel>().Count);
                this.labelNumSubTaskModel.Text = "Subtarefas: " + ((access.Select<SubTaskModel>().Where(a => a.Completed == true)).Count() + "/" + access.Select<SubTaskModel>().Count);
            });

            MessagingCenter.Subscribe<Message>(this, "TypeItem", (sender) =>
            {
                this.TypeItem = sender.TypeItem;
                this.IdItem = sender.IdItem;
            });

            MessagingCenter.Subscribe<Message>(this, "AnnotationItem", (sender) =>
            {
                if (sender.TypeItem == 1) toolAnnotations.Text = "ADD";
                else toolAnnotations.Text = "SALVAR";

                this.TypeItem = sender.TypeItem;
                this.IdItem = sender.IdItem;
                this.Value = sender.Value;
            });
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            // The unsubscribe types and message names must match the Subscribe calls, or the
            // handlers stay registered.
            MessagingCenter.Unsubscribe<String>(this, "LoadingMenu");
            MessagingCenter.Unsubscribe<Message>(this, "TypeItem");
            MessagingCenter.Unsubscribe<Message>(this, "AnnotationItem");
            base.OnDisappearing();
        }

    }
}
