/*
 * Stores the list of sample-collection points in SQLite. The constructor makes sure the table
 * exists, and INSERTSampleCollectedFrom reseeds it with fixed rows. FillSampleCollectedFrom
 * returns the rows in SeqNo order, and GetSampleCollectedFrom runs caller SQL with optional bound
 * values.
 */
using SQLite;
using Xamarin.Forms;
using System.Linq;

namespace TorroTo
{
    public class SampleCollectedFromDatabase
    {
        SQLiteConnection conn;
        public SampleCollectedFromDatabase()
        {
            conn = DependencyService.Get<ISQLite>().GetConnection();
            conn.CreateTable<SampleCollectedFrom>();
        }
        public System.Collections.Generic.IEnumerable<SampleCollectedFrom> GetSampleCollectedFrom(string Querryhere, params string[] array)
        {
            // Because the array is declared with params, this can be called with only the query,
            // binding nothing.
            return (conn.Query<SampleCollectedFrom>(Querryhere, array)).ToList();
        }
        public System.Collections.Generic.IEnumerable<SampleCollectedFrom> FillSampleCollectedFrom()
        {
            return (conn.Query<SampleCollectedFrom>("Select * from SampleCollectedFrom order by SeqNo")).ToList();
        }

        public string AddSampleCollectedFrom(SampleCollectedFrom row)
        {
            conn.Insert(row);
            return "success";
        }

        public string DeleteSampleCollectedFrom()
        {
            conn.Query<SampleCollectedFrom>("delete from SampleCollectedFrom");
            return "success";
        }
        public string INSERTSampleCollectedFrom()
        {
            // Deleting first makes reseeding repeatable. The seed has codes '1', '2' and '4' with
            // SeqNo 1, 2 and 4. No code '3' exists, so lookups for it return nothing.
            conn.Query<SampleCollectedFrom>("delete from SampleCollectedFrom");
            conn.Query<SampleCollectedFrom>("INSERT INTO 'SampleCollectedFrom' ('CollectionPointCode','CollectionPointDesc','SeqNo','Extra1','Extra2','Extra3','Extra4') VALUES ('1','Containment Zone',1,NULL,NULL,NULL,NULL),('2', 'Non-containment Zone', 2, NULL, NULL, NULL, NULL),('4', 'Point of entry', 4, NULL, NULL, NULL, NULL);");
            return "success";
        }
    }
}
