/*
 * Lists the patient rows whose IsSync value is 'S', read once when the page is built; the sync
 * button only swaps the app's root page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration;

namespace TorroTo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PendingSyncPage : ContentPage
    {
        List<TorroTo.PatientMasterNew> PatientList = new List<PatientMasterNew>();
        PatientMasterNewDatabase patientMasterNewDatabase;
        public PendingSyncPage()
        {
            InitializeComponent();

            patientMasterNewDatabase = new PatientMasterNewDatabase();
            // Runs during construction, so rows added later stay hidden until a new page is
            // created.
            PatientList = patientMasterNewDatabase.GetPatientMasterNew("Select * from patientmasterNew where IsSync = 'S'").ToList();

            DetailedList.ItemsSource = PatientList;
        }
        private void Btn_Sync_Clicked(object sender, EventArgs e)
        {
            // Replacing MainPage drops the current navigation stack.
            Application.Current.MainPage = new NavigationPage(new TabViewPage());
        }
    }
}
