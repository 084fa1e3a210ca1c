/*
 * Card view that loads its compiled XAML layout when constructed, then attaches tap recognizers to
 * its edit and delete images.
 */
using ImageCircle.Forms.Plugin.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MyProgress.View.CardViews
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CardViewProject : ContentView
	{
		public CardViewProject ()
		{
			// Has to run before the gesture setup below, because it assigns imgEdit and imgDelete
			// from the XAML.
			InitializeComponent ();

            // Ações de click nas imagens - Editar e Deletar
            imgEdit.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command((o) => { }) });
            imgDelete.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command((o) => { }) });
        }
	}
}
