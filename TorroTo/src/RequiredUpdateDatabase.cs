/*
 * Keeps a SQLite table of per-master update markers. Each row is looked up by MasterName and
 * carries an UpdateY_N flag and a LastUpdDtTm value. Callers set both through UpdateRequiredUpdate
 * and later clear the flag to 'N' with UpdateDataDone.
 */
using SQLite;
using Xamarin.Forms;
using System.Linq;

namespace TorroTo
{
    public class RequiredUpdateDatabase
    {
        SQLiteConnection conn;
        public RequiredUpdateDatabase()
        {
            conn = DependencyService.Get<ISQLite>().GetConnection();
            conn.CreateTable<RequiredUpdate>();
        }
        public System.Collections.Generic.IEnumerable<RequiredUpdate> GetRequiredUpdate(string Querryhere)
        {
            return (conn.Query<RequiredUpdate>(Querryhere)).ToList();
        }
        public string AddRequiredUpdate(RequiredUpdate row)
        {
            conn.Insert(row);
            return "success";
        }
        /// <summary>
        /// Marks only the row whose MasterName is exactly the given name.
        /// </summary>
        public string UpdateDataDone(string mastername)
        {
            // Every row whose MasterName matches is set to 'N', so rows sharing a duplicate name
            // are cleared together.
            conn.Query<RequiredUpdate>("update RequiredUpdate set UpdateY_N = 'N' where MasterName = ?", mastername);
            return "success";
        }
        public string UpdateRequiredUpdate(string[] param)
        {
            // The array binds in order: param[0] to LastUpdDtTm, param[1] to UpdateY_N and
            // param[2] to MasterName.
            conn.Query<RequiredUpdate>("update " + "RequiredUpdate" + " set " + "LastUpdDtTm" + " = ?, " + "UpdateY_N" + " = ?" + " where " + "MasterName" + " = ?", param);
            return "success";
        }
        public string DeleteRequiredUpdate()
        {
            conn.Query<RequiredUpdate>("delete from RequiredUpdate");
            return "success";
        }
        public string custom(string query)
        {
            conn.Query<RequiredUpdate>(query);
            return "success";
        }
    }
}
