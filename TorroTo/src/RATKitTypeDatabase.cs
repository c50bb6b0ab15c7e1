/*
 * Manages the RATKitType lookup table that GetPreview uses to turn RAT_KitCode into a kit
 * description. The constructor gets the platform connection and creates the table.
 * InsertRATKitType then reloads the fixed kit list, and the Get overloads read it with
 * caller-written SQL. Every write method returns "success" regardless of how many rows it touched.
 */
using System.Collections.Generic;
using SQLite;
using System.Linq;
using Xamarin.Forms;
namespace TorroTo
{
    public class RATKitTypeDatabase
    {
        /// <summary>
        /// Assigned in the constructor and used by every method.
        /// </summary>
        SQLiteConnection conn;
        public RATKitTypeDatabase()
        {
            // CreateTable runs only if the table is missing, so a fresh install starts with an
            // empty table until InsertRATKitType or AddRATKitType fills it.
            conn = DependencyService.Get<ISQLite>().GetConnection();
            conn.CreateTable<RATKitType>();
        }
        /// <summary>
        /// Binds the array elements to the query's ? placeholders in order. Because of params, the
        /// values can be listed inline.
        /// </summary>
        public IEnumerable<RATKitType> GetRATKitType(string Querryhere,params string [] array)
        {
            return (from t in conn.Query<RATKitType>(Querryhere, array) select t).ToList();
        }
        /// <summary>
        /// A call with only a query string resolves to this overload, so no parameters are bound.
        /// </summary>
        public IEnumerable<RATKitType> GetRATKitType(string Querryhere)
        {
            return (from t in conn.Query<RATKitType>(Querryhere) select t).ToList();
        }
        
        /// <summary>
        /// Appends one row. Nothing shown here stops a second row with the same KitId.
        /// </summary>
        public string AddRATKitType(RATKitType row)
        {
            conn.Insert(row);
            return "success";
        }
        /// <summary>
        /// Empties the table; follow it with a reload before any lookup that needs kit names.
        /// </summary>
        public string DeleteRATKitType()
        {
            conn.Query<RATKitType>("delete from RATKitType");
            return "success";
        }
        /// <summary>
        /// Runs a statement with no parameters and discards any result.
        /// </summary>
        public string CustomRATKitType(string query)
        {
            conn.Query<RATResultType>(query);
            return "success";
        }
        
