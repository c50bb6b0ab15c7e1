/*
 * Handles the about page's buttons. The constructor fills the version label. Two handlers pass a
 * phone number or web address to the platform launcher. The rest either replace the app's root
 * page or push a page onto this page's navigation stack.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TorroTo.demo_mode
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutusPage : ContentPage
    {
        PatientMasterNewDatabase patientMasterNewDatabase;
        public AboutusPage()
        {
            InitializeComponent();
            // The label reads "RT-PCR v" followed by the installed app version.
            Lbl_AppNameWithVersion.Text = "RT-PCR v" + VersionTracking.CurrentVersion;
            patientMasterNewDatabase = new PatientMasterNewDatabase();
        }
        public void SyncNow(object sender, EventArgs e)
        {
            // Replacing MainPage discards the current navigation stack instead of pushing onto it.
            Application.Current.MainPage = new TabViewPage();
        }
        void Developer_Call(object sender, EventArgs e)
        {
            Launcher.OpenAsync("tel:01110000000");
        }
        void Developer_Website(object sender, EventArgs e)
        {
            Launcher.OpenAsync("https://www.devteam.example");
        }
        async void LogoutBtn(object sender, EventArgs e)
        {
            bool isLogout = await DisplayAlert("RT-PCR", "Are you sure you want to logout from this device", "Yes", "No");
            // Only a "Yes" answer, which returns true, leaves the page; "No" keeps the user here.
            if (isLogout)
            {
                Application.Current.MainPage = new NavigationPage(new EULAPage());
            }
        }
        async void Policy_Btn(object sender, EventArgs e)
        {
            // The indicator stays visible until PushAsync completes, then hides.
            Loading_activity.IsVisible = true;
            await Navigation.PushAsync(new WebViewPage());
            Loading_activity.IsVisible = false;
        }
    }
}
