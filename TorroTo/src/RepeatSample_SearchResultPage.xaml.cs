/*
 * Lists repeat-sample search results from the local RepeatSearchResult table and, when one is
 * tapped, copies that row into PatientMasterNew before opening PersonDetails. The constructor
 * loads and formats the rows. The tap handler rewrites both tables, sets App.RepeatedFrom,
 * App.FormID and App.Patient_Master_List, and then replaces the root page.
 */
using SQLite;
using System;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TorroTo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RepeatSample_SearchResultPage : ContentPage
    {
        private PatientMasterNewDatabase patientMasterNewDatabase;
        private RepeatSearchResultDatabase repeatSearchResultDatabase;
        public RepeatSample_SearchResultPage()
        {
            InitializeComponent();
            repeatSearchResultDatabase = new RepeatSearchResultDatabase();
            patientMasterNewDatabase = new PatientMasterNewDatabase();
            // The query builds display text for age: an AgeYear of '0' gives, say, "5 Months", and
            // anything else gives "32 Years". Cell1 is 'true' only when formid is neither null nor
            // empty.
            var patients = repeatSearchResultDatabase.GetRepeatSearchResult("Select *,case AgeYear when  '0' then (AgeMonths || ' Months') else (AgeYear||' Years')  end AgeYear,case ifnull(formid,'') when '' then 'false' else 'true' end Cell1  from RepeatSearchResult");
            DetailedList.ItemsSource = patients;
            // Exactly 50 rows is treated as a capped result, so the label also shows the full
            // count from App.Repeatresultcount.
            if (patients.Count() == 50)
            {
                lbl_top.Text = $"Showing top {patients.Count()} out of {App.Repeatresultcount} Patients Matching Search Criteria";
            }
            else
            {
                lbl_top.Text = "Patients Matching Search Criteria";
            }
        }
        private void DetailedList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var item = e.Item as RepeatSearchResult;
            // An empty or "0" ICMRID sets the source flag to "R"; any other value sets it to "I".
            if (string.IsNullOrEmpty(item.ICMRID) || item.ICMRID == "0")
            {
                App.RepeatedFrom = "R";
            }
            else
            {
                App.RepeatedFrom = "I";
            }

            // Deleting first stops the insert below from leaving two rows with this TempID.
            patientMasterNewDatabase.Custom($"delete from PatientMasterNew where TempID={item.TempID}");
            // The update must run before the copy, so the copied row has FormID equal to TempID
            // and the GetDataByFormID lookup can find it.
            repeatSearchResultDatabase.custom($"update repeatSearchResult set FormID = '{item.TempID}' where TempID={item.TempID}");
            patientMasterNewDatabase.Custom($@"insert into  PatientMasterNew  (TempID, FormID, ICMRPatientID,ICMRID,PatientID,PatientName,Mobile,MobileSelf,DistrictCode,StateCode,AgeMonths,AgeYear,AgeDays,NationalityCountryCode,PatientAddress,Gender,PatientAadhaarNo,PatientPinCode,SetuApp,PatientPassportNo,CurrentStatus,RepeatedSample,Extra1,Extra2,Extra3,Extra4,Extra5) select  TempID, FormID, ICMRPatientID,ICMRID,PatientID,PatientName,Mobile,MobileSelf,DistrictCode,StateCode,AgeMonths,AgeYear,AgeDays,NationalityCountryCode,PatientAddress,Gender,PatientAadhaarNo,PatientPinCode,SetuApp,PatientPassportNo,CurrentStatus,RepeatedSample,Extra1,Extra2,Extra3,Extra4,Extra5 from RepeatSearchResult where RepeatSearchResult.TempID={item.TempID}");
            App.FormID = item.TempID.ToString();
            App.Patient_Master_List = patientMasterNewDatabase.GetDataByFormID(App.FormID).ToList();
            Application.Current.MainPage = new NavigationPage(new PersonDetails());
        }

        private void Btn_Sync_Clicked(object sender, EventArgs e)
        {
            // Replacing MainPage with a new NavigationPage drops the current navigation stack.
            Application.Current.MainPage = new NavigationPage(new TabViewPage());
        }
    }
}
