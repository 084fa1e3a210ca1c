// Stand-in for Rg.Plugins.Popup's PopupPage (no registry here serves that library): a ContentPage
// that PopupNavigation shows over the current page.
using Rg.Plugins.Popup.Animations;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        public ScaleAnimation Animation { get; set; }
    }
}