       /// <summary>
       /// Clearing the table first keeps repeated calls from duplicating rows. The insert then
       /// writes 45 kits with KitId '1' through '45' as text and NULL in every Extra column. If the
       /// insert fails after the delete, the table is left empty.
       /// </summary>
       public string InsertRATKitType()
       {

           conn.Query<RATKitType>("delete from RATKitType");
           conn.Query<RATKitType>(@"INSERT INTO 'RATKitType' ('KitDesc', 'KitId', 'Extra1', 'Extra2', 'Extra3', 'Extra4') VALUES ('SD Biosensor Standard Q COVID-19 Ag Detection Kit','1',NULL,NULL,NULL,NULL),('LabCare Diagnostics Ltd - COVID-19 Antigen Lateral Test Device','2',NULL,NULL,NULL,NULL),('Coris Bioconcept - COVID-19 Ag Respi Strip','3',NULL,NULL,NULL,NULL),('BIOCARD Pro COVID-19 Rapid Ag test kit (Trivitron Healthcare Pvt.Ltd)','4',NULL,NULL,NULL,NULL),('VSTRIP COVID-19 Antigen Rapid Test (Panion & BF Biotech.)','5',NULL,NULL,NULL,NULL),('PCL COVID-19 Rapid FIA (PCL Inc.)','6',NULL,NULL,NULL,NULL),('Sure status COVID-19 Ag Test (Premier Medical Corporation)','7',NULL,NULL,NULL,NULL),('Angcard COVID-19 rapid Antigen Test kit (Angstrom Biotech Pvt.Ltd.)','8',NULL,NULL,NULL,NULL),('GenBody COVID-19 Ag rapid Test kit - POCT (GenBody Inc.)','9',NULL,NULL,NULL,NULL),('SENSIT Rapid COVID-19 Ag kit (Ubio Biotechnology Systems Pvt.Ltd.)','10',NULL,NULL,NULL,NULL),('MeriScreen COVID-19 Antigen Detection Test (Meril Diagnostics)','11',NULL,NULL,NULL,NULL),('Alpine COVID-19 Antigen Rapid Test kit (Alpine Biomedicals Pvt.Ltd., India)','12',NULL,NULL,NULL,NULL),('Oscar CORONA Rapid Test kit (Oscar Medicare Pvt.Ltd.)','13',NULL,NULL,NULL,NULL),('EzDx COVID-19 Rapid Ag Test (ADVY Chemical Pvt.Ltd.)','14',NULL,NULL,NULL,NULL),('Panbio Covid Antigen Rapid Test (Abbott Rapid Diagnostics)','15',NULL,NULL,NULL,NULL),('iNSTAXPLOR COVID-19 Ag – Rapid Antigen Test (STRUmed Solutions Pvt.Ltd.)','16',NULL,NULL,NULL,NULL),('ImmunoQuick COVID-19 Antigen Rapid Card test kit (ImmunoScience India Pvt.Ltd.)','17',NULL,NULL,NULL,NULL),('Standard F COVID-19 Ag FIA Test (SD Biosensor)','18',NULL,NULL,NULL,NULL),('Vitros SARS-CoV-2 Ag Test CLIA Kit (Ortho Clinical Diagnostics)','19',NULL,NULL,NULL,NULL),('SAIC-19 Ag Kit (Sri Sathya Sai Institute of Higher Learning)','20',NULL,NULL,NULL,NULL),('FutureCare COVID-19 Ag detection Test kit (Medzome Lifesciences Pvt.Ltd.)','21',NULL,NULL,NULL,NULL),('Pathkit SIMPLE COVID-19 Ag Rapid Test (Pathkits Healthcare Pvt.Ltd.)','22',NULL,NULL,NULL,NULL),('MyTest COVID-19 Ag Test (Biofootprints Healthcare Pvt.Ltd.)','23',NULL,NULL,NULL,NULL),('CoviRAT COVID-19 Rapid Antigen Test kit (Zephyr Biomedicals, Tulip Diagnostics)','24',NULL,NULL,NULL,NULL),('COVID-19 Ag Detection Test (FIA) - Immunofluorescence Analyzer CHF200 (Meril Diagnostics Pvt. Ltd.)','25',NULL,NULL,NULL,NULL),('One Step novel corona virus (COVID - 19) Antigen Test Kit (Sidak Lifecare Pvt. Ltd.)','26',NULL,NULL,NULL,NULL),('Xamin Covid-19 Ag Rapid Test Device (Diagnocure)','27',NULL,NULL,NULL,NULL),('DSI COVID-19 Ag RAPID Test Kit (Dia Sure Immunodiagnostics LLP)','28',NULL,NULL,NULL,NULL),('Rapid Covid 19 Ag kit (Biolab Diagnostics India Pvt.Ltd.)','29',NULL,NULL,NULL,NULL),('COVSCAN SARS-Co V-2 Antigen Detection kit (NextGen In Vitro Diagnostics (P.) Limited)','30',NULL,NULL,NULL,NULL),('COVID-19 Antigen Card Test (Oscar Medicare Pvt.Ltd., Haridwar)','31',NULL,NULL,NULL,NULL),('AG-Q COVID-19 N Antigen Rapid Diagnostic Kit (Agappe Diagnostic Pvt.Ltd.)','32',NULL,NULL,NULL,NULL),('Abbott BinaxNOW COVID-19 Ag Card','33',NULL,NULL,NULL,NULL),('PerkinElmer Covid19 Antigen Kit','34',NULL,NULL,NULL,NULL),('PanBio COVID-19 Antigen Rapid Test Device- Nasal (Abbott Rapid Diagnostics Division)','35',NULL,NULL,NULL,NULL),('TRUSTline COVID-19 Ag Rapid Test (Athenese - Dx Private Limited)','36',NULL,NULL,NULL,NULL),('FORA® COVID-19 Antigen Rapid Test (TaiDoc Technology Corporation, Taiwan)','37',NULL,NULL,NULL,NULL),('YBIO Rapid Test COVID-19 Ag Test kit (YuvRaj Biobiz Incubator India Pvt.Ltd.)','38',NULL,NULL,NULL,NULL),('CoviSelfTM  COVID-19 OTC Antigen LF device (Mylab Discovery Solutions Ltd.)','39',NULL,NULL,NULL,NULL),('One step COVID-19 Antigen detection test (Cov - Ant) (Patanjali Pharma Pvt. Ltd.)','40',NULL,NULL,NULL,NULL),('SARS-CoV-2 Rapid Ag Test- Nasal (SD Biosensor, Korea)','41',NULL,NULL,NULL,NULL),('COVID-19 Antigen Card (Diagnostic Enterprises  Parwanoo)','42',NULL,NULL,NULL,NULL),('Nulife COVID-19 Ag Rapid Test Device (NuLifecare, Noida)','43',NULL,NULL,NULL,NULL),('ELISA based COVID-19 MICROLISA SARS-CoV-2 detection kit (J.Mitra Co.Ltd.)','44',NULL,NULL,NULL,NULL),('COVID-19 Antigen Rapid Test (Cadila Healthcare Pvt.Ltd.)','45',NULL,NULL,NULL,NULL)");
           return "success";
       }

    }
}
