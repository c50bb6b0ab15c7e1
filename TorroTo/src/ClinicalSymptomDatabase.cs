/*
 * Wraps the ClinicalSymptom table on the SQLite connection that the platform's ISQLite service
 * supplies, and creates the table when constructed. Reads run at once and return lists, while
 * writes return "success" once their statement has run. INSERTClinicalSymptom resets the table to
 * a fixed list of seven symptoms.
 */
using SQLite;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace TorroTo
{
    public class ClinicalSymptomDatabase
    {
        readonly SQLiteConnection conn;
        public ClinicalSymptomDatabase()
        {
            conn = DependencyService.Get<ISQLite>().GetConnection();
            conn.CreateTable<ClinicalSymptom>();
        }
        /// <summary>
        /// The params values bind to the ? placeholders in order. With no extra arguments, the
        /// query runs with nothing bound.
        /// </summary>
        public IEnumerable<ClinicalSymptom> GetClinicalSymptom(string Querryhere, params string[] array)
        {
            return conn.Query<ClinicalSymptom>(Querryhere, array).ToList();
        }
        public IEnumerable<ClinicalSymptom> FillClinicalSymptom()
        {
            // Extra1 is turned into a flag: NULL or 'false' becomes 'false', and any other value
            // becomes 'true'. Rows are ordered by SeqNo.
            return conn.Query<ClinicalSymptom>("select *,(case ifnull(Extra1,'false') when 'false' then 'false' else 'true' END)Extra1 from ClinicalSymptom order by SeqNo").ToList();
        }
        public string AddClinicalSymptom(ClinicalSymptom row)
        {
            conn.Insert(row);
            return "success";
        }
        public string DeleteClinicalSymptom()
        {
            conn.Query<ClinicalSymptom>("delete from ClinicalSymptom");
            return "success";
        }
        /// <summary>
        /// Query also runs statements that return no rows, and its result is discarded here, so
        /// this suits updates or deletes with bound values.
        /// </summary>
        public string CustomClinicalSymptom(string query,params string[] array)
        {
            conn.Query<ClinicalSymptom>(query, array);
            return "success";
        }
        /// <summary>
        /// This deletes and then inserts, so calling it again leaves exactly seven symptoms with no
        /// duplicates.
        /// </summary>
        public string INSERTClinicalSymptom()
        {
            conn.Query<ClinicalSymptom>("delete from ClinicalSymptom");
            // None of these rows sets Extra1, so FillClinicalSymptom reports every seeded symptom
            // as 'false'.
            conn.Query<ClinicalSymptom>("INSERT INTO 'ClinicalSymptom' ('SymptomCode','SymptomDesc','SeqNo','Extra1','Extra2','Extra3','Extra4') VALUES ('1','Cough',1,NULL,NULL,NULL,NULL),('2', 'Breathlessness', 2, NULL, NULL, NULL, NULL),('3', 'Sore Throat', 3, NULL, NULL, NULL, NULL),('4', 'Diarrhoea', 4, NULL, NULL, NULL, NULL),('5', 'Fever', 5, NULL, NULL, NULL, NULL),('6', 'Loss Of Taste', 6, NULL, NULL, NULL, NULL),('7', 'Loss Of Smell', 7, NULL, NULL, NULL, NULL)");
            return "success";
        }
    }

}
