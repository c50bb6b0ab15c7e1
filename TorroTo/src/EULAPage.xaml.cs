/*
 * Shows the terms-and-privacy page and decides where the app goes next. On accept, the privacy box
 * must be ticked and the public-key request must return 200. On the first launch of an installed
 * version it also drops every local table and refills the reference tables with their default
 * rows. It then replaces the root page with the login tabs. Decline can close the app, a demo
 * button opens a separate login flow, and three taps open web pages in the system browser.
 */
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TorroTo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EULAPage : ContentPage
    {
        /// <summary>
        /// One helper per local table. Each is created in the constructor and created again in
        /// Accept after the tables are dropped.
        /// </summary>
        private CategoryMasterDatabase categoryMasterDatabase;
        private CountryListDatabase CountryListDatabase;
        private LoginStatusDatabase loginStatusDatabase;
        private DistrictMasterDatabase DistrictMasterDatabase;
        private StateMasterDatabase stateMasterDatabase;
        private ExceptionLogsDatabase exceptionLogsDatabase;
        private LabListDatabase labListDatabase;
        private RATResultTypeDatabase rATResultTypeDatabase;
        private RATKitTypeDatabase rATKitTypeDatabase;
        private RT_PCR_TestTypeDatabase rT_PCR_TestTypeDatabase;
        private OccupationMasterDatabase occupationMasterDatabase;
        private ZoneMasterDatabase zoneMasterDatabase;
        private SpecimenMasterDatabase specimenMasterDatabase;
        private MedicalConditionsDatabase medicalConditionsDatabase;
        private ClinicalSymptomDatabase clinicalSymptomDatabase;
        private SampleCollectedFromDatabase sampleCollectedFromDatabase;
        private TravelModeMastersDatabase travelModeMastersDatabase;
        private VaccineTypeMasterDatabase vaccineTypeMasterDatabase;

        public EULAPage()
        {
            InitializeComponent();

            loginStatusDatabase = new LoginStatusDatabase();
            stateMasterDatabase = new StateMasterDatabase();
            DistrictMasterDatabase = new DistrictMasterDatabase();
            CountryListDatabase = new CountryListDatabase();
            labListDatabase = new LabListDatabase();
            rATResultTypeDatabase = new RATResultTypeDatabase();
            rATKitTypeDatabase = new RATKitTypeDatabase();
            categoryMasterDatabase = new CategoryMasterDatabase();
            exceptionLogsDatabase = new ExceptionLogsDatabase();
            rT_PCR_TestTypeDatabase = new RT_PCR_TestTypeDatabase();
            occupationMasterDatabase = new OccupationMasterDatabase();
            zoneMasterDatabase = new ZoneMasterDatabase();
            specimenMasterDatabase = new SpecimenMasterDatabase();
            medicalConditionsDatabase = new MedicalConditionsDatabase();
            clinicalSymptomDatabase = new ClinicalSymptomDatabase();
            sampleCollectedFromDatabase = new SampleCollectedFromDatabase();
            travelModeMastersDatabase = new TravelModeMastersDatabase();
            vaccineTypeMasterDatabase = new VaccineTypeMasterDatabase();

            // The login status is cleared before App.LoginValues is read back, so the list
            // reflects the table after the delete.
            loginStatusDatabase.DeleteLoginStatus();

            App.LoginValues = loginStatusDatabase.GetLoginStatus("Select * from LoginStatus").ToList();
        }

        /// <summary>
        /// Runs the acceptance steps in a fixed order: checkbox check, location, public key,
        /// optional seeding, and then navigation.
        /// </summary>
        private async void Accept(object sender, EventArgs e)
        {
            // An unticked box skips everything below and only shows the reminder alert at the end.
            if (Chk_PrivacyPolicy.IsChecked)
            {
                //======Store Location==========
                Lbl_PleaseWait.Text = "Gettting Location..";
                Loading_activity.IsVisible = true;

                // The location request is awaited before the key request, so both finish before
                // any tables are touched.
                await App.GetLocation();

                Lbl_PleaseWait.Text = "Please wait..";
                Loading_activity.IsVisible = true;
                // Any result other than 200 hides the spinner and stays on this page without a
                // message, so the user can tap Accept again.
                if (await App.GetPublicKey() == 200)
                {
                    try
                    {
                        // Seeding runs only on the first launch of the current version. Later
                        // launches of the same version go straight to the login tabs with the
                        // existing data.
                        if (Xamarin.Essentials.VersionTracking.IsFirstLaunchForCurrentVersion)
                        {
                            // DropAllTables is called through a fresh login helper, and then every
                            // helper is built again. This way each helper used for seeding is
                            // created after the drop rather than before it.
                            loginStatusDatabase = new LoginStatusDatabase();
                            loginStatusDatabase.DropAllTables();
                            loginStatusDatabase = new LoginStatusDatabase();
                            stateMasterDatabase = new StateMasterDatabase();
                            DistrictMasterDatabase = new DistrictMasterDatabase();
                            CountryListDatabase = new CountryListDatabase();
                            labListDatabase = new LabListDatabase();
                            rATResultTypeDatabase = new RATResultTypeDatabase();
                            rATKitTypeDatabase = new RATKitTypeDatabase();
                            categoryMasterDatabase = new CategoryMasterDatabase();
                            exceptionLogsDatabase = new ExceptionLogsDatabase();
                            rT_PCR_TestTypeDatabase = new RT_PCR_TestTypeDatabase();
                            occupationMasterDatabase = new OccupationMasterDatabase();
                            zoneMasterDatabase = new ZoneMasterDatabase();
                            specimenMasterDatabase = new SpecimenMasterDatabase();
                            medicalConditionsDatabase = new MedicalConditionsDatabase();
                            clinicalSymptomDatabase = new ClinicalSymptomDatabase();
                            sampleCollectedFromDatabase = new SampleCollectedFromDatabase();
                            travelModeMastersDatabase = new TravelModeMastersDatabase();
                            // All helpers are recreated before any insert, so no default rows are
                            // written through an instance built before the drop.
                            vaccineTypeMasterDatabase = new VaccineTypeMasterDatabase();

                            //=========DEFAULT======================================================
                            specimenMasterDatabase.INSERTSpecimenMaster();
                            // Each call fills one reference table with its default rows. If one
                            // call throws, the calls after it do not run and the catch keeps the
                            // user on this page.
                            zoneMasterDatabase.INSERTZoneMaster();
                            medicalConditionsDatabase.INSERTMedicalConditions();
                            clinicalSymptomDatabase.INSERTClinicalSymptom();
                            sampleCollectedFromDatabase.INSERTSampleCollectedFrom();
                            travelModeMastersDatabase.INSERTTravelModeMasters();
                            occupationMasterDatabase.INSERTOccupationMaster();
                            rT_PCR_TestTypeDatabase.InsertRT_PCR_TestType();
                            categoryMasterDatabase.INSERTCategoryMaster();
                            DistrictMasterDatabase.InsertDistrictMaster();
                            vaccineTypeMasterDatabase.INSERTVaccineTypeMaster();
                            rATResultTypeDatabase.InsertRATResultType();
                            rATKitTypeDatabase.InsertRATKitType();
                            CountryListDatabase.InsertCountryList();
                            stateMasterDatabase.InsertStateMaster();
                            labListDatabase.InsertLabListDefault();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Without its reference tables the app cannot fill a form: stay here.
                        await App.SaveExceptionLogToLocal("EULAPage seeding", ex.StackTrace, ex.Message);
                        Loading_activity.IsVisible = false;
                        await DisplayAlert("RT-PCR", "Something went wrong\nPlease try again!", "OK");
                        return;
                    }
                    // Replacing MainPage makes the login tabs the new root, so the back button
                    // cannot return to this page.
                    Application.Current.MainPage = new NavigationPage(new LoginTabViewPage());
                    Loading_activity.IsVisible = false;
                    return;
                }
                // Reached only when the key request did not return 200.
                Loading_activity.IsVisible = false;
                return;
            }
            await DisplayAlert("RT-PCR", "Please read and accept privacy policy first!", "OK");
        }

        /// <summary>
        /// The login status is cleared even if the user then picks Cancel. In that case the page
        /// stays open with the cleared status.
        /// </summary>
        private async void Decline(object sender, EventArgs e)
        {
            loginStatusDatabase.DeleteLoginStatus();
            // DisplayAlert returns true only for the first button, Exit, which asks the current
            // process to close its main window.
            if (await DisplayAlert("RT-PCR", "Sorry, you cannot use this App without accepting the Terms and Conditions.", "Exit", "Cancel"))
                Process.GetCurrentProcess().CloseMainWindow();
        }

        /// <summary>
        /// Opens the demo login without needing the privacy box, location or key. Setting it as the
        /// new root page means the user cannot go back to this page.
        /// </summary>
        private void Demo_Clicked(object sender, EventArgs e)
        {
            Application.Current.MainPage = new NavigationPage(new demo_mode.LoginPage());
        }

        /// <summary>
        /// Opens the portal's start page in the external browser. The app keeps this page open
        /// underneath.
        /// </summary>
        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            await Xamarin.Essentials.Launcher.OpenAsync("https://lab-portal.example/");
        }

        /// <summary>
        /// Opens the portal's person search page in the external browser.
        /// </summary>
        private async void ClickGestureRecognizer_Clicked(object sender, EventArgs e)
        {
            await Xamarin.Essentials.Launcher.OpenAsync("https://lab-portal.example/Citizen/SearchCCPerson.aspx");
        }

        /// <summary>
        /// Opens the privacy policy document that the checkbox refers to.
        /// </summary>
        private async void TapGestureRecognizer_Tapped_1(object sender, EventArgs e)
        {
            await Xamarin.Essentials.Launcher.OpenAsync("https://lab-portal.example/PrivacyPolicy-RTPCR.pdf");
        }
    }
}
