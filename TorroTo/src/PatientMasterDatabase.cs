/*
 * Stores each patient test form as one PatientMaster row keyed by FormID and offers
 * section-by-section updates and read queries over it. The constructor takes the ISQLite
 * connection and creates the table when absent, and every later call uses that connection. Several
 * update methods write values into columns whose names describe something else, such as AgeDays
 * into HealthWorker or KitID into ForeignTravel. SearchIncomplete and GetPreview read those same
 * columns back, so moving where a value is written needs the matching change in those queries.
 * Writes return "success" and report failure only through exceptions.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;
using Xamarin.Forms;

namespace TorroTo
{
    /// <summary>
    /// Every field except TempID is text. FormID is the primary key, so an Insert with a FormID
    /// that is already stored fails on the uniqueness constraint.
    /// </summary>
    public class PatientMaster
    {
        public int TempID { get; set; }
        [PrimaryKey]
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
        /// <summary>
        /// GetPreview decodes 'G', 'S', 'V' and 'R'. Any other value, NULL included, previews as
        /// NULL because that CASE has no ELSE branch.
        /// </summary>
        public string OTHSpeciman { get; set; }
        public string OTHSpecimanDate { get; set; }
        /// <summary>
        /// Holds the free-text category from UpdatePatientCategory, which GetPreview shows after
        /// "Other : " when PatientCategory is '8'.
        /// </summary>
        public string OTHSpecimanLabelNo { get; set; }
        public string RepeatedSample { get; set; }
        public string PatientAddress { get; set; }
        public string PatientEmail { get; set; }
        public string PatientAadhaarNo { get; set; }
        public string PatientPinCode { get; set; }
        public string PatientPassportNo { get; set; }
        /// <summary>
        /// UpdateHospitalisationDetails stores KitID here. GetPreview treats a non-NULL value as a
        /// rapid antigen test, and SearchIncomplete uses it to choose the row colour.
        /// </summary>
        public string ForeignTravel { get; set; }
        /// <summary>
        /// Holds the Result argument of UpdateHospitalisationDetails. NULL previews as "Result
        /// Pending".
        /// </summary>
        public string PlaceOfTravel { get; set; }
        public string ContactPositivePatient { get; set; }
        public string NameOfConfirmedPatient { get; set; }
        public string Quatantined { get; set; }
        public string QuarantineHomeFacility { get; set; }
        /// <summary>
        /// UpdatePatientRecord stores the age in days here, and GetPreview reads it for the "Days"
        /// age text.
        /// </summary>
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
        public string DALRIVEXPatientID { get; set; }
        public string HospitalStateCode { get; set; }
        public string HospitalDistrictCode { get; set; }
        public string CollectionCentreId { get; set; }
        public string Latitude { get; set; }
        public string Longitude { get; set; }
        public string PatUniqueID { get; set; }
        public string CCID { get; set; }
        public string FormDate { get; set; }
        public string FinalSubmitDate { get; set; }
        /// <summary>
        /// SearchIncomplete leaves out rows marked 'S' and colours rows marked 'M'; NULL counts as
        /// neither.
        /// </summary>
        public string IsSync { get; set; }
        public string CurrentPage { get; set; }
        /// <summary>
        /// SearchIncomplete lists only rows whose value is 'I'.
        /// </summary>
        public string CurrentStatus { get; set; }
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
    
    public class PatientMasterDatabase
    {
        SQLiteConnection conn;

        public PatientMasterDatabase()
        {
            conn = DependencyService.Get<ISQLite>().GetConnection();
            conn.CreateTable<PatientMaster>();
        }

        /// <summary>
        /// Runs the caller's SQL as written, with no bound arguments.
        /// </summary>
        public IEnumerable<PatientMaster> GetPatientMaster(string Queryhere)
        {
            return conn.Query<PatientMaster>(Queryhere);
        }

        /// <summary>
        /// Lists in-progress forms that are not marked synced; IFNULL makes a NULL IsSync count as
        /// unsynced. SearchedText is bound to all seven LIKE placeholders, so without % wildcards
        /// it must match a whole field. With "%ram%", a PatientName of "Ramesh" matches, because
        /// SQLite LIKE ignores ASCII case. FormID is text, so the descending sort compares
        /// characters: "9" comes before "10".
        /// </summary>
        public IEnumerable<PatientMaster> SearchIncomplete(string SearchedText)
        {
            // Cell4 becomes 'true' for a repeated sample. Cell5 carries a colour: '#FF4500' when
            // IsSync is 'M', otherwise 'White' when ForeignTravel holds no kit id and '#dcf2e0'
            // when it does.
            return conn.Query<PatientMaster>("Select *,(case when RepeatedSample = '1' then 'true' else 'false' end)Cell4,(case IsSync when 'M' then '#FF4500' else (case IFNULL(ForeignTravel,'') when '' then 'White' else '#dcf2e0' end)end)Cell5 from patientmaster where CurrentStatus = 'I' and IFNULL(IsSync,'') != 'S' and(FormID like ? or PatientName like ? or Mobile like ? or Gender like ? or VillageTown like ? or ICMRID like ? or DALRIVEXPatientID like ?) order by FormID DESC", SearchedText, SearchedText, SearchedText, SearchedText, SearchedText, SearchedText, SearchedText);
        }
        
        /// <summary>
        /// Builds display text for one form by replacing each coded column, under its own name,
        /// with a label or lookup. Subqueries read LabList, RATKittype, RATResultType, CountryList,
        /// DistrictMaster, StateMaster and CategoryMaster, so those tables must exist, and a code
        /// with no match comes back NULL. A NULL ForeignTravel gives the RT-PCR caption in Cell5
        /// and 'False' in Cell6. Cell1 is 'true' only for a non-'IN' nationality, and a NULL
        /// nationality gives 'false'. Cell3 and Cell4 report whether HospDate is set.
        /// </summary>
        public IEnumerable<PatientMaster> GetPreview(string formid)
        {
            // LabCode becomes "code - LabName", but a LabCode with no LabList row makes the whole
            // text NULL, because || with NULL yields NULL. Age falls back from years to months to
            // days: AgeYear '0' with AgeMonths '3' gives "3 Months", and both '0' with
            // HealthWorker '12' gives "12 Days". Symptoms stored as 'Y' or 'F' and conditions
            // stored as '1' become 'true', and anything else becomes ''. The first symptom stored
            // as 'F', checked from ChestPain onward, is also named in text.
            return conn.Query<PatientMaster>("select   *,(case ifnull(Extra5,'') when 'U' then 'Urban' when 'R' then 'Rural' else ifnull(Extra5,'') END)Extra5,(LabCode||' - '|| (SELECT LabName from LabList where LabList.LabCode = PatientMaster.LabCode))LabCode,(Select KitDesc from RATKittype where KitId = PatientMaster.ForeignTravel)QuarantineHomeFacility,(case when ForeignTravel ISNULL then 'TEST TYPE : RT-PCR' else 'TEST TYPE : RAPID ANTIGEN' END)Cell5,(case when ForeignTravel ISNULL then 'False' else 'true' END)Cell6,(case when PlaceOfTravel  ISNULL then 'Result Pending' else (select RATResultDesc from RATResultType where RATResultCode like PlaceOfTravel) END)PlaceOfTravel,(SELECT name from CountryList WHERE CountryList.code = PatientMaster.NationalityCountryCode)NationalityCountryCode,(SELECT DistrictName from DistrictMaster WHERE DistrictMaster.DistrictCode = PatientMaster.DistrictCode)DistrictCode,(SELECT StateName from StateMaster WHERE StateMaster.StateCode = PatientMaster.StateCode)StateCode,(SELECT StateName from StateMaster WHERE StateMaster.StateCode = PatientMaster.HospitalStateCode)HospitalStateCode,(SELECT DistrictName from DistrictMaster WHERE DistrictMaster.DistrictCode = PatientMaster.HospitalDistrictCode)HospitalDistrictCode,case when NationalityCountryCode = 'IN' then 'true' else 'false' end Cell2, case when NationalityCountryCode <> 'IN' then 'true' else 'false' end Cell1, CASE when Quatantined = '1' then  'Yes' else 'No' END Quatantined,case when RepeatedSample = '1' then 'Yes' else 'No' end RepeatedSample, CASE when MobileSelf = '1' then  'Self' else 'Family' END MobileSelf ,case OTHSpeciman when 'G' then 'Generated but skipped' when 'S' then 'Skipped' when 'V' then 'OTP Confirmed' when 'R' then 'NA (Repeated Sample)' end OTHSpeciman, CASE when SetuApp = '1' then  'Yes' else 'No' END SetuApp,CASE Gender when  'M' then  'Male' when 'F' then 'Female' else 'Other' END Gender,case when IFNULL(AgeYear,'0') ='0' then  (case when IFNULL(AgeMonths,'0') ='0' then ifnull(HealthWorker,'') ||  ' Days' else ifnull(AgeMonths,'') ||  ' Months' END)  else ifnull(AgeYear,'') || ' Years'   END AgeYear,CASE when ChronicLung = '1' then  'true' else '' END ChronicLung,CASE when ChronicLever = '1' then  'true' else '' END ChronicLever,CASE when Malignancy = '1' then  'true' else '' END Malignancy,CASE when Diabetes = '1' then  'true' else '' END Diabetes,CASE when HeartDisease = '1' then  'true' else '' END HeartDisease,CASE when Hypertension = '1' then  'true' else '' END Hypertension,CASE when ChronicRenal = '1' then  'true' else '' END ChronicRenal,CASE ImmunoCompCond when '1' then  'Yes' else 'No' END ImmunoCompCond,CASE ChestPain when  'Y' then  'true' when 'F' then 'true' else '' END ChestPain,CASE Cough when  'Y' then  'true' when 'F' then 'true' else '' END Cough,CASE Breathless when  'Y' then  'true' when 'F' then 'true' else '' END Breathless,CASE SoreThroat when  'Y' then  'true' when 'F' then 'true' else '' END SoreThroat,CASE Sputum when  'Y' then  'true' when 'F' then 'true' else '' END Sputum,CASE Diarrhea when  'Y' then  'true' when 'F' then 'true' else '' END Diarrhea,CASE Nausea when  'Y' then  'true' when 'F' then 'true' else '' END Nausea,CASE AbdoPain when  'Y' then  'true' when 'F' then 'true' else '' END AbdoPain,CASE Vomit when  'Y' then  'true' when 'F' then 'true' else '' END Vomit,CASE Hemoptysis when  'Y' then  'true' when 'F' then 'true' else '' END Hemoptysis,CASE NasalDischarge when  'Y' then  'true' when 'F' then 'true' else '' END  NasalDischarge,CASE FeverEval when  'Y' then  'true' when 'F' then 'true' else '' END FeverEval,CASE BodyAche when  'Y' then  'true' when 'F' then 'true' else '' END BodyAche,CASE when ChestPain = 'F' then 'Chest pain'  when Cough = 'F' then 'Cough' when Breathless = 'F' then 'Breathlessness' when SoreThroat = 'F' then 'Sore throat' when Sputum = 'F' then 'Sputum' when Diarrhea = 'F' then 'Diarrhoea'  when Nausea = 'F' then 'Nausea' when AbdoPain = 'F' then 'Abdominal Pain' when Vomit = 'F' then 'Vomiting' when Hemoptysis = 'F' then 'Haemoptysis' when NasalDischarge = 'F' then 'Nasal discharge' when FeverEval = 'F' then 'Fever at evalucation' END  Cell2,case when HospDate ISNULL then 'false' else 'true'END Cell3,case when HospDate ISNULL then 'No' else 'Yes'END Cell4,(case PatientCategory when '8' then  'Other : '|| ifnull(OTHSpecimanLabelNo,'') else  (select PatCatDesc from CategoryMaster where PatCatCode = PatientCategory) END)PatientCategory from PatientMaster where FormID = ?", formid);
        }

        /// <summary>
        /// Inserts the whole object. A FormID that is already present makes Insert throw instead of
        /// replacing the row.
        /// </summary>
        public string AddPatientMaster(PatientMaster row)
        {
            conn.Insert(row);
            return "success";

        }

        public string DeletePatientMaster()
        {
            conn.Query<PatientMaster>("delete from PatientMaster");
            return "success";
        }

        /// <summary>
        /// Runs any statement and discards the rows it returns.
        /// </summary>
        public string Custom(string query)
        {
            conn.Query<PatientMaster>(query);
            return "success";
        }

        /// <summary>
        /// Binds the array values to the ? placeholders from left to right.
        /// </summary>
        public string CustomComesFrom(string query, string[] array)
        {
            conn.Query<PatientMaster>(query, array);
            return "success";
        }

        /// <summary>
        /// FormID is the key, so this removes at most one row.
        /// </summary>
        public string DeleteFormID(string formID)
        {
            conn.Query<PatientMaster>("delete from PatientMaster where FormID = ?", formID);
            return "success";
        }

        /// <summary>
        /// Keeps only forms whose SenderMobile equals Phone and deletes the rest. A row with a NULL
        /// SenderMobile survives, because NULL &lt;&gt; Phone is not true in SQL.
        /// </summary>
        public string DeleteByPhoneNo(string Phone)
        {
            conn.Query<PatientMaster>("delete from PatientMaster where SenderMobile <> ?", Phone);
            return "success";
        }

        /// <summary>
        /// This is the same pass-through as CustomComesFrom; the statement is not limited to
        /// updates.
        /// </summary>
        public string UpdateFormID(string query, string[] array)
        {
            conn.Query<PatientMaster>(query, array);
            return "success";
        }

        /// <summary>
        /// Returns zero or one row, since FormID is the key. Columns come back as stored, not
        /// decoded as in GetPreview.
        /// </summary>
        public IEnumerable<PatientMaster> GetDataByFormID(string formID)
        {
            return conn.Query<PatientMaster>("Select * from PatientMaster where FormID = ?", formID);
        }

        /// <summary>
        /// Arguments bind in SET order, which is why AgeDays lands in HealthWorker. Reordering
        /// either the parameters or the placeholders shifts values into other columns. An unknown
        /// FormID changes nothing and still returns "success".
        /// </summary>
        public string UpdatePatientRecord(string MobileSelf, string NationalityCountryCode, string Quatantined, string Gender, string AgeYear, string AgeMonths, string AgeDays, string PatientAadhaarNo, string PatientPassportNo, string PatientEmail, string DistrictCode, string VillageTown, string PatientPinCode, string PatientAddress, string SetuApp, string StateCode, string FormID)
        {
            conn.Query<PatientMaster>("update PatientMaster set MobileSelf = ?,NationalityCountryCode = ?,Quatantined = ?,Gender = ?,AgeYear = ?,AgeMonths = ?,HealthWorker = ?,PatientAadhaarNo = ?,PatientPassportNo = ?,PatientEmail = ?,DistrictCode = ?,VillageTown = ?,PatientPinCode = ?,PatientAddress = ?,SetuApp = ?,StateCode=? where FormID = ?", MobileSelf, NationalityCountryCode, Quatantined, Gender, AgeYear, AgeMonths, AgeDays, PatientAadhaarNo, PatientPassportNo, PatientEmail, DistrictCode, VillageTown, PatientPinCode, PatientAddress, SetuApp, StateCode, FormID);
            return "success";
        }

        /// <summary>
        /// Overwrites all ten specimen date and label columns of one form, so a null argument
        /// clears the stored value.
        /// </summary>
        public string UpdateSpecimenInfo(string BALDate, string BALLabelNo, string TSDate, string TSLabelNo, string EDTADate, string EDTALabelNo, string ACSERADate, string ACSERALabel, string COVSERADate, string COVSERALabel, string FormID)
        {
            conn.Query<PatientMaster>("update PatientMaster set BALDate = ?,BALLabelNo = ?,TSDate = ?,TSLabelNo = ?,EDTADate = ?,EDTALabelNo = ?,ACSERADate = ?,ACSERALabel = ?,COVSERADate = ?,COVSERALabel = ? where FormID = ?", BALDate, BALLabelNo, TSDate, TSLabelNo, EDTADate, EDTALabelNo, ACSERADate, ACSERALabel, COVSERADate, COVSERALabel, FormID);
            return "success";
        }

        /// <summary>
        /// patientCategoryOther goes into OTHSpecimanLabelNo, which GetPreview shows only when
        /// PatientCategory is '8'.
        /// </summary>
        public string UpdatePatientCategory(string PatientCategory,string patientCategoryOther, string FormID)
        {
            conn.Query<PatientMaster>("update PatientMaster set PatientCategory = ?,OTHSpecimanLabelNo=? where FormID = ?", PatientCategory, patientCategoryOther, FormID);
            return "success";
        }

        /// <summary>
        /// GetPreview treats 'Y' and 'F' as present. An 'F' also lets that symptom be the one named
        /// in the preview text, taken in a fixed order that starts at ChestPain.
        /// </summary>
        public string UpdateClinicalSymptoms(string SymptomDate, string Cough, string Breathless, string SoreThroat, string Sputum, string Diarrhea, string Nausea, string BodyAche, string ChestPain, string AbdoPain, string Vomit, string Hemoptysis, string NasalDischarge, string FeverEval, string FormID)
        {
            conn.Query<PatientMaster>("update PatientMaster set SymptomDate = ?, Cough = ?, Breathless = ?, SoreThroat = ?, Sputum = ?, Diarrhea = ?, Nausea = ?, BodyAche = ?, ChestPain = ?, AbdoPain = ?, Vomit = ?, Hemoptysis = ?, NasalDischarge = ?, FeverEval = ?  where FormID = ?", SymptomDate, Cough, Breathless, SoreThroat, Sputum, Diarrhea, Nausea, BodyAche, ChestPain, AbdoPain, Vomit, Hemoptysis, NasalDischarge, FeverEval, FormID);
            return "success";
        }

        /// <summary>
        /// GetPreview reads '1' as present in each condition column, except ImmunoCompCond, which
        /// it shows as Yes or No.
        /// </summary>
        public string UpdateMedicalConditions(string ChronicLung, string ChronicRenal, string ChronicLever, string Malignancy, string Diabetes, string HeartDisease, string Hypertension, string ImmunoCompCond, string OtherCondition, string FormID)
        {
            conn.Query<PatientMaster>("update PatientMaster set ChronicLung = ?,ChronicRenal = ?,ChronicLever = ?,Malignancy = ?,Diabetes = ?,HeartDisease = ?,Hypertension = ?,ImmunoCompCond = ?,OtherCondition = ? where FormID = ?", ChronicLung, ChronicRenal, ChronicLever, Malignancy, Diabetes, HeartDisease, Hypertension, ImmunoCompCond, OtherCondition, FormID);
            return "success";
        }

        /// <summary>
        /// Besides the hospital fields, the rapid-test arguments go into other-named columns:
        /// hospid into RespIllness, KitName into QuarantineHomeFacility and KitID into
        /// ForeignTravel. SampleID goes into NameOfConfirmedPatient, RATPatientID into
        /// DALRIVEXPatientID, Result into PlaceOfTravel, DateAndTimeOfEntry into
        /// ContactPositivePatient and TestType into CurrentPage. Binding order alone sets this
        /// mapping, so the parameter list and the SET list must change together.
        /// </summary>
        public string UpdateHospitalisationDetails(string hospid, string HospDate, string DoctorName, string DoctorMobile, string DoctorEmail, string HospitalStateCode, string HospitalDistrictCode, string HospitalNameAddress, string LabCode, string IsSync, string KitName, string KitID, string SampleID, string RATPatientID, string Result, string DateAndTimeOfEntry, string TestType, string FormID)
        {
            conn.Query<PatientMaster>("update PatientMaster set RespIllness = ?,HospDate = ?, DoctorName = ?, DoctorMobile = ?, DoctorEmail = ?, HospitalStateCode = ?, HospitalDistrictCode = ?, HospitalNameAddress = ?, LabCode = ?,IsSync = ?,QuarantineHomeFacility = ?,ForeignTravel = ?,NameOfConfirmedPatient=?,DALRIVEXPatientID=?,PlaceOfTravel=?,ContactPositivePatient=?,CurrentPage=? where FormID = ?", hospid, HospDate, DoctorName, DoctorMobile, DoctorEmail, HospitalStateCode, HospitalDistrictCode, HospitalNameAddress, LabCode, IsSync, KitName, KitID, SampleID, RATPatientID, Result, DateAndTimeOfEntry, TestType, FormID);
            return "success";
        }
    }
}
