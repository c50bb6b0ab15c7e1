/*
 * Reads and rewrites the CategoryMaster table through a SQLite connection obtained from the
 * Xamarin.Forms dependency service. The constructor creates the table if it does not exist, so any
 * new instance can be queried right away. Reads run SQL supplied by the caller and copy the rows
 * into lists. Writes either insert one row, clear the table, run arbitrary SQL, or replace the
 * table with a fixed set of twelve categories. Each write method returns the constant "success"; a
 * failed statement throws instead.
 */
using SQLite;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace TorroTo
{
    public class CategoryMasterDatabase
    {
        readonly SQLiteConnection conn;

        public CategoryMasterDatabase()
        {
            conn = DependencyService.Get<ISQLite>().GetConnection();
            conn.CreateTable<CategoryMaster>();
        }

        /// <summary>
        /// Each ? placeholder in the query is bound, in order, to the matching entry of array.
        /// Result columns map to CategoryMaster properties by name.
        /// </summary>
        public IEnumerable<CategoryMaster> GetCategoryMaster(string Querryhere, string[] array)
        {
            return conn.Query<CategoryMaster>(Querryhere, array).ToList();
        }
        public IEnumerable<CategoryMaster> GetCategoryMaster(string Querryhere)
        {
            return conn.Query<CategoryMaster>(Querryhere).ToList();
        }

        public string AddCategoryMaster(CategoryMaster row)
        {
            conn.Insert(row);
            return "success";
        }
        public string DeleteCategoryMaster()
        {
            // There is no WHERE clause, so every category row is removed.
            conn.Query<CategoryMaster>("delete from CategoryMaster");
            return "success";
        }
        /// <summary>
        /// Runs the given SQL text verbatim, with no bound parameters, and discards any rows it
        /// returns.
        /// </summary>
        public string customCategoryMaster(string query)
        {
            conn.Query<CategoryMaster>(query);
            return "success";
        }
        public string INSERTCategoryMaster()
        {
            // Clearing first means repeated calls leave exactly the twelve seeded rows rather than
            // duplicates.
            conn.Query<CategoryMaster>("delete from CategoryMaster");
            // Cat 4 (code 42) is inserted after Cat 11, so row order differs from SeqNo order.
            // Callers needing category order should sort by SeqNo.
            conn.Query<CategoryMaster>("INSERT INTO 'CategoryMaster' ('PatCatCode','PatCatDesc','SeqNo','Extra1','Extra2','Extra3','Extra4') VALUES ('32','Cat 1: All symptomatic (ILI symptoms) cases',1,'0',NULL,NULL,NULL),('33', 'Cat 2: All asymptomatic high-risk individuals', 2, '0', NULL, NULL, NULL),('34', 'Cat 3: All symptomatic (ILI symptoms) individuals with history of international travel in the last 14 days', 3, '0', NULL, NULL, NULL),('35', 'Cat 5: All patients of Severe Acute Respiratory Infection (SARI)', 5, '1', NULL, NULL, NULL),('36', 'Cat 6: All symptomatic (ILI symptoms) patients presenting in a health care setting', 6, '1', NULL, NULL, NULL),('37', 'Cat 7: Asymptomatic high risk patients who are hospitalized or seeking immediate hospitalization', 7, '1', NULL, NULL, NULL),('38', 'Cat 8: Asymptomatic patients undergoing surgical/non-surgical invasive procedures (not to be tested more than once a week during hospital stay)', 8, '1', NULL, NULL, NULL),('39', 'Cat 9: All pregnant women in/near labour who are hospitalied for delivery', 9, '1', NULL, NULL, NULL),('40', 'Cat 10: All symptomatic neonates presenting with acute respiratory / spesis like illness', 10, '1', NULL, NULL, NULL),('41', 'Cat 11: Patients presenting with atypical manifestations (stroke, encephalitis, pulmonary enbolism, acute coronary symptoms, Guillain Barre syndrome, Multi-system Inflammatory Syndrome in Children (MIS-C), progressive gastrointestinal symptoms) based on the discretion of the treating physician', 11, '1', NULL, NULL, NULL),('42', 'Cat 4: Testing on Demand', 4, '0', NULL, NULL, NULL),('43', 'Cat 12: Testing on Demand', 12, '1', NULL, NULL, NULL)");
            return "success";
        }
    }

}
