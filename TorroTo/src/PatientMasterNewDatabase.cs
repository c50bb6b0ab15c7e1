/*
 * Stores patient sample forms in the PatientMasterNew table of a local SQLite database and reads
 * them back for listing, editing and preview. The constructor gets a connection from the
 * platform's ISQLite service and creates the table, and every other method relies on that
 * connection. Edits are split into section-sized update methods, each rewriting one group of
 * columns for a single FormID. GetPreview joins the stored codes against lookup tables, RATKitType
 * and RATResultType among them, to turn them into readable text. Write methods return the fixed
 * string "success" whatever they changed, including when no row matched.
 */
using System.Collections.Generic;
using SQLite;
using System.Linq;
using Xamarin.Forms;
namespace TorroTo
{
    public class PatientMasterNewDatabase
    {
        /// <summary>
        /// Set once in the constructor and used by every method of the instance.
        /// </summary>
        SQLiteConnection conn;
        public PatientMasterNewDatabase()
        {
            // The connection comes from whichever ISQLite implementation the platform registered
            // with DependencyService. CreateTable builds PatientMasterNew from the model if it is
            // missing, so the statements below do not fail on a fresh database.
            conn = DependencyService.Get<ISQLite>().GetConnection();
            conn.CreateTable<PatientMasterNew>();
        }
        /// <summary>
        /// Runs the caller's SQL unchanged and fills PatientMasterNew objects by matching result
        /// column names to property names.
        /// </summary>
        public IEnumerable<PatientMasterNew> GetPatientMasterNew(string Queryhere)
        {
            return (from t in conn.Query<PatientMasterNew>(Queryhere) select t).ToList();
        }
        /// <summary>
        /// Lists incomplete forms (CurrentStatus 'I') that are not marked 'S' in IsSync; a NULL
        /// IsSync is read as '' and therefore included. The same SearchedText is bound to all six
        /// LIKE placeholders, so the caller supplies any wildcards: "%98%" matches a form whose
        /// FormID, name, mobile, gender or either ICMR id contains 98. Without a % only whole
        /// values match. Extra4 is overwritten with 'true' when RepeatedSample is '1', else
        /// 'false'. Extra5 is overwritten with a colour: '#FF4500' when IsSync is 'M'; otherwise
        /// 'White' when TestTypeCode is NULL or '0', else '#dcf2e0'.
        /// </summary>
        public IEnumerable<PatientMasterNew> SearchIncomplete(string SearchedText)
        {
            return (from t in conn.Query<PatientMasterNew>(@"Select *,(case when RepeatedSample = '1' then 'true' else 'false' end)Extra4,(case IsSync when 'M' then '#FF4500' else (case IFNULL(TestTypeCode,'0') when '0' then 'White' else '#dcf2e0' end)end)Extra5 from patientmasterNew where CurrentStatus = 'I' and IFNULL(IsSync,'') != 'S' and(FormID like ? or PatientName like ? or Mobile like ? or Gender like ?  or ICMRID like ? or ICMRPatientID like ?) order by FormID DESC", SearchedText, SearchedText, SearchedText, SearchedText, SearchedText, SearchedText) select t).ToList();
           
        }
        /// <summary>
        /// Builds one display-ready row for a FormID, reusing columns to carry text. clinical,
        /// preexisting and SpecimenCode are pasted into IN lists rather than bound, so each must
        /// already be a valid SQL list such as 1,3; only formid is a parameter. Age shows the first
        /// non-'0' unit: AgeDays '5' gives "5 Days", while days and months both '0' with AgeYear
        /// '40' give "40 Years". Extra17 and Extra16 take the first non-NULL date and label in the
        /// order TS, NS, BAL, ETA, NPS.
        /// </summary>
        public IEnumerable<PatientMasterNew> GetPreview(string formid,string clinical,string preexisting,string SpecimenCode)
        {
            // RepeatedSample NULL, '0' or '' shows 'Yes', anything else 'No', and PatientID is
            // kept only when RepeatedSample is NULL or 'false'. Gender other than M or F shows
            // 'Transgender'. A NULL Is_Hospitalized counts as '1', giving 'No' and Extra20
            // 'false'. PatientSampleZone '0' or NULL gives Extra15 'true' and Extra18 'false'; '1'
            // reverses them, and any other value leaves both NULL. Extra5 expands the U/R/T area
            // code, and Extra1 and Extra6 become Yes/No. Lookups with no match yield NULL.
            return (from t in conn.Query<PatientMasterNew> (@"select (case ifnull(Extra5,'NA') when 'U' then 'Urban' when 'R' then 'Rural' when 'T' then 'Tribal' else ifnull(Extra5,'NA') end)Extra5, CASE  ifnull(RepeatedSample,'0' ) when '0' then 'Yes' when '' then 'Yes' else 'No' end RepeatedSample, CASE  ifnull(RepeatedSample,'false' ) when 'false' then PatientID end PatientID,  FormID,PatientName,PatientFatherName, case ifnull(MobileSelf,'1') when '1' then 'Patient' else 'Family' END MobileSelf, (case  when AgeDays <> '0' then (AgeDays||' Days' ) when AgeMonths <> '0' then (AgeMonths || ' Months' ) else (AgeYear ||' Years' ) END)AgeYear, (case Gender when 'M' then 'Male' when 'F' then 'Female' else 'Transgender' END)Gender,Mobile,(SELECT OccupationDesc from OccupationMaster where OccupationCode in (select PatientMasterNew.OccupationCode ))OccupationCode, (select group_concat(SpecimenDesc) from SpecimenMaster where SpecimenCode in ("+ SpecimenCode + "))SpecimenCode, (case when TSDate NOTNULL then TSDate when  NSDate NOTNULL then NSDate when BALDate NOTNULL then BALDate when ETADate NOTNULL then ETADate  when NPSDate NOTNULL then NPSDate end)Extra17,(case when TSLabel NOTNULL then TSLabel when  NSLabel NOTNULL then NSLabel when BALLabel NOTNULL then BALLabel when ETALabel NOTNULL then ETALabel  when NPSLabel NOTNULL then NPSLabel end)Extra16,(SELECT name from CountryList where code in (select PatientMasterNew.NationalityCountryCode))NationalityCountryCode,PatientAddress,(case ifnull(SetuApp,'' ) when '' then '' when '1' then 'Yes' when '0' then 'No' else SetuApp end)SetuApp,PatientPinCode,(select DistrictName from DistrictMaster where DistrictCode in (select PatientMasterNew.DistrictCode))DistrictCode,(select StateName from StateMaster where StateCode in (select PatientMasterNew.StateCode))StateCode,PatientAadhaarNo,PatientPassportNo,TSDate,TSLabel,NSDate,NSLabel,BALDate,BALLabel,ETADate,ETALabel,NPSDate,NPSLabel,(case ModeOfTravelCode when '0' then 'Public' when '1' then 'Private' else 'Not Applicable' END)ModeOfTravelCode,(select T_Desc from TravelModeMasters where T_Type_Code in (select PatientMasterNew.ModeOfTravelCode) and T_Code in (select PatientMasterNew.SelectedModeOfTravelCode))SelectedModeOfTravelCode,(case ifnull(PatientSignCode,'0') when '0' then 'Asymptomatic' else 'Symptomatic' END)PatientSignCode,(case ifnull(ContactLabPositivePatient,'9') when '0' then 'No' when '1' then 'Yes' end)ContactLabPositivePatient,(select SampleCollectedFrom.CollectionPointDesc FROM SampleCollectedFrom where SampleCollectedFrom.CollectionPointCode in (PatientMasterNew.SampleCollectedFromCode))SampleCollectedFromCode ,(select group_concat(ClinicalSymptom.SymptomDesc) from ClinicalSymptom where ClinicalSymptom.SymptomCode in (" + clinical + "))ClinicalSymptoms,ClinicalSymptoms_Others,ClinicalSymptoms_Onset_Date,PreExistingConditions_Others,(select group_concat(MedicalConditionDesc) from MedicalConditions where MedicalConditionCode in (" + preexisting + @"))PreExistingConditions,case ifnull(Is_Hospitalized,'1') when '1' then 'No' else 'Yes' END Is_Hospitalized,case ifnull(Is_Hospitalized,'1') when '1' then 'false' else 'true' END Extra20,(select VaccineTypeMaster.VaccineName from VaccineTypeMaster where VaccineTypeMaster.VaccineCode in (select PatientMasterNew.Extra2))Extra2,(case ifnull(Extra1,'') when '' then '' when '0' then 'No' when '1' then 'Yes' end)Extra1,Extra3,Extra4, (case ifnull(Extra6,'') when '' then '' when '0' then 'No' when '1' then 'Yes' end)Extra6,Extra7,(case ifnull(PatientSampleZone,'0') when '0' then 'true' when '1' then 'false' END)Extra15, (case ifnull(PatientSampleZone,'0') when '0' then 'false' when '1' then 'true' END)Extra18,(select RT_PCR_TestType.TestTypeName from RT_PCR_TestType where RT_PCR_TestType.TestTypeId in (select PatientMasterNew.TestTypeCode))TestTypeCode,case TestTypeCode when '1' then 'true' else 'false' END Extra19, (select LabList.LabName from LabList WHERE LabList.LabCode in (select PatientMasterNew.LabCode))LabCode,HospID,(select StateMaster.StateName from StateMaster where StateMaster.StateCode in (Hosp_StateCode))Hosp_StateCode,(select DistrictMaster.DistrictName from DistrictMaster where DistrictMaster.DistrictCode in (Hosp_DistrictCode))Hosp_DistrictCode,Hosp_Date,Hosp_Name,(select RATKitType.KitDesc from RATKitType where RATKitType.KitId in (RAT_KitCode))RAT_KitCode,RAT_SampleID,RAT_PatientID,(select RATResultType.RATResultDesc from RATResultType where RATResultType.RATResultCode in (RAT_Result))RAT_Result,RAT_Date_Time,( select CategoryMaster.PatCatDesc from CategoryMaster where CategoryMaster.PatCatCode in (select PatientMasterNew.PatientCategory))PatientCategory  from PatientMasterNew where FormID = ?", formid) select t).ToList();
        }
        /// <summary>
        /// Inserts one new row built from the object's properties.
        /// </summary>
        public string AddPatientMasterNew(PatientMasterNew row)
        {
            conn.Insert(row);
            return "success";
        }
        /// <summary>
        /// Removes every row in the table.
        /// </summary>
        public string DeletePatientMasterNew()
        {
            conn.Query<PatientMasterNew>("delete from PatientMasterNew");
            return "success";
        }
        /// <summary>
        /// Executes any statement with no parameters; the mapped result is discarded.
        /// </summary>
        public string Custom(string query)
        {
            conn.Query<PatientMasterNew>(query);
            return "success";
        }
        /// <summary>
        /// Binds the array elements to the statement's ? placeholders in order.
        /// </summary>
        public string CustomComesFrom(string query ,string [] array)
        {
            conn.Query<PatientMasterNew>(query,array);
            return "success";
        }
        /// <summary>
        /// Removes the rows for one form; a FormID that matches nothing removes nothing.
        /// </summary>
        public string DeleteFormID(string formID)
        {
            conn.Query<PatientMasterNew>("delete from PatientMasterNew where FormID = ?", formID);
            return "success";
        }
        /// <summary>
        /// Keeps only the forms sent from Phone and deletes all others. Rows with a NULL
        /// SenderMobile survive, because NULL &lt;&gt; value is not true in SQL.
        /// </summary>
        public string DeleteByPhoneNo(string Phone)
        {
            conn.Query<PatientMasterNew>("delete from PatientMasterNew where SenderMobile <> ?", Phone);
            return "success";
        }
        /// <summary>
        /// With params, callers can list the values inline instead of building an array.
        /// </summary>
        public string UpdateFormID(string query, params string[] array)
        {
            conn.Query<PatientMasterNew>(query, array);
            return "success";
        }
        /// <summary>
        /// Returns raw columns; the list is empty for an unknown FormID.
        /// </summary>
        public IEnumerable<PatientMasterNew> GetDataByFormID(string formID)
        {
            return (from t in conn.Query<PatientMasterNew>(@"Select * from PatientMasterNew where FormID = ?", formID) select t).ToList();
        }
        /// <summary>
        /// Saves the personal details section. Values bind positionally, so the argument order must
        /// follow the SET list. AreaType goes into Extra5, receivedvaccine into Extra1,
        /// typeofvaccine into Extra2, dateofdose1 and dateofdose2 into Extra3 and Extra4,
        /// hasBeneficiaryId into Extra6 and beneficiaryId into Extra7. GetPreview decodes these
        /// same columns.
        /// </summary>
        public string UpdatePatientRecord(string MobileSelf,string PatientFatherName,string NationalityCountryCode,string OccupationCode,string Gender, string AgeYear,string AgeMonths,string AgeDays,string PatientAadhaarNo, string PatientPassportNo, string DistrictCode,string PatientPinCode, string AreaType,string PatientAddress, string SetuApp, string StateCode,string receivedvaccine, string typeofvaccine, string dateofdose1,
                string dateofdose2,
               string hasBeneficiaryId,
              string beneficiaryId,string FormID)
        {
            conn.Query<PatientMasterNew>(@"update PatientMasterNew set MobileSelf = ?,PatientFatherName = ?, NationalityCountryCode = ?,OccupationCode = ?,Gender = ?,AgeYear = ?,AgeMonths = ?,AgeDays = ?,PatientAadhaarNo = ?,PatientPassportNo = ?,DistrictCode = ?,PatientPinCode = ?,Extra5 = ?, PatientAddress = ?,SetuApp = ?,StateCode=?,Extra1 = ?,Extra2 = ?,Extra3 = ?,Extra4 = ? ,Extra6 = ?,Extra7 = ? where FormID = ?"
                , MobileSelf, PatientFatherName, NationalityCountryCode, OccupationCode, Gender, AgeYear, AgeMonths, AgeDays, PatientAadhaarNo, PatientPassportNo, DistrictCode, PatientPinCode, AreaType, PatientAddress, SetuApp, StateCode, receivedvaccine, typeofvaccine, dateofdose1, dateofdose2, hasBeneficiaryId, beneficiaryId, FormID);
            return "success";
        }
        /// <summary>
        /// Saves the specimen and travel section. The trailing-underscore parameters fill
        /// ModeOfTravelCode through ContactLabPositivePatient, in that order, and FormID must come
        /// last.
        /// </summary>
        public string UpdateSpecimenInfo(string SpecimenCode, string TSDate, string TSLabel, string NSDate, string NSLabel, string BALDate,
 string BALLabel, string ETADate,
 string ETALabel, string NPSDate,
 string NPSLabel, string ModeOfTravelCode_, string SelectedModeOfTravelCode_,
 string PatientSampleZone_, string PatientSignCode_,
 string ContactLabPositivePatient_, string FormID)
        {
            conn.Query<PatientMasterNew>(@"update PatientMasterNew set SpecimenCode=?, TSDate = ?,TSLabel = ?,NSDate = ?,NSLabel = ?,BALDate = ?,BALLabel = ?,ETADate = ?,ETALabel = ?,NPSDate = ?,NPSLabel = ?,ModeOfTravelCode = ?,SelectedModeOfTravelCode=?,PatientSampleZone = ?, PatientSignCode = ?,ContactLabPositivePatient = ? where FormID = ?"
                ,SpecimenCode, TSDate, TSLabel, NSDate, NSLabel, BALDate, BALLabel, ETADate, ETALabel, NPSDate, NPSLabel, ModeOfTravelCode_, SelectedModeOfTravelCode_, PatientSampleZone_, PatientSignCode_, ContactLabPositivePatient_, FormID);
            return "success";
        }
        /// <summary>
        /// Changes only the category and leaves PatientCategory_Other as it was.
        /// </summary>
        public string UpdateForHospitalCat(string PatientCategory, string FormID)
        {
            conn.Query<PatientMasterNew>(@"update PatientMasterNew set PatientCategory = ? where FormID = ?", PatientCategory, FormID);
            return "success";
        }
        /// <summary>
        /// Sets the category and its free-text companion together.
        /// </summary>
        public string UpdatePatientCategory(string PatientCategory, string patientCategoryOther,string FormID)
        {
            conn.Query<PatientMasterNew>(@"update PatientMasterNew set PatientCategory = ?,PatientCategory_Other=? where FormID = ?", PatientCategory, patientCategoryOther, FormID);
            return "success";
        }
        /// <summary>
        /// Sets the collection point and the category in one statement for the given form.
        /// </summary>
        public string UpdateCommunity(string SampleCollectedFromCode, string PatientCategory, string FormID)
        {
            conn.Query<PatientMasterNew>(@"update PatientMasterNew set SampleCollectedFromCode = ?,  PatientCategory = ? where  FormID = ?", SampleCollectedFromCode,PatientCategory,FormID);
            return "success";
        }
        /// <summary>
        /// The parameter order is onset date, symptom codes, then free text, matching the SET list.
        /// </summary>
        public string UpdateClinicalSymptoms(string ClinicalSymptoms_Onset_Date, string Clinical_Symptoms, string ClinicalSymptoms_Others,string FormID)
        {
            conn.Query<PatientMasterNew>(@"update PatientMasterNew set ClinicalSymptoms_Onset_Date = ?, ClinicalSymptoms = ?, ClinicalSymptoms_Others = ? where  FormID = ?", ClinicalSymptoms_Onset_Date, Clinical_Symptoms, ClinicalSymptoms_Others, FormID);
            return "success";
        }
        public string UpdateMedicalConditions(string PreExistingConditions, string PreExistingConditions_Others, string FormID)
        {
            conn.Query<PatientMasterNew>(@"update PatientMasterNew set PreExistingConditions = ?,PreExistingConditions_Others = ? where FormID = ?",PreExistingConditions,PreExistingConditions_Others, FormID);
            return "success";
        }
        /// <summary>
        /// Saves hospitalisation, test type, RAT and lab fields together. Every column in the list
        /// is overwritten, so a caller filling only the RAT fields must still pass the current
        /// hospital values.
        /// </summary>
        public string UpdateHospitalisationDetails(string Is_Hospitalized, string Hosp_Date, string Hosp_StateCode, string Hosp_DistrictCode, 
string Hosp_Name, string TestTypeCode, string RAT_KitCode, string RAT_SampleID,
string RAT_PatientID, string RAT_Result, string RAT_Date_Time,
string LabCode,string FormID)
        {
            conn.Query<PatientMasterNew>(@"update PatientMasterNew set Is_Hospitalized = ?, 
Hosp_Date = ?, 
Hosp_StateCode = ?, 
Hosp_DistrictCode = ?, 
Hosp_Name = ?, 
TestTypeCode = ?,
RAT_KitCode = ?, RAT_SampleID = ?, 
RAT_PatientID = ?, 
RAT_Result = ?, 
RAT_Date_Time = ?, 
LabCode = ? where FormID = ?", Is_Hospitalized, Hosp_Date, Hosp_StateCode, Hosp_DistrictCode, Hosp_Name, TestTypeCode, RAT_KitCode, RAT_SampleID, RAT_PatientID, RAT_Result, RAT_Date_Time,LabCode, FormID);
            return "success";
        }
    }
}
