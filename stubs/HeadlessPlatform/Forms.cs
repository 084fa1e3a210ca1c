// Stand-in for the phone platform (Xamarin.Forms' Android platform: its Forms.Init, renderers and
// the device), which does not run here. It does what Forms.Init and LoadApplication do for this
// app and no more: the platform services of a device with animations off, and the page lifecycle
// that the renderers drive. Nothing is drawn.
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace HeadlessPlatform
{
    public static class Forms
    {
        static Application _application;
        static readonly List<Page> _onScreen = new List<Page>();

        public static void Init()
        {
            Device.PlatformServices = new PlatformServices();
            Device.Info = new HeadlessDeviceInfo();
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
        }

        /// <summary>
        /// Shows the application's MainPage, taking the pages of the one loaded before off screen.
        /// </summary>
        public static void LoadApplication(Application application)
        {
            if (_application != null)
                _application.PropertyChanged -= OnPropertyChanged;
            _application = application;
            Application.Current = application;
            application.PropertyChanged += OnPropertyChanged;
            Refresh();
        }

        static void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Application.MainPage) || e.PropertyName == nameof(FlyoutPage.Detail)
                || e.PropertyName == nameof(NavigationPage.CurrentPage))
                Refresh();
        }

        static IEnumerable<Page> PagesOnScreen(Page page)
        {
            if (page == null)
                return Enumerable.Empty<Page>();
            if (page is FlyoutPage flyout)
                return new[] { page }.Concat(PagesOnScreen(flyout.Flyout)).Concat(PagesOnScreen(flyout.Detail));
            if (page is NavigationPage navigation)
                return new[] { page }.Concat(PagesOnScreen(navigation.CurrentPage));
            return new[] { page };
        }

        /// <summary>
        /// Sends SendDisappearing to the pages that left the screen and SendAppearing to those
        /// that came on it. A page's OnAppearing may change the screen again (the splash does), so
        /// each page is checked to be still on screen before it is sent.
        /// </summary>
        static void Refresh()
        {
            var now = PagesOnScreen(_application.MainPage).ToList();
            var left = _onScreen.Except(now).ToList();
            var came = now.Except(_onScreen).ToList();
            _onScreen.Clear();
            _onScreen.AddRange(now);

            foreach (var page in left)
            {
                page.PropertyChanged -= OnPropertyChanged;
                page.SendDisappearing();
            }
            foreach (var page in came)
            {
                page.PropertyChanged += OnPropertyChanged;
                page.IsPlatformEnabled = true;
            }
            foreach (var page in came.Where(p => _onScreen.Contains(p)))
                page.SendAppearing();
        }
    }
}
