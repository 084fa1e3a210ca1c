/*
 * Card item for one subtask that takes its name, status text and colour from the subtask and
 * offers edit and delete commands. Edit opens a popup editor on the same SubTaskModel. Delete asks
 * for confirmation, removes only that row and sends a "Loading" message.
 */
using MyProgress.DAL;
using MyProgress.View.AddItems;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace MyProgress.Model.CardViewModel
{
    public class CVSubTaskModel
    {
        public string Name { get; set; }

        public string Status { get; set; }

        public Color Color { get; set; }

        public SubTaskModel SubTaskModel { get; set; }

        public Command CommandEdit { get; set; }

        public Command CommandDelete { get; set; }

        public CVSubTaskModel(SubTaskModel subtask)
        {
            this.SubTaskModel = subtask;

            Name    = subtask.Name;
            // Status and colour are both chosen by Completed: a completed subtask is light green,
            // and any other is orange-red.
            Status  = subtask.Completed ? "Concluída" : "Em andamento";
            Color   = subtask.Completed ? Color.LightGreen : Color.OrangeRed;

            CommandEdit     = new Command(Edit);
            CommandDelete   = new Command(Delete);
        }

        private async void Edit()
        {
            await PopupNavigation.Instance.PushAsync(
               new AddSubTaskModelView(this.SubTaskModel));
        }

        private async void Delete()
        {
            var answer =
                await Application.Current.MainPage.DisplayAlert(
                    "Excluir",
                    "Deseja mesmo excluir a subtarefa ?",
                    "Sim",
                    "Não");

            // Only a confirmed alert deletes anything, and a subtask has no child rows to remove
            // first.
            if (answer)
            {
                var dal = new Access();
                dal.Delete(this.SubTaskModel);
                MessagingCenter.Send("", "Loading");
            }
        }
    }
}
