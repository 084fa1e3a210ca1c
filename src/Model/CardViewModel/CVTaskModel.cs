/*
 * Card item for a task that shows its name, a progress label built from its stored PorcentValue
 * and live subtask counts, and a 0–1 progress value, plus edit and delete commands. Delete asks
 * for confirmation, removes the task's subtasks and then the task, and sends a "Loading" message.
 */
using MyProgress.DAL;
using MyProgress.View.AddItems;
using Rg.Plugins.Popup.Services;
using System.Linq;
using Xamarin.Forms;

namespace MyProgress.Model.CardViewModel
{
    public class CVTaskModel
    {
        public string Name { get; set; }

        public string Porcent { get; set; }

        public double PorcentValue { get; set; }

        public TaskModel TaskModel { get; set; }

        public Command CommandEdit { get; set; }
        public Command CommandDelete { get; set; }

        public CVTaskModel(TaskModel task)
        {
            this.TaskModel = task;

            var subtasks    = task.GetSubTaskModels();


            Name            = task.Name;
            // For example, PorcentValue 66.7 with 2 of 3 subtasks completed gives " 66.7%/100%
            // (2/3)". The " 00.0" format pads to two integer digits, so 5 shows as " 05.0".
            Porcent         = $"{string.Format("{0: 00.0}", task.PorcentValue)}%/100% ({subtasks.Count(a => a.Completed)}/{subtasks.Count})";
            PorcentValue    = task.PorcentValue / 100.0;

            CommandEdit     = new Command(Edit);
            CommandDelete   = new Command(Delete);
        }

        private async void Edit()
        {
            await PopupNavigation.Instance.PushAsync(
                new AddTaskModelView(this.TaskModel));
        }

        private async void Delete()
        {
            var answer =
                await Application.Current.MainPage.DisplayAlert(
                    "Excluir",
                    "Deseja mesmo excluir a tarefa ?",
                    "Sim",
                    "Não");

            if (answer)
            {
                var dal = new Access();
                // Reads every subtask row and filters them in memory by TaskModelID to find this
                // task's children.
                var subtasks = dal.Select<SubTaskModel>().Where(a => a.TaskModelID == TaskModel.ID).ToList();

                foreach (var subtask in subtasks)
                    dal.Delete(subtask);

                dal.Delete(this.TaskModel);
                MessagingCenter.Send("", "Loading");
            }
        }
    }
}
