/*
 * Edits the text of one annotation. Each time the page appears, it sends the annotation on
 * "AnnotationItem" with the AnnotationNotSave type. It also listens for "SaveAnnotation", which
 * copies the editor text into the annotation, saves it through Access and confirms with an alert.
 */
using MyProgress.Model;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MyProgress.View
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditorAnnotationPage : ContentPage
    {
        private Annotation Annotation;

        public EditorAnnotationPage(Annotation annotation)
        {
            InitializeComponent();
            Annotation = annotation;
            Text.Text = annotation.Text;
        }

        protected override void OnAppearing()
        {
            MessagingCenter.Send(new Message((int)MessageType.AnnotationNotSave, Annotation), "AnnotationItem");
            // The subscription is removed in OnDisappearing, so handlers do not pile up over
            // repeated appearances and saves only happen while the page is shown.
            MessagingCenter.Subscribe<string>(this, "SaveAnnotation", (sender) =>
             {
                 DAL.Access access = new DAL.Access();
                 Annotation.Text = Text.Text;
                 access.Update(Annotation);
                 DisplayAlert("Salvo", "Anotação salva com sucesso", "OK");

             });
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            MessagingCenter.Unsubscribe<string>(this, "SaveAnnotation");
            base.OnDisappearing();
        }

    }
}
