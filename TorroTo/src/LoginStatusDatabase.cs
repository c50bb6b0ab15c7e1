/*
 * Keeps the signed-in user's session details in a LoginStatus table and gives raw SQL access to
 * it. The constructor takes the connection from the platform ISQLite service and creates the table
 * when absent. Every later call sends SQL through that same connection. Reads return mapped rows,
 * and writes return "success", so failures surface only as exceptions from the SQLite library.
 * DropAllTables also clears tables that belong to the other database classes sharing this
 * connection.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;
using Xamarin.Forms;

namespace TorroTo
{
    /// <summary>
    /// Every column is text and none is a key, so inserting the same values twice stores two rows.
    /// </summary>
    public class LoginStatus
    {
        public string PersonStatus { get; set; }
        public string MessageStatus { get; set; }
        public string PersonName { get; set; }
        public string CCID { get; set; }
        public string StateCode { get; set; }
        public string DistrictCode { get; set; }
        public string PinCode { get; set; }
        public string CCName { get; set; }
        public string CCType { get; set; }
        public string LabTestID { get; set; }
        public string LoginPhoneNo { get; set; }
        public string OTP { get; set; }
        public string AutoLogin_Status { get; set; }
        public string EULA_Status { get; set; }
    }
    
    public class LoginStatusDatabase
    {
        SQLiteConnection conn;

        public LoginStatusDatabase()
        {
            conn = DependencyService.Get<ISQLite>().GetConnection();
            conn.CreateTable<LoginStatus>();
        }

        /// <summary>
        /// The query runs exactly as passed, with no bound arguments. Result columns are matched to
        /// LoginStatus properties by name.
        /// </summary>
        public IEnumerable<LoginStatus> GetLoginStatus(string Querryhere)
        {
            return conn.Query<LoginStatus>(Querryhere);
        }

        public string AddLoginStatus(LoginStatus row)
        {
            conn.Insert(row);
            return "success";
        }

        /// <summary>
        /// Empties the table but keeps its definition, unlike DropAllTables.
        /// </summary>
        public string DeleteLoginStatus()
        {
            conn.Query<LoginStatus>("delete from LoginStatus");
            return "success";
        }

        /// <summary>
        /// Drops eighteen tables, this one included, one statement at a time in the listed order.
        /// SQLite compares table names without regard to case, so labList names the LabList table.
        /// </summary>
        public string DropAllTables()
        {
            conn.Query<LoginStatus>("Drop Table LoginStatus");
            conn.Query<LoginStatus>("Drop Table stateMaster");
            conn.Query<LoginStatus>("Drop Table DistrictMaster");
            conn.Query<LoginStatus>("Drop Table CountryList");
            conn.Query<LoginStatus>("Drop Table labList");
            conn.Query<LoginStatus>("Drop Table rATResultType");
            conn.Query<LoginStatus>("Drop Table rATKitType");
            conn.Query<LoginStatus>("Drop Table categoryMaster");
            conn.Query<LoginStatus>("Drop Table ExceptionLogs");
            conn.Query<LoginStatus>("Drop Table rT_PCR_TestType");
            conn.Query<LoginStatus>("Drop Table occupationMaster");
            conn.Query<LoginStatus>("Drop Table zoneMaster");
            conn.Query<LoginStatus>("Drop Table specimenMaster");
            conn.Query<LoginStatus>("Drop Table medicalConditions");
            conn.Query<LoginStatus>("Drop Table clinicalSymptom");
            conn.Query<LoginStatus>("Drop Table sampleCollectedFrom");
            conn.Query<LoginStatus>("Drop Table travelModeMasters");
            conn.Query<LoginStatus>("Drop Table vaccineTypeMaster");
            return "success";
        }

        /// <summary>
        /// Runs any statement and discards whatever rows it returns.
        /// </summary>
        public string Custom(string query)
        {
            conn.Query<LoginStatus>(query);
            return "success";
        }
    }
}
