/*
 * Stores and reads exception log rows on the platform's ISQLite connection, creating the table
 * when constructed and running caller-written SQL for reads and other statements.
 */
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using SQLite;

namespace TorroTo
{
    /// <summary>
    /// Wraps the exception log table; queries come from the caller as raw SQL.
    /// </summary>
    public class ExceptionLogsDatabase
    {
        SQLiteConnection conn;
        public ExceptionLogsDatabase()
        {
            conn = DependencyService.Get<ISQLite>().GetConnection();
            conn.CreateTable<ExceptionLogs>();
        }
        public IEnumerable<ExceptionLogs> GetExceptionLogs(string Querryhere, int[] array)
        {
            // Value-type arrays can't pass as object[], so each int is boxed and bound in order to
            // the query's ? placeholders.
            var exceptionLogs = conn.Query<ExceptionLogs>(Querryhere, array.Cast<object>().ToArray()).ToList();
            return exceptionLogs;
        }
        public IEnumerable<ExceptionLogs> GetLogs(string Querryhere)
        {
            var exceptionLogs = conn.Query<ExceptionLogs>(Querryhere).ToList();
            return exceptionLogs;
        }
        public string AddExceptionLogs(ExceptionLogs row)
        {
            conn.Insert(row);
            return "success";
        }
        public string CustomQuery(string Querryhere)
        {
            // Any returned rows are discarded; "success" comes back whenever the statement doesn't
            // throw.
            conn.Query<ExceptionLogs>(Querryhere);
            return "success";
        }
    }
}
