/*
 * Manages the RATResultType lookup table that GetPreview uses to turn RAT_Result into text.
 * InsertRATResultType clears the table, then writes codes '1' to '3' for positive, negative and
 * inconclusive results, so repeated calls leave exactly three rows.
 */
using System.Collections.Generic;
using SQLite;
using System.Linq;
using Xamarin.Forms;

namespace TorroTo
{
    public class RATResultTypeDatabase
    {
        SQLiteConnection conn;
        public RATResultTypeDatabase()
        {
            conn = DependencyService.Get<ISQLite>().GetConnection();
            conn.CreateTable<RATResultType>();
        }
        /// <summary>
        /// This overload takes a plain array, not params, so callers must build the array
        /// themselves.
        /// </summary>
        public IEnumerable<RATResultType> GetRATResultType(string Querryhere,string [] array)
        {
            return (from t in conn.Query<RATResultType>(Querryhere, array) select t).ToList();
        }
        public IEnumerable<RATResultType> GetRATResultType(string Querryhere)
        {
            return (from t in conn.Query<RATResultType>(Querryhere) select t).ToList();
        }
        public string AddRATResultType(RATResultType row)
        {
            conn.Insert(row);
            return "success";
        }
        public string DeleteRATResultType()
        {
            conn.Query<RATResultType>("delete from RATResultType");
            return "success";
        }
       public string InsertRATResultType()
       {

           conn.Query<RATResultType>("delete from RATResultType");
           conn.Query<RATResultType>(@"INSERT INTO 'RATResultType' ('RATResultCode','RATResultDesc','Extra1','Extra2','Extra3','Extra4') VALUES ('1','Antigen Positive',NULL,NULL,NULL,NULL),('2', 'Antigen Negative', NULL, NULL, NULL, NULL),('3', 'Inconclusive/Invalid Result', NULL, NULL, NULL, NULL)");
           return "success";
       }
    }
}
