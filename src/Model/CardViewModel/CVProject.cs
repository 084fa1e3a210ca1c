/*
 * Card item for a project that shows its name, a progress label and a fractional progress value,
 * with commands to edit it in a popup or delete it. Delete removes the project's tasks and their
 * subtasks one by one, then removes the project and sends a "Loading" message.
 */
using MyProgress.DAL;
using MyProgress.View.AddItems;
using Rg.Plugins.Popup.Services;
using System.Linq;
using Xamarin.Forms;

namespace MyProgress.Model.CardViewModel
{
    public class CVProject
    {
        public string Name { get; set; }

        public string Porcent { get; set; }

        public double PorcentValue { get; set; }

        public Project Project { get; set; }

        public Command CommandEdit { get; set; }
        public Command CommandDelete { get; set; }

        public CVProject(Project project)
        {
            this.Project = project;

            var tasks       = project.GetTaskModels();

            Name            = project.Name;
            // The percent comes from the stored PorcentValue, but the count is live: tasks whose
            // Calculate() reaches 100, over all tasks. For example, 50 with 2 of 4 tasks done
            // gives " 50.0%/100% (2/4)".
            Porcent         = $"{string.Format("{0: 00.0}", project.PorcentValue)}%/100% ({tasks.Count(a => a.Calculate() >= 100.0)}/{tasks.Count})";
            // Scales a 0–100 value to a fraction, so 50 becomes 0.5.
            PorcentValue    = project.PorcentValue / 100.0;

            CommandEdit     = new Command(Edit);
            CommandDelete   = new Command(Delete);
        }

        private async void Edit()
        {
            await PopupNavigation.Instance.PushAsync(
                new AddProjectView(this.Project));
        }

        private async void Delete()
        {
            var answer =
                await Application.Current.MainPage.DisplayAlert(
                    "Excluir",
                    "Deseja mesmo excluir o projeto ?",
                    "Sim",
                    "Não");

            if (answer)
            {
                var dal = new Access();

                var tasks =
                    dal.Select<TaskModel>()
                    .Where(a => a.ProjectID == this.Project.ID)
                    .ToList();

                // Subtasks go before their task, and every task before the project, so no child
                // row is left pointing at a deleted parent.
                foreach (var task in tasks)
                {
                    var subtasks =
                        dal.Select<SubTaskModel>()
                        .Where(a => a.TaskModelID == task.ID)
                        .ToList();

                    foreach (var subtask in subtasks)
                    {
                        dal.Delete(subtask);
                    }

                    dal.Delete(task);
                }

                dal.Delete(this.Project);
                MessagingCenter.Send("", "Loading");
            }
        }
    }
}
