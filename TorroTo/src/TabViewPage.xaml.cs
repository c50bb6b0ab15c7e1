/*
 * Builds the app's main tabbed page. The constructor first checks seven master tables in turn and
 * calls a table's INSERT method only when its query returns no rows. It then picks the set of tabs
 * from shared App state (AppUpdateHits and LoginValues). Finally it calls App.GetLocation and
 * stores the lab list rows in App.Lab_List. All of this runs synchronously inside the constructor,
 * so the database work finishes before the page can be shown.
 */
using SQLite;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TorroTo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TabViewPage : TabbedPage
    {
        private OccupationMasterDatabase occupationMasterDatabase;
        private TravelModeMastersDatabase travelModeMastersDatabase;
        private SampleCollectedFromDatabase sampleCollectedFromDatabase;
        private ClinicalSymptomDatabase clinicalSymptomDatabase;
        private MedicalConditionsDatabase medicalConditionsDatabase;
        private SpecimenMasterDatabase specimenMasterDatabase;
        private LabListDatabase labListDatabase;
        public TabViewPage()
        {
            InitializeComponent();

            labListDatabase = new LabListDatabase();
            occupationMasterDatabase = new OccupationMasterDatabase();
            travelModeMastersDatabase = new TravelModeMastersDatabase();
            sampleCollectedFromDatabase = new SampleCollectedFromDatabase();
            clinicalSymptomDatabase = new ClinicalSymptomDatabase();
            medicalConditionsDatabase = new MedicalConditionsDatabase();
            specimenMasterDatabase = new SpecimenMasterDatabase();
            // The vaccine type helper is only a local variable because it is used just for its
            // seeding check below.
            VaccineTypeMasterDatabase vaccineTypeMasterDatabase = new VaccineTypeMasterDatabase();

            // Each check runs a select-all query and tests for any row, so a table that already
            // has even one row is left unchanged. The empty string array passes no query
            // arguments.
            if (!occupationMasterDatabase.GetOccupationMaster("Select * from OccupationMaster", new string[0]).ToList().Any())
            {
                occupationMasterDatabase.INSERTOccupationMaster();
            }
            if (!travelModeMastersDatabase.GetTravelModeMasters("Select * from TravelModeMasters").ToList().Any())
            {
                travelModeMastersDatabase.INSERTTravelModeMasters();
            }
            if (!sampleCollectedFromDatabase.GetSampleCollectedFrom("Select * from SampleCollectedFrom", new string[0]).ToList().Any())
            {
                sampleCollectedFromDatabase.INSERTSampleCollectedFrom();
            }
            if (!clinicalSymptomDatabase.GetClinicalSymptom("Select * from ClinicalSymptom", new string[0]).ToList().Any())
            {
                clinicalSymptomDatabase.INSERTClinicalSymptom();
            }
            if (!medicalConditionsDatabase.GetMedicalConditions("Select * from MedicalConditions", new string[0]).ToList().Any())
            {
                medicalConditionsDatabase.INSERTMedicalConditions();
            }
            // The specimen table is checked through FillSpecimenMaster rather than through a raw
            // query string.
            if (!specimenMasterDatabase.FillSpecimenMaster().ToList().Any())
            {
                specimenMasterDatabase.INSERTSpecimenMaster();
            }
            if (!vaccineTypeMasterDatabase.GetVaccineTypeMaster("Select * from VaccineTypeMaster").Any())
            {
                vaccineTypeMasterDatabase.INSERTVaccineTypeMaster();
            }
            // A nonzero AppUpdateHits puts an UpdateNowPage first, with ".0" appended to
            // App.AppVersion; for example, "2.1" becomes "2.1.0".
            if (App.AppUpdateHits != 0)
            {
                // When there are no login values, a LoginPage takes the place of HomePage and the
                // About us tab is left out.
                if (!App.LoginValues.Any())
                {
                    Children.Add(new UpdateNowPage(App.AppVersion + ".0", App.AppFeature));
                    Children.Add(new LoginPage());
                    Children.Add(new HelpPage());
                }
                else
                {
                    Children.Add(new UpdateNowPage(App.AppVersion + ".0", App.AppFeature));
                    Children.Add(new HomePage());
                    Children.Add(new HelpPage());
                    Children.Add(new AboutusPage());
                }
            }
            else
            {
                // Without update hits, the same three tabs are shown whatever the login state.
                Children.Add(new HomePage());
                Children.Add(new HelpPage());
                Children.Add(new AboutusPage());
            }
            App.GetLocation();
            // App.Lab_List is filled with every row of lablist, and only after the tabs have been
            // added.
            App.Lab_List = labListDatabase.GetLabList("select * from lablist").ToList();
        }
    }
}
