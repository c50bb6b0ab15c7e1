/*
 * Code-behind for an about page that shows the installed app version and wires buttons to open a
 * phone dialer, a website and a policy page, to reset the main page, and to log out. Logout asks
 * for confirmation, counts locally stored patient records marked 'I', and lets the user keep or
 * delete them before awaiting App.LogoutFromDevice.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Linq;

namespace TorroTo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutusPage : ContentPage
    {
        /// <summary>
        /// Created in the constructor and used only by the logout handler to count and delete
        /// stored patient records.
        /// </summary>
        PatientMasterNewDatabase patientMasterNewDatabase;

        public AboutusPage()
        {
            InitializeComponent();

            Lbl_AppNameWithVersion.Text = "RT-PCR v" + VersionTracking.CurrentVersion;
            patientMasterNewDatabase = new PatientMasterNewDatabase();
        }


        public void SyncNow(object sender, EventArgs e)
        {
            // Assigning MainPage replaces the whole page hierarchy instead of pushing onto the
            // current navigation stack.
            Application.Current.MainPage = new TabViewPage();
        }

        private void TORTERIO_Call(object sender, EventArgs e)
        {
            // Passes the tel: URI to the operating system, which picks the app that handles it.
            Launcher.OpenAsync(new Uri("tel:01234567890"));
        }

        private void TORTERIO_Website(object sender, EventArgs e)
        {
            Launcher.OpenAsync(new Uri("https://www.developer.example"));
        }

        private async void LogoutBtn(object sender, EventArgs e)
        {
            var answer = await DisplayAlert("RT-PCR", "Are you sure you want to logout from this device", "Yes", "No");
            if (answer)
            {
                // The SQL already filters on status 'I', and FindAll applies the same filter again
                // in memory; for example, three such rows make the next prompt say "There are 3".
                int pendingFormCount = patientMasterNewDatabase.GetPatientMasterNew("select * from PatientMasterNew where CurrentStatus = 'I'").ToList().FindAll(p => p.CurrentStatus == "I").Count();
                if (pendingFormCount > 0)
                {
                    var preserveForms = await DisplayAlert("RT-PCR", "There are " + pendingFormCount + " incomplete forms on this device\nDo you want to preserve these forms?", "Preserve", "Purge");
                    // Choosing Preserve skips the delete, while Purge and the no-pending branch
                    // call DeletePatientMasterNew before logging out.
                    if (preserveForms)
                    {
                        // The loading indicator stays visible while the awaited logout runs.
                        Loading_activity.IsVisible = true;
                        await App.LogoutFromDevice();
                        Loading_activity.IsVisible = false;
                    }
                    else
                    {
                        Loading_activity.IsVisible = true;
                        patientMasterNewDatabase.DeletePatientMasterNew();
                        await App.LogoutFromDevice();
                        Loading_activity.IsVisible = false;
                    }
                }
                else
                {
                    Loading_activity.IsVisible = true;
                    patientMasterNewDatabase.DeletePatientMasterNew();
                    await App.LogoutFromDevice();
                    Loading_activity.IsVisible = false;
                }
            }
        }

        private async void Policy_Btn(object sender, EventArgs e)
        {
            // This launch is awaited, so the handler completes only after OpenAsync finishes.
            await Launcher.OpenAsync(new Uri("https://covid19cc.example/PrivacyPolicy_RTPCR.htm"));
            
        }
    }
}
