/*
 * Shows a centred image on a blue background, plays a scale-and-fade animation, and then replaces
 * the application's main page with MenuPage.
 */
using System;
using Xamarin.Forms;

namespace MyProgress.View
{
    public class SplashScreenPage : ContentPage
    {
        Image SplashImage;
        public SplashScreenPage()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            AbsoluteLayout abs = new AbsoluteLayout();
            SplashImage = new Image
            {
                Source = "img_splashscreen.png",
                WidthRequest = 100,
                HeightRequest = 100
            };
            AbsoluteLayout.SetLayoutFlags(SplashImage, AbsoluteLayoutFlags.PositionProportional);
            // Proportional position (0.5, 0.5) centres the image in both directions, with its size
            // left automatic.
            AbsoluteLayout.SetLayoutBounds(SplashImage, new Rectangle(0.5, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            abs.Children.Add(SplashImage);
            BackgroundColor = Color.FromHex("#448aff");
            Content = abs;
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();

            // The awaited animations run one after another: grow to 1.2 over 2000 ms, shrink to
            // 0.8 over 1500 ms, then fade out over 500 ms, about 4 s in all.
            await SplashImage.ScaleTo(1.2, 2000);
            await SplashImage.ScaleTo(0.8, 1500, Easing.Linear);
            await SplashImage.FadeTo(0, 500, Easing.Linear);

            // Replacing MainPage, rather than pushing a page, leaves the splash page out of the
            // new navigation.
            Application.Current.MainPage = new MenuPage();
        }
    }
}
