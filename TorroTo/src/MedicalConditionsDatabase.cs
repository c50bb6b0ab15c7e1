/*
 * Keeps a list of medical conditions in a MedicalConditions table on the ISQLite connection, which
 * the constructor creates when absent. INSERTMedicalConditions replaces the contents with a fixed
 * seven-entry list. FillMedicalConditions reads the list back in SeqNo order and turns Extra1 into
 * a text flag. The remaining methods insert single rows, clear the table or pass caller SQL
 * straight through.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;
using Xamarin.Forms;

namespace TorroTo
{
    public class MedicalConditions
    {
        public string MedicalConditionCode { get; set; }
        public string MedicalConditionDesc { get; set; }
        public int SeqNo { get; set; }
        public string Extra1 { get; set; }
        public string Extra2 { get; set; }
        public string Extra3 { get; set; }
        public string Extra4 { get; set; }

    }
    
    public class MedicalConditionsDatabase
    {
        SQLiteConnection conn;

        public MedicalConditionsDatabase()
        {
            conn = DependencyService.Get<ISQLite>().GetConnection();
            conn.CreateTable<MedicalConditions>();
        }

        /// <summary>
        /// The array values bind to the ? placeholders from left to right.
        /// </summary>
        public IEnumerable<MedicalConditions> GetMedicalConditions(string Querryhere, params string[] array)
        {
            return conn.Query<MedicalConditions>(Querryhere, array);
        }

        /// <summary>
        /// Extra1 is recomputed as 'false' when it is NULL or 'false', and as 'true' for any other
        /// value; for example, 'x' gives 'true'. Rows are sorted by SeqNo in ascending order.
        /// </summary>
        public List<MedicalConditions> FillMedicalConditions()
        {
            return conn.Query<MedicalConditions>("select *,(case ifnull(Extra1,'false') when 'false' then 'false' else 'true' END)Extra1 from MedicalConditions order by SeqNo");
        }

        /// <summary>
        /// No column is a key, so adding a code that already exists stores a second row.
        /// </summary>
        public string AddMedicalConditions(MedicalConditions row)
        {
            conn.Insert(row);
            return "success";

        }
        
        public string DeleteMedicalConditions()
        {
            conn.Query<MedicalConditions>("delete from MedicalConditions");
            return "success";
        }
        
        /// <summary>
        /// Binds the array to the placeholders and discards any rows that come back.
        /// </summary>
        public string CustomMedicalConditions(string query, params string[] array)
        {
            conn.Query<MedicalConditions>(query, array);
            return "success";
        }

        /// <summary>
        /// Deleting first means a second call still leaves exactly seven rows instead of
        /// duplicates. Their codes run from '1' to '7', each with a matching SeqNo and NULL extras.
        /// </summary>
        public string INSERTMedicalConditions()
        {
            conn.Query<MedicalConditions>("delete from MedicalConditions");
            conn.Query<MedicalConditions>("INSERT INTO 'MedicalConditions' ('MedicalConditionCode','MedicalConditionDesc','SeqNo','Extra1','Extra2','Extra3','Extra4') VALUES ('1','Chronic Lung Disease',1,NULL,NULL,NULL,NULL),('2', 'Chronic Kidney Disease', 2, NULL, NULL, NULL, NULL),('3', 'Diabetes', 3, NULL, NULL, NULL, NULL),('4', 'Heart Disease', 4, NULL, NULL, NULL, NULL),('5', 'Hypertension', 5, NULL, NULL, NULL, NULL),('6', 'Over weight/Obesity', 6, NULL, NULL, NULL, NULL),('7', 'Cancer', 7, NULL, NULL, NULL, NULL)");
            return "success";
        }
    }
}
