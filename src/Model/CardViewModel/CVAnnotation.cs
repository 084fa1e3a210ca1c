/*
 * Card item for one annotation that copies its title for display and offers edit and delete
 * commands. Edit opens a popup editor on the same Annotation object. Delete asks for confirmation,
 * then removes the row through a fresh Access and sends a "Loading" message.
 */
using MyProgress.DAL;
using MyProgress.View.AddItems;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace MyProgress.Model.CardViewModel
{
    public class CVAnnotation
    {
        public string Title { get; set; }

        public Annotation Annotation { get; set; }

        public Command CommandEdit { get; set; }

        public Command CommandDelete { get; set; }

        public CVAnnotation(Annotation annotation)
        {
            Title           = annotation.Title;
            this.Annotation = annotation;

            CommandEdit     = new Command(Edit);
            CommandDelete   = new Command(Delete);
        }

        private async void Edit()
        {
            await PopupNavigation.Instance.PushAsync(
               new AddAnnotationView(this.Annotation));
        }

        private async void Delete()
        {
            var answer =
                await Application.Current.MainPage.DisplayAlert(
                    "Excluir",
                    "Deseja mesmo excluir a anotação ?",
                    "Sim",
                    "Não");

            // If the user declines the alert, the database is left as it is and no message is
            // sent.
            if (answer)
            {
                DAL.Access dal = new Access();
                dal.Delete(this.Annotation);
                MessagingCenter.Send("", "Loading");
            }
        }
    }
}
