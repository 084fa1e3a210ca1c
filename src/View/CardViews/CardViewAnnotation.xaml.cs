/*
 * Code-behind for a Xamarin.Forms content view whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MyProgress.View.CardViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CardViewAnnotation : ContentView
    {
        public CardViewAnnotation()
        {
            // Loads the controls declared in the paired XAML; without this call the view stays
            // empty.
            InitializeComponent();
        }
    }
}
