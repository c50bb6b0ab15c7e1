/*
 * Stores OptionalLogics records in a table the constructor creates on the ISQLite connection when
 * absent. Each record holds an integer count, a colour text and eleven text slots. Reads go
 * through caller SQL in GetOptionalLogics. Writes go through Insert, a full delete or Custom, and
 * each returns "success".
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;
using Xamarin.Forms;

namespace TorroTo
{
    public class OptionalLogics
    {
        public int AssignedIncompleteCount { get; set; }
        public string AssignedIncompleteColor { get; set; }
        public string Call1 { get; set; }
        public string Call2 { get; set; }
        public string Call3 { get; set; }
        public string Call4 { get; set; }
        public string Call5 { get; set; }
        public string Call6 { get; set; }
        public string Call7 { get; set; }
        public string Call8 { get; set; }
        public string Call9 { get; set; }
        public string Call10 { get; set; }
        public string Call11 { get; set; }
    }
    
    public class OptionalLogicsDatabase
    {
        SQLiteConnection conn;

        public OptionalLogicsDatabase()
        {
            conn = DependencyService.Get<ISQLite>().GetConnection();
            conn.CreateTable<OptionalLogics>();
        }

        /// <summary>
        /// The query runs as given, and result columns map to properties by name.
        /// </summary>
        public IEnumerable<OptionalLogics> GetOptionalLogics(string Queryhere)
        {
            return conn.Query<OptionalLogics>(Queryhere);
        }

        public string AddOptionalLogics(OptionalLogics row)
        {
            conn.Insert(row);
            return "success";
        }

        /// <summary>
        /// Removes every row, so the next Insert starts from an empty table.
        /// </summary>
        public string DeleteOptionalLogics()
        {
            conn.Query<OptionalLogics>("delete from OptionalLogics");
            return "success";
        }

        /// <summary>
        /// Any statement runs here; rows it returns are discarded.
        /// </summary>
        public string Custom(string query)
        {
            conn.Query<OptionalLogics>(query);
            return "success";
        }
    }
}
