using MyProgress.View;
using Xamarin.Forms;

namespace MyProgress
{
    /// <summary>
    /// Starts on the splash screen, which hands over to MenuPage itself.
    /// </summary>
    public class App : Application
    {
        public App()
        {
            MainPage = new NavigationPage(new SplashScreenPage());
        }
    }
}
