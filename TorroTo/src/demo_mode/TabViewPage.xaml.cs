/*
 * Seeds the local lookup tables and builds the app's tabbed shell. The constructor checks each
 * master table and runs its insert routine only when the table returns no rows, so later
 * constructions leave existing data alone. It then adds the Home, Help and About Us tabs, calls
 * App.GetLocation, and stores the full lab list in the shared App.Lab_List.
 */
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TorroTo.demo_mode
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TabViewPage : TabbedPage
    {
        /// <summary>
        /// These database helpers are used only inside the constructor.
        /// </summary>
        OccupationMasterDatabase _OccupationMasterDatabase;
        TravelModeMastersDatabase _TravelModeMastersDatabase;
        SampleCollectedFromDatabase _SampleCollectedFromDatabase;
        ClinicalSymptomDatabase _ClinicalSymptomDatabase;
        MedicalConditionsDatabase _MedicalConditionsDatabase;
        SpecimenMasterDatabase _SpecimenMasterDatabase;
        LabListDatabase _LabListDatabase;
        public TabViewPage()
        {
            InitializeComponent();
            // The lab-list helper only reads; nothing here seeds the lablist table.
            _LabListDatabase = new LabListDatabase();
            _OccupationMasterDatabase = new OccupationMasterDatabase();
            _TravelModeMastersDatabase = new TravelModeMastersDatabase();
            _SampleCollectedFromDatabase = new SampleCollectedFromDatabase();
            _ClinicalSymptomDatabase = new ClinicalSymptomDatabase();
            _MedicalConditionsDatabase = new MedicalConditionsDatabase();
            _SpecimenMasterDatabase = new SpecimenMasterDatabase();
            // The vaccine-type helper is a local variable because it is not needed after seeding.
            VaccineTypeMasterDatabase VaccineTypeMasterDatabase = new VaccineTypeMasterDatabase();
            // This is a check-then-seed step: if the table has even one row, the insert is
            // skipped, so a partly filled table is not topped up.
            if (_OccupationMasterDatabase.GetOccupationMaster("Select * from OccupationMaster").ToList().Any() == false)
            {
                _OccupationMasterDatabase.INSERTOccupationMaster();
            }
            if (_TravelModeMastersDatabase.GetTravelModeMasters("Select * from TravelModeMasters").ToList().Any() == false)
            {
                _TravelModeMastersDatabase.INSERTTravelModeMasters();
            }
            if (_SampleCollectedFromDatabase.GetSampleCollectedFrom("Select * from SampleCollectedFrom").ToList().Any() == false)
            {
                _SampleCollectedFromDatabase.INSERTSampleCollectedFrom();

            }
            if (_ClinicalSymptomDatabase.GetClinicalSymptom("Select * from ClinicalSymptom").ToList().Any() == false)
            {
                _ClinicalSymptomDatabase.INSERTClinicalSymptom();
            }
            if (_MedicalConditionsDatabase.GetMedicalConditions("Select * from MedicalConditions").ToList().Any() == false)
            {
                _MedicalConditionsDatabase.INSERTMedicalConditions();
            }
            // Specimen rows are read through FillSpecimenMaster, not through a query string.
            if (_SpecimenMasterDatabase.FillSpecimenMaster().ToList().Any() == false)
            {
                _SpecimenMasterDatabase.INSERTSpecimenMaster();
            }
            if (VaccineTypeMasterDatabase.GetVaccineTypeMaster("Select * from VaccineTypeMaster").Any() == false)
            {
                VaccineTypeMasterDatabase.INSERTVaccineTypeMaster();
            }
            // The tabs appear in the order they are added, so Home is first and selected by
            // default.
            this.Children.Add(new HomePage());
            this.Children.Add(new HelpPage());
            this.Children.Add(new AboutusPage());

            App.GetLocation();
            // This replaces App.Lab_List each time the page is built, and ToList holds the rows in
            // memory.
            App.Lab_List = _LabListDatabase.GetLabList("select * from lablist").ToList();
        }
    }
}
