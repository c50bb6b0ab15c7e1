/*
 * Shows an update notice built from the new version string and App.AppFeature; its button opens
 * App.AppURL, and a tap counter kept on App lets the user through to the tabbed page.
 */
using System;
using Xamarin.Forms;
using Xamarin.Essentials;

namespace TorroTo
{
    public partial class UpdateNowPage : ContentPage
    {
        public UpdateNowPage(string newVersion, string url)
        {
            InitializeComponent();
            Lbl_Header.Text = "New Version";
            Lbl_Update.Text = "There is a new version(v" + newVersion + ")  of this app available\n Please Update To Use This App\n\nWhats New : " + App.AppFeature;

        }
        async void UpdateBtn_Clicked(object sender, EventArgs e)
        {
            
            

            // Taps one to three only raise the counter and open the link; from the fourth tap on,
            // the link opens and MainPage is replaced.
            if (App.AppUpdateHits < 3)
            {
                App.AppUpdateHits += 1;
                await Launcher.OpenAsync(App.AppURL);
               
            }
            else
            {
                await Launcher.OpenAsync(App.AppURL);
                Application.Current.MainPage = new NavigationPage(new TabViewPage());
            }

        }
    }
}
