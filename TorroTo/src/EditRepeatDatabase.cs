/*
 * Gives access to the EditRepeat table over a connection from the platform's ISQLite service.
 * Besides inserts and deletes, several methods run SQL text the caller supplies, and results are
 * thrown away unless returned as a list.
 */
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using SQLite;

namespace TorroTo
{
    public class EditRepeatDatabase
    {
        SQLiteConnection conn;
        public EditRepeatDatabase()
        {
            conn = DependencyService.Get<ISQLite>().GetConnection();
            conn.CreateTable<EditRepeat>();
        }
        /// <summary>
        /// Runs caller-built SQL with no bound parameters and maps result rows onto EditRepeat by
        /// column name.
        /// </summary>
        public IEnumerable<EditRepeat> GetEditRepeat(string Querryhere)
        {
            var editRepeat = conn.Query<EditRepeat>(Querryhere).ToList();
            return editRepeat;
        }
        public IEnumerable<EditRepeat> GetEditRepeatByFormID(string FormID)
        {
            // Reads from PatientMaster, not EditRepeat, and matches its columns to EditRepeat
            // properties by name.
            var editRepeat = conn.Query<EditRepeat>("Select * from PatientMaster where FormID = ?", FormID).ToList();
            return editRepeat;
        }
        public string AddEditRepeat(EditRepeat row)
        {
            conn.Insert(row);
            return "success";
        }
        public string DeleteEditRepeat()
        {
            conn.Query<EditRepeat>("delete from EditRepeat");
            return "success";
        }
        public string DeleteFormID(string formID)
        {
            conn.Query<EditRepeat>("delete from EditRepeat where FormID = ?", formID);
            return "success";
        }
        public string CustomQuery(string query)
        {
            // Query is used only to run the statement, and its returned list is dropped.
            conn.Query<EditRepeat>(query);
            return "success";
        }
        /// <summary>
        /// FormID binds to the first ? placeholder in the caller's query text.
        /// </summary>
        public string UpdateFormID(string query,string FormID)
        {
            conn.Query<EditRepeat>(query, FormID);
            return "success";
        }
    }
}
