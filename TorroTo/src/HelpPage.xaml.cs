/*
 * Shows a help screen whose button and tap handlers each hand a fixed web address to
 * Launcher.OpenAsync, so the manual and portal pages open outside the app. Creating the page may
 * also start App's version lookup, depending on App.AppUpdateHits.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TorroTo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HelpPage : ContentPage
    {
        public HelpPage()
        {
            // Builds the controls declared in the page's XAML and wires up the click and tap
            // handlers below.
            InitializeComponent();
            // Refresh the version data unless App.AppUpdateHits is exactly 3; any other count,
            // including the starting value, triggers App.GetVersionNoFromWelveTra on every page
            // creation.
            if(App.AppUpdateHits!=3)
            {
                App.GetVersionNoFromWelveTra();
            }
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            // Not awaited, so the handler returns before the launch completes.
            Launcher.OpenAsync("http://covid-portal.example/HelpDocs/Manual_RT-PCR%20App%20vf.pdf");
        }

        private async void Portal_Tapped(object sender, EventArgs e)
        {
            await Launcher.OpenAsync("https://covid-portal.example/Citizen/SearchCCPerson.aspx");
        }

        private async void WebSite_Tapped(object sender, EventArgs e)
        {
            await Launcher.OpenAsync("https://covid-portal.example/");
        }
    }
}
