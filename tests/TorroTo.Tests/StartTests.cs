/*
 * Checks which page a cold start opens. A fresh device, or a login that was not remembered, opens
 * the EULA page; a remembered login opens the three-tab page.
 */
using System.Linq;
using AndroidHost;
using Xunit;

namespace TorroTo.Tests
{
    public class StartTests : PhoneTest
    {
        [Fact]
        public void FreshDeviceOpensEulaAndRememberedLoginOpensTabs()
        {
            Start();
            Page<EULAPage>();

            LogIn(remember: true);
            Start();

            var tabs = Phone.Chain().OfType<TabViewPage>().Single();
            // The tabs are Home, Help and About, in that order.
            Assert.Equal(new[] { typeof(HomePage), typeof(HelpPage), typeof(AboutusPage) }, tabs.Children.Select(c => c.GetType()));
            Assert.Empty(Phone.Errors);
        }

        [Fact]
        public void LoginNotRememberedStartsAtEulaAgain()
        {
            LogIn(remember: false);
            // A login that is not remembered leaves AutoLogin_Status null, and the next start
            // clears the LoginStatus table.
            Assert.Null(new LoginStatusDatabase().GetLoginStatus("select * from LoginStatus").Single().AutoLogin_Status);

            Start();

            Page<EULAPage>();
            Assert.Empty(new LoginStatusDatabase().GetLoginStatus("select * from LoginStatus"));
        }
    }
}
