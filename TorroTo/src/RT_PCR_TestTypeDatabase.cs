/*
 * Wraps a SQLite table of test types. The constructor opens a connection and creates the table if
 * it is missing. The two Get overloads run SELECT text written by the caller, with or without
 * bound parameters. The remaining methods add rows, clear the table or reseed it.
 */
using SQLite;
using Xamarin.Forms;
using System.Linq;

namespace TorroTo
{
    /// <summary>
    /// Test type lookup; InsertRT_PCR_TestType seeds it with fixed rows so the picker works offline.
    /// </summary>
    public class RT_PCR_TestTypeDatabase
    {
        SQLiteConnection conn;
        public RT_PCR_TestTypeDatabase()
        {
            conn = DependencyService.Get<ISQLite>().GetConnection();
            conn.CreateTable<RT_PCR_TestType>();
        }
        public System.Collections.Generic.IEnumerable<RT_PCR_TestType> GetRT_PCR_TestType(string Querryhere, string[] array)
        {
            return (conn.Query<RT_PCR_TestType>(Querryhere, array)).ToList();
        }
        public System.Collections.Generic.IEnumerable<RT_PCR_TestType> GetRT_PCR_TestType(string Querryhere)
        {
            return (conn.Query<RT_PCR_TestType>(Querryhere)).ToList();
        }

        public string AddRT_PCR_TestType(RT_PCR_TestType row)
        {
            conn.Insert(row);
            return "success";
        }

        public string DeleteRT_PCR_TestType()
        {
            conn.Query<RT_PCR_TestType>("delete from RT_PCR_TestType");
            return "success";
        }

        public string CustomRT_PCR_TestType(string query)
        {
            // Any exception from the statement is swallowed here, and the caller gets "suc"
            // instead of "success". Callers must compare the returned string to tell a failed
            // statement from one that ran.
            try
            {
                conn.Query<RT_PCR_TestType>(query);
                return "success";
            }
            catch
            {
                return "suc";
            }
        }
        public string InsertRT_PCR_TestType()
        {
            // Clearing first stops repeated calls from stacking duplicate rows. Afterwards the
            // table holds exactly two rows, with TestTypeId '0' and '1'.
            conn.Query<RT_PCR_TestType>("delete from RT_PCR_TestType");
            conn.Query<RT_PCR_TestType>("INSERT INTO 'RT_PCR_TestType' ('TestTypeId','TestTypeName','Call1','Call2','Call3','Call4','Call5','Call6','Call7','Call8','Call9','Call10','Call11') VALUES ('0','RT-PCR',NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL),('1', 'Rapid Antigen', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL)");
            return "success";
        }
    }
}
