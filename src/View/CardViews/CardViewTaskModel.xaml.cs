/*
 * Code-behind for a reusable card view whose layout is defined in XAML compiled at build time.
 */
using Microcharts;
using SkiaSharp;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ImageCircle.Forms.Plugin.Abstractions;



namespace MyProgress.View.CardViews
{
    [XamlCompilationAttribute(XamlCompilationOptions.Compile)]
    public partial class CardViewTaskModel : ContentView
    {
        public CardViewTaskModel()
        {
            // Builds the children declared in the XAML; without this call the view stays empty.
            InitializeComponent();
        }
    }
}
