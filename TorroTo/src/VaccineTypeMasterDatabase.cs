/*
 * Keeps the list of vaccine types in a SQLite table. INSERTVaccineTypeMaster replaces it with a
 * fixed two-row set. The other methods run caller SQL, add rows or clear the table.
 */
using SQLite;
using Xamarin.Forms;
using System.Linq;

namespace TorroTo
{
    public class VaccineTypeMasterDatabase
    {
        SQLiteConnection conn;
        public VaccineTypeMasterDatabase()
        {
            conn = DependencyService.Get<ISQLite>().GetConnection();
            conn.CreateTable<VaccineTypeMaster>();
        }
        public System.Collections.Generic.IEnumerable<VaccineTypeMaster> GetVaccineTypeMaster(string Querryhere, string[] array)
        {
            // Values in the array bind in order to the ? placeholders of the query.
            return (conn.Query<VaccineTypeMaster>(Querryhere, array)).ToList();
        }
        /// <summary>
        /// Same as the overload above but binds no parameters, so the query must be complete
        /// text.
        /// </summary>
        public System.Collections.Generic.IEnumerable<VaccineTypeMaster> GetVaccineTypeMaster(string Querryhere)
        {
            return (conn.Query<VaccineTypeMaster>(Querryhere)).ToList();
        }
        public string AddVaccineTypeMaster(VaccineTypeMaster row)
        {
            conn.Insert(row);
            return "success";
        }
        public string DeleteVaccineTypeMaster()
        {
            conn.Query<VaccineTypeMaster>("delete from VaccineTypeMaster");
            return "success";
        }
        public string customVaccineTypeMaster(string query)
        {
            // Exceptions from the statement propagate, and the method never returns anything but
            // "success".
            conn.Query<VaccineTypeMaster>(query);
            return "success";
        }
        public string INSERTVaccineTypeMaster()
        {
            conn.Query<VaccineTypeMaster>("delete from VaccineTypeMaster");
            // Both seed rows carry the same MinDate, stored as day-month-year text, and a DayDiff
            // of '28' stored as text. Date comparisons or arithmetic therefore need parsing in
            // code rather than plain SQL ordering.
            conn.Query<VaccineTypeMaster>("INSERT INTO 'VaccineTypeMaster' ('VaccineCode','VaccineName','MinDate','DayDiff','Extra1','Extra2','Extra3','Extra4') VALUES ('1','Covaxin','16-01-2021','28',NULL,NULL,NULL,NULL),('2', 'Covishield', '16-01-2021', '28', NULL, NULL, NULL, NULL);");
            return "success";
        }
    }
}
