/*
 * Help page whose handlers pass fixed web addresses to the system launcher, opening a manual PDF,
 * a person search page or the portal home page outside the app.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

using Xamarin.Essentials;

namespace TorroTo.demo_mode
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HelpPage : ContentPage
    {
        public HelpPage()
        {
            // Loads the page's compiled XAML layout; the constructor sets up nothing else.
            InitializeComponent();
        }
        void Button_Clicked(object sender, EventArgs e)
        {
            Launcher.OpenAsync("http://srfportal.example/HelpDocs/Manual_RT-PCR%20App%20vf.pdf");
        }
        async void Portal_Tapped(object sender, EventArgs e)
        {
            await Launcher.OpenAsync("https://srfportal.example/Citizen/SearchCCPerson.aspx");
        }
        async void WebSite_Tapped(object sender, EventArgs e)
        {
            await Launcher.OpenAsync("https://srfportal.example/");
        }
    }
}
