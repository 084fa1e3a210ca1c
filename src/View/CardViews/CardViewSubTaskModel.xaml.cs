/*
 * Code-behind for a XAML card view whose constructor only builds the view from its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MyProgress.View.CardViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CardViewSubTaskModel : ContentView
    {
        public CardViewSubTaskModel()
        {
            // Builds the child elements declared in the paired XAML; without this call the view
            // stays empty.
            InitializeComponent();
        }
    }
}
