/*
 * Keeps the list of specimen types in a SQLite table. INSERTSpecimenMaster replaces it with a
 * fixed set, and FillSpecimenMaster reads it in SeqNo order. The other methods run caller SQL, add
 * rows or clear the table.
 */
using SQLite;
using Xamarin.Forms;
using System.Linq;

namespace TorroTo
{
    public class SpecimenMasterDatabase
    {
        SQLiteConnection conn;
        public SpecimenMasterDatabase()
        {
            conn = DependencyService.Get<ISQLite>().GetConnection();
            conn.CreateTable<SpecimenMaster>();
        }
        public System.Collections.Generic.IEnumerable<SpecimenMaster> GetSpecimenMaster(string Querryhere, params string[] array)
        {
            // The params array may be empty, in which case the query runs with nothing bound.
            return (conn.Query<SpecimenMaster>(Querryhere, array)).ToList();
        }

        public System.Collections.Generic.IEnumerable<SpecimenMaster> FillSpecimenMaster()
        {
            return (conn.Query<SpecimenMaster>("Select * from SpecimenMaster order by SeqNo")).ToList();
        }
        public string AddSpecimenMaster(SpecimenMaster row)
        {
            conn.Insert(row);
            return "success";
        }

        public string DeleteSpecimenMaster()
        {
            conn.Query<SpecimenMaster>("delete from SpecimenMaster");
            return "success";
        }

        public string customSpecimenMaster(string query)
        {
            // Any statement runs here and its result list is dropped; exceptions reach the caller.
            conn.Query<SpecimenMaster>(query);
            return "success";
        }
        public string INSERTSpecimenMaster()
        {
            // After clearing, five rows are inserted with codes and SeqNo 1 to 5. Each has Extra4
            // set to the text 'true' rather than a boolean.
            conn.Query<SpecimenMaster>("delete from SpecimenMaster");
            conn.Query<SpecimenMaster>("INSERT INTO 'SpecimenMaster' ('SpecimenCode','SpecimenDesc','SeqNo','Extra1','Extra2','Extra3','Extra4') VALUES ('1','Throat Swab',1,NULL,NULL,NULL,'true'), ('2', 'Nasal Swab', 2, NULL, NULL, NULL, 'true'), ('3', 'Bronchoalveolar lage', 3, NULL, NULL, NULL, 'true'),('4', 'Endotracheal Aspirate', 4, NULL, NULL, NULL, 'true'),('5', 'Nasopharyngeal Swab', 5, NULL, NULL, NULL, 'true')");
            return "success";
        }
    }
}
