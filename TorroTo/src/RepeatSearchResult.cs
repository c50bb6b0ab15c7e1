/*
 * Describes a wide record with patient, specimen, symptom, condition, doctor and form-status
 * fields, all kept as text except the key. It also defines a store class that keeps such records
 * in their own SQLite table. The store's constructor makes sure the table exists. Callers then add
 * rows one at a time and read them back with SQL they write themselves. They empty the table with
 * DeleteRepeatSearchResult, or run any statement through custom.
 */
using SQLite;
using Xamarin.Forms;
using System.Linq;

namespace TorroTo
{
    public class RepeatSearchResult
    {
        /// <summary>
        /// SQLite assigns TempID on Insert, so a row added with TempID 0 gets the next number.
        /// TempID is separate from FormID and PatientID, which are plain text columns.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int TempID { get; set; }

        /// <summary>
        /// FormID is plain text with no unique constraint, so the same form can be inserted more
        /// than once.
        /// </summary>
        public string FormID { get; set; }
        public string PatientCategory { get; set; }
        public string PatientName { get; set; }
        public string StateCode { get; set; }
        public string DistrictCode { get; set; }
        public string VillageTown { get; set; }
        /// <summary>
        /// Age is split over three text columns. Arithmetic or range filters on them need a CAST in
        /// SQL, because text compares character by character; for example '9' sorts after '10'.
        /// </summary>
        public string AgeYear { get; set; }
        public string AgeMonths { get; set; }
        public string AgeDays { get; set; }
        public string Gender { get; set; }
        public string Mobile { get; set; }
        public string MobileSelf { get; set; }
        public string NationalityCountryCode { get; set; }
        /// <summary>
        /// Each specimen kind has a date column and a label-number column, both stored as text. SQL
        /// ordering on these dates follows the text, not the calendar, unless the stored format
        /// happens to sort the same way.
        /// </summary>
        public string BALDate { get; set; }
        public string BALLabelNo { get; set; }
        public string TSDate { get; set; }
        public string TSLabelNo { get; set; }
        public string EDTADate { get; set; }
        public string EDTALabelNo { get; set; }
        public string ACSERADate { get; set; }
        public string ACSERALabel { get; set; }
        public string COVSERADate { get; set; }
        public string COVSERALabel { get; set; }
        public string OTHSpeciman { get; set; }
        public string OTHSpecimanDate { get; set; }
        public string OTHSpecimanLabelNo { get; set; }
        public string RepeatedSample { get; set; }
        public string PatientAddress { get; set; }
        public string PatientEmail { get; set; }
        public string PatientAadhaarNo { get; set; }
        public string PatientPinCode { get; set; }
        public string PatientPassportNo { get; set; }
        public string ForeignTravel { get; set; }
        public string PlaceOfTravel { get; set; }
        public string ContactPositivePatient { get; set; }
        public string NameOfConfirmedPatient { get; set; }
        public string Quatantined { get; set; }
        public string QuarantineHomeFacility { get; set; }
        public string HealthWorker { get; set; }
        /// <summary>
        /// The symptom and condition columns from here through OtherCondition are text. Whatever
        /// flag values the form uses are stored verbatim, so queries must match that exact
        /// spelling.
        /// </summary>
        public string SymptomDate { get; set; }
        public string ChestPain { get; set; }
        public string Cough { get; set; }
        public string Breathless { get; set; }
        public string SoreThroat { get; set; }
        public string Sputum { get; set; }
        public string Diarrhea { get; set; }
        public string Nausea { get; set; }
        public string AbdoPain { get; set; }
        public string Vomit { get; set; }
        public string Hemoptysis { get; set; }
        public string NasalDischarge { get; set; }
        public string FeverEval { get; set; }
        public string BodyAche { get; set; }
        public string RespIllness { get; set; }
        public string ChronicLung { get; set; }
        public string ChronicRenal { get; set; }
        public string Malignancy { get; set; }
        public string Diabetes { get; set; }
        public string HeartDisease { get; set; }
        public string Hypertension { get; set; }
        public string ChronicLever { get; set; }
        public string ImmunoCompCond { get; set; }
        public string OtherCondition { get; set; }
        public string HospDate { get; set; }
        public string DoctorName { get; set; }
        public string DoctorMobile { get; set; }
        public string DoctorEmail { get; set; }
        public string HospitalNameAddress { get; set; }
        public string SenderMobile { get; set; }
        public string FormStatus { get; set; }
        public string LabCode { get; set; }
        public string PatientID { get; set; }
        public string SetuApp { get; set; }
        public string ICMRID { get; set; }
        public string ICMRPatientID { get; set; }
        public string DALRIVEXPatientID { get; set; }
        public string HospitalStateCode { get; set; }
        public string HospitalDistrictCode { get; set; }
        public string CollectionCentreId { get; set; }
        /// <summary>
        /// Latitude and Longitude are text, so numeric comparisons in SQL need a CAST.
        /// </summary>
        public string Latitude { get; set; }
        public string Longitude { get; set; }
        public string PatUniqueID { get; set; }
        public string CCID { get; set; }
        public string FormDate { get; set; }
        public string FinalSubmitDate { get; set; }
        /// <summary>
        /// IsSync, CurrentPage and CurrentStatus are text as well, so any filter on them must match
        /// the stored string exactly.
        /// </summary>
        public string IsSync { get; set; }
        public string CurrentPage { get; set; }
        public string CurrentStatus { get; set; }
        /// <summary>
        /// Cell1 to Cell6 and Extra1 to Extra10 are generic text columns whose meaning this class
        /// does not fix.
        /// </summary>
        public string Cell1 { get; set; }
        public string Cell2 { get; set; }
        public string Cell3 { get; set; }
        public string Cell4 { get; set; }
        public string Cell5 { get; set; }
        public string Cell6 { get; set; }
        public string Extra1 { get; set; }
        public string Extra2 { get; set; }
        public string Extra3 { get; set; }
        public string Extra4 { get; set; }
        public string Extra5 { get; set; }
        public string Extra6 { get; set; }
        public string Extra7 { get; set; }
        public string Extra8 { get; set; }
        public string Extra9 { get; set; }
        public string Extra10 { get; set; }
    }

    public class RepeatSearchResultDatabase
    {
        SQLiteConnection conn;

        public RepeatSearchResultDatabase()
        {
            conn = DependencyService.Get<ISQLite>().GetConnection();
            conn.CreateTable<RepeatSearchResult>();
        }

        public System.Collections.Generic.IEnumerable<RepeatSearchResult> GetRepeatSearchResult(string Querryhere)
        {
            // No parameters are bound, so any value has to be written into the query text itself
            // and quoted by the caller.
            return (conn.Query<RepeatSearchResult>(Querryhere)).ToList();
        }

        public string AddRepeatSearchResult(RepeatSearchResult row)
        {
            // Returns "success" once Insert returns; a failing insert throws instead of returning
            // a different string.
            conn.Insert(row);
            return "success";
        }

        public string DeleteRepeatSearchResult()
        {
            conn.Query<RepeatSearchResult>("delete from RepeatSearchResult");
            return "success";
        }
        public string custom(string query)
        {
            // Runs any statement and discards the result list. Unlike CustomRT_PCR_TestType it
            // does not catch exceptions, so a bad statement throws to the caller.
            conn.Query<RepeatSearchResult>(query);
            return "success";
        }
    }
}
