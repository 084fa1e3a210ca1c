using System;
using MyProgress.DAL;
using MyProgress.View;
using Xamarin.Forms;

namespace MyProgress.Desktop
{
    public static class Program
    {
        /// <summary>
        /// Starts the app as the phone's platform project would: the platform first, then Way,
        /// then the application itself.
        /// </summary>
        public static App Start()
        {
            HeadlessPlatform.Forms.Init();
            DependencyService.Register<IWay, Way>();
            var app = new App();
            HeadlessPlatform.Forms.LoadApplication(app);
            return app;
        }

        /// <summary>
        /// The splash hands over to MenuPage at once here, as animations are off; prints the menu's
        /// counters and the title of the page in the detail area.
        /// </summary>
        static void Main()
        {
            var menu = (MenuPage)Start().MainPage;
            Console.WriteLine(menu.FindByName<Label>("labelNumProjects").Text);
            Console.WriteLine(menu.FindByName<Label>("labelNumTaskModel").Text);
            Console.WriteLine(menu.FindByName<Label>("labelNumSubTaskModel").Text);
            Console.WriteLine(((NavigationPage)menu.Detail).CurrentPage.Title);
        }
    }
}
