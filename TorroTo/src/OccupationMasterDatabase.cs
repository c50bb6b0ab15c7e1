/*
 * Keeps a list of occupations in an OccupationMaster table on the ISQLite connection, which the
 * constructor creates when absent. INSERTOccupationMaster clears the table and reseeds it with
 * five fixed entries. FillOccupationMaster returns the rows in SeqNo order. The other methods run
 * caller SQL, insert single rows or empty the table, and each write returns "success".
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;
using Xamarin.Forms;

namespace TorroTo
{
    public class OccupationMaster
    {
        public string OccupationCode { get; set; }
        public string OccupationDesc { get; set; }
        public int SeqNo { get; set; }
        public string Extra1 { get; set; }
        public string Extra2 { get; set; }
        public string Extra3 { get; set; }
        public string Extra4 { get; set; }

    }
    
    public class OccupationMasterDatabase
    {
        SQLiteConnection conn;

        public OccupationMasterDatabase()
        {
            conn = DependencyService.Get<ISQLite>().GetConnection();
            conn.CreateTable<OccupationMaster>();
        }

        /// <summary>
        /// The array values bind to the ? placeholders from left to right.
        /// </summary>
        public IEnumerable<OccupationMaster> GetOccupationMaster(string Querryhere, params string[] array)
        {
            return conn.Query<OccupationMaster>(Querryhere, array);
        }

        public IEnumerable<OccupationMaster> FillOccupationMaster()
        {
            return conn.Query<OccupationMaster>("Select * from OccupationMaster order by SeqNo");
        }

        /// <summary>
        /// No column is a key, so inserting an existing code adds another row.
        /// </summary>
        public string AddOccupationMaster(OccupationMaster row)
        {
            conn.Insert(row);
            return "success";

        }
        
        public string DeleteOccupationMaster()
        {
            conn.Query<OccupationMaster>("delete from OccupationMaster");
            return "success";
        }

        /// <summary>
        /// Clearing first means repeated calls end with the same five rows, codes '1' to '5' with
        /// matching SeqNo. Without the delete, each call would append five more rows.
        /// </summary>
        public string INSERTOccupationMaster()
        {
            conn.Query<OccupationMaster>("delete from OccupationMaster");
            conn.Query<OccupationMaster>("INSERT INTO 'OccupationMaster' ('OccupationCode','OccupationDesc','SeqNo','Extra1','Extra2','Extra3','Extra4') VALUES ('1','Health Care Worker',1,NULL,NULL,NULL,NULL),('2', 'Police', 2, NULL, NULL, NULL, NULL),('3', 'Sanitation', 3, NULL, NULL, NULL, NULL),('4', 'Security Guard', 4, NULL, NULL, NULL, NULL),('5', 'Other', 5, NULL, NULL, NULL, NULL); ");
            return "success";
        }
    }
}
