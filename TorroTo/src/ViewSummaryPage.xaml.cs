/*
 * Lists locally stored form records with the highest FormID first, filters them as the user types,
 * and opens a PDF report for a tapped record. On Android and iOS, a tap shows a loading indicator
 * and awaits DownloadPDF. DownloadPDF posts encrypted form and login values to the PDF service,
 * saves the returned bytes to the documents folder and pushes a viewer page. Other platforms hand
 * the report URL to the system launcher. Each search change replaces the list's source, while
 * PatientList keeps the result loaded at construction.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TorroTo
{
    public partial class ViewSummaryPage : ContentPage
    {
        /// <summary>
        /// Filled once in the constructor; later searches set the ListView source directly and
        /// leave this list unchanged.
        /// </summary>
        List<ViewFormDateWise> PatientList = null;
        ViewFormDateWiseDatabase viewFormDateWiseDatabase;
        public ViewSummaryPage(string pagename)
        {
            InitializeComponent();

            Lbl_PageHeader.Text = pagename;

            viewFormDateWiseDatabase = new ViewFormDateWiseDatabase();
            PatientList = viewFormDateWiseDatabase.GetViewFormDateWise("Select * from ViewFormDateWise order by FormID DESC").ToList<ViewFormDateWise>();
            DetailedList.ItemsSource = PatientList;
        }

        private async void DetailedList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var vFormDateWise = e.Item as ViewFormDateWise;

            if (Device.RuntimePlatform == "Android")
            {
                Loading_activity.IsVisible = true;
                // The FormID is encrypted and then URL-encoded so it survives as a query value.
                // DownloadPDF uses this URL for the Android viewer and for its launcher fallback.
                await DownloadPDF(App.PDFService + "/SpecimenFefForm.aspx?FormID=" + HttpUtility.UrlEncode(App.Encrypt(vFormDateWise.FormID)), vFormDateWise.FormID);
                Loading_activity.IsVisible = false;
            }
            else if (Device.RuntimePlatform == "iOS")
            {
                Loading_activity.IsVisible = true;
                await DownloadPDF(App.PDFService + "/SpecimenFefForm.aspx?FormID=" + HttpUtility.UrlEncode(App.Encrypt(vFormDateWise.FormID)), vFormDateWise.FormID);
                Loading_activity.IsVisible = false;
            }
            else
            {
                // Platforms other than Android and iOS download nothing and show no loading
                // indicator; the report opens outside the app.
                await Launcher.OpenAsync(new Uri(App.PDFService + "/SpecimenFefForm.aspx?FormID=" + HttpUtility.UrlEncode(App.Encrypt(vFormDateWise.FormID))));
            }
        }

        public async Task<string> WriteFileFromByteArray(string fileName, byte[] bytes)
        {
            // The bytes are written before the method returns. The iOS viewer page opens the
            // returned full path.
            var documents = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            var path = Path.Combine(documents, fileName);

            File.WriteAllBytes(path, bytes);
            return path;
        }

        private void Btn_Sync_Clicked(object sender, EventArgs e)
        {
            // Replaces the whole navigation stack with a new tab page instead of pushing onto it.
            Application.Current.MainPage = new NavigationPage(new TabViewPage());
        }

        private void Srh_Search_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!string.IsNullOrEmpty(Srh_Search.Text))
            {
                // Search receives the typed text with %, the SQL wildcard for any trailing
                // characters, appended.
                DetailedList.ItemsSource = viewFormDateWiseDatabase.Search(Srh_Search.Text + "%").ToList<ViewFormDateWise>();
            }
            else
            {
                // Clearing the box runs the full newest-first query again instead of reusing
                // PatientList.
                DetailedList.ItemsSource = viewFormDateWiseDatabase.GetViewFormDateWise("Select * from ViewFormDateWise order by FormID DESC");
            }
        }

        private async Task DownloadPDF(string url, string formID)
        {
            // Only full internet access counts as online; any other state shows the offline alert.
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                try
                {
                    using var httpClient = new HttpClient();
                    httpClient.BaseAddress = new Uri(App.PDFService + "/DE_GetRTPCRPDF");
                    // The form body carries four URL-encoded fields. The FormID goes through
                    // App.Encrypt. The lab test ID and phone number from the first login entry go
                    // through Public_Encrypt. The stored PublicEncryptionID preference is sent as
                    // is, or as an empty string if unset.
                    var content = new StringContent("formid=" + HttpUtility.UrlEncode(App.Encrypt(formID)) + "&token=" + HttpUtility.UrlEncode(App.Public_Encrypt(App.LoginValues.FirstOrDefault().LabTestID))
                        + "&sendermobile=" + HttpUtility.UrlEncode(App.Public_Encrypt(App.LoginValues.FirstOrDefault().LoginPhoneNo))
                        + "&AnyText=" + HttpUtility.UrlEncode(Preferences.Get("PublicEncryptionID","")), Encoding.UTF8, "application/x-www-form-urlencoded");

                    using HttpResponseMessage Response = await httpClient.PostAsync(httpClient.BaseAddress, content);

                    if (Response.IsSuccessStatusCode)
                    {
                        var responseBytes = await Response.Content.ReadAsByteArrayAsync();

                        // The file name is fixed, so each download overwrites the previous report.
                        var path = await WriteFileFromByteArray("Srform.pdf", responseBytes);

                        // The Android viewer gets the report URL, while the iOS page gets the
                        // saved file path.
                        if (Device.RuntimePlatform == "Android")
                        {
                            await Navigation.PushAsync(new MyPage(url));
                        }
                        else
                        {
                            await Navigation.PushAsync(new ViewPDFiOSPage(path));
                        }
                    }
                    else
                    {
                        Loading_activity.IsVisible = false;
                        // The HTTP status code is shown so a failed request can be told apart from
                        // the offline case.
                        await DisplayAlert("RT-PCR", $"Failed to connect data server [Code: { Response.StatusCode }]. Plaese try again!", "OK");
                        return;
                    }
                }
                catch
                {
                    Loading_activity.IsVisible = false;
                    // Any exception from the request, the file write or the navigation falls back
                    // to opening the report URL in the system launcher.
                    await Launcher.OpenAsync(new Uri(url));
                }

            }
            else
            {
                Loading_activity.IsVisible = false;
                await DisplayAlert("RT-PCR", "It seems that you are  offline. Please check your internet connection.", "OK");
            }
            // Hides the indicator on the success path, which reaches the end of the method without
            // hiding it earlier.
            Loading_activity.IsVisible = false;
        }
    }
}
