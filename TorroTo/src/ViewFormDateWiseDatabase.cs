/*
 * Keeps a local SQLite table of patient form rows, with one column per property of
 * ViewFormDateWise, on a connection supplied through DependencyService's ISQLite. The constructor
 * must run first, because it both opens the connection and creates the table when absent. Rows
 * enter one at a time through AddViewFormDateWise and leave all at once through
 * DeleteViewFormDateWise. They are read back either by caller-written SQL or by a fixed search
 * over three columns.
 */
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;

//.............SQLite View Table...........
namespace TorroTo
{
    /// <summary>
    /// Every field except TempID is text, dates and codes included. No primary key attribute is
    /// declared, so TempID is an ordinary integer column that holds whatever value the caller sets.
    /// </summary>
    public class ViewFormDateWise
    {
        public int TempID { get; set; }
        public string FormID { get; set; }
        public string PatientCategory { get; set; }
        public string PatientName { get; set; }
        public string StateCode { get; set; }
        public string DistrictCode { get; set; }
        public string VillageTown { get; set; }
        public string AgeYear { get; set; }
        public string AgeMonths { get; set; }
        public string Gender { get; set; }
        public string Mobile { get; set; }
        public string MobileSelf { get; set; }
        public string NationalityCountryCode { get; set; }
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
        public string HospitalStateCode { get; set; }
        public string HospitalDistrictCode { get; set; }
        public string CollectionCentreId { get; set; }
        public string Latitude { get; set; }
        public string Longitude { get; set; }
    }
    public class ViewFormDateWiseDatabase
    {

        private SQLiteConnection conn;

        public ViewFormDateWiseDatabase()
        {
            conn = DependencyService.Get<ISQLite>().GetConnection();
            // CreateTable creates the table only when it does not exist, so constructing this
            // class again leaves stored rows in place.
            conn.CreateTable<ViewFormDateWise>();

        }

        /// <summary>
        /// Maps result columns onto same-named properties; a property with no matching column keeps
        /// its default value.
        /// </summary>
        public IEnumerable<ViewFormDateWise> GetViewFormDateWise(String Querryhere)
        {
            return conn.Query<ViewFormDateWise>(Querryhere).ToList();
        }

        /// <summary>
        /// The one search value is bound to all three placeholders, and LIKE matches only on
        /// wildcards the caller includes. For example, "%98%" finds any name, age or mobile
        /// containing 98, while a bare "98" matches only an exact value (ASCII letters compare
        /// case-insensitively). FormID is text, so the descending order is textual: "9" sorts above
        /// "10". The LINQ query passes rows through unchanged.
        /// </summary>
        public IEnumerable<ViewFormDateWise> Search(String searchcontent)
        {
            return (from t in conn.Query<ViewFormDateWise>("Select * from ViewFormDateWise where PatientName like ? or AgeYear like ? or Mobile like ? order by FormID DESC", searchcontent, searchcontent, searchcontent) select t).ToList();
        }


        public string AddViewFormDateWise(ViewFormDateWise row)
        {
            // Writes every property as a column, TempID included, and adds a new row even if an
            // identical one is already stored.
            conn.Insert(row);
            return "success";
        }


        public string DeleteViewFormDateWise()
        {
            // Removes all rows but keeps the table, so later inserts need no CreateTable call.
            conn.Query<ViewFormDateWise>("delete from ViewFormDateWise");
            return "success";
        }
    }
}
