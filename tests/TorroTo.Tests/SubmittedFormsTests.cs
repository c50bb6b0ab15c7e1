/*
 * Checks the submitted-forms search by day and the PDF download of a listed form. When the server
 * cannot be reached, it checks that the download falls back to opening a browser link.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using AndroidHost;
using Xamarin.Essentials;
using Xunit;

namespace TorroTo.Tests
{
    public class SubmittedFormsTests : PhoneTest
    {
        /// <summary>
        /// Sets the given day of a fixed month and year as the From date, then runs the search.
        /// </summary>
        void SearchDay(int day)
        {
            Phone.PickDate("Date_FromDate", new DateTime(2024, 5, day));
            Phone.Tap("SearchBtn");
        }

        [Fact]
        public void FormsOfTheDayListAndTheTappedOnesPdfIsShownAndShared()
        {
            LogIn();
            Phone.Tap("View Submitted Forms");
            SearchDay(15);

            Page<ViewSummaryPage>();
            Phone.Tap("KAVITA RAO");

            Page<MyPage>();
            Phone.Tap("Btn_Dwnld");
            var shared = Share.Requests.Single().File.FullPath;
            // The PDF is written as Srform.pdf under Documents in the app's data directory and
            // handed to the share request.
            Assert.Equal(Path.Combine(Phone.DataDirectory, "Documents", "Srform.pdf"), shared);
            Assert.StartsWith("%PDF", File.ReadAllText(shared));
            Assert.Contains("POST /PDFService/DE_GetRTPCRPDF", Store.RequestLog);
            Assert.Empty(Phone.Errors);
        }

        [Fact]
        public void DayWithoutFormsSaysSoAndFailedDownloadOpensTheBrowserLink()
        {
            LogIn();
            Phone.Tap("View Submitted Forms");
            SearchDay(14);
            // A day with no forms raises an alert and returns to Home.
            Assert.Equal("No record found", LastAlert.Message);
            Page<HomePage>();

            SearchDay(15);
            Preferences.Set("ServerAddress", "http://127.0.0.1:1");
            Phone.Tap("KAVITA RAO");

            Page<ViewSummaryPage>();
            // With the server unreachable the page stays, and a browser opens the PDF page at that
            // server address. The form ID in the query is encrypted and URL-encoded.
            Assert.Equal("http://127.0.0.1:1/PDFService/SpecimenFefForm.aspx?FormID=" + HttpUtility.UrlEncode(App.Encrypt("070942405150003")), Launcher.Opened.Single());
            // Nothing is shared when the download fails.
            Assert.Empty(Share.Requests);
            Assert.Empty(Phone.Errors);
        }
    }
}
