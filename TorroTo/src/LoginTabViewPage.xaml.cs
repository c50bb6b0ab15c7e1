/*
 * Tabbed page that shows the login page as its first tab and the help page as its second. Tabs
 * appear in the order they are added to Children.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace TorroTo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginTabViewPage : Xamarin.Forms.TabbedPage
    {
        public LoginTabViewPage()
        {
            InitializeComponent();
            Children.Add(new LoginPage());
            Children.Add(new HelpPage());
        }
    }

}
