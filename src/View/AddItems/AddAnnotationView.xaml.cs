/*
 * Popup that creates an annotation or renames an existing one from a single text entry. Each
 * constructor wires the OK button to check the text, save it through Access, send a "Loading"
 * message so listening screens refresh, and close the popup.
 */
using MyProgress.DAL;
using MyProgress.Model;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MyProgress.View.AddItems
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddAnnotationView : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Create mode: the entry starts empty.
        /// </summary>
        public AddAnnotationView()
        {
            InitializeComponent();

            //Eventos de Clique
            btnOK.Clicked += (sender, args) =>
             {
                 // Blank or whitespace-only text saves nothing and keeps the popup open.
                 if (!string.IsNullOrWhiteSpace(entryName.Text))
                 {
                     //Add Anotacao
                     Annotation newAnnotation = new Annotation();
                     newAnnotation.Title = entryName.Text;
                     // The save finishes before "Loading" is sent, so a refreshing screen already
                     // sees the new annotation.
                     new Access().Add(newAnnotation);

                     //Atualizando Tela
                     MessagingCenter.Send<string>("", "Loading");

                     //Fechando
                     PopupNavigation.Instance.PopAsync(true);
                 }
             };
        }

        //Constructor for update
        public AddAnnotationView(Annotation annotation)
        {
            // Edit mode: the entry is prefilled with the current title.
            InitializeComponent();

            //Fill Entry
            entryName.Text = annotation.Title;

            //Eventos de Clique
            btnOK.Clicked += (sender, args) =>
            {
                if (!string.IsNullOrWhiteSpace(entryName.Text))
                {
                    //Update Anotacao
                    annotation.Title = entryName.Text;
                    // The caller's annotation instance is changed in place before it is saved.
                    new Access().Update(annotation);

                    //Atualizando Tela
                    MessagingCenter.Send<string>("", "Loading");

                    //Fechando
                    PopupNavigation.Instance.PopAsync(true);
                }
            };
        }
    }
}
