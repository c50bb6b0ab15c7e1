/*
 * Reads and writes the DistrictMaster table over the SQLite connection that the ISQLite dependency
 * provides. The constructor creates the table when it is missing, so each method can run right
 * after construction. App.GetDistrict hands DeleteDistrictMaster and AddDistrictMaster to its
 * master refresh, which clears the table and then inserts the server's rows one at a time.
 * InsertDistrictMaster instead resets the table to the built-in rows.
 */
using SQLite;
using Xamarin.Forms;
using System.Linq;

namespace TorroTo
{
    /// <summary>
    /// District lookup; district codes are three-digit strings, unique across states.
    /// </summary>
    public class DistrictMasterDatabase
    {
        SQLiteConnection conn;

        public DistrictMasterDatabase()
        {
            // SQLite_Android hands every wrapper the same static connection, so all tables share
            // one database file.
            conn = DependencyService.Get<ISQLite>().GetConnection();
            // CreateTable adds the table only when it is missing and leaves an existing table and
            // its rows in place.
            conn.CreateTable<DistrictMaster>();
        }

        public System.Collections.Generic.IEnumerable<DistrictMaster> GetDistrictMaster(string Querryhere, params string[] array)
        {
            // Runs whatever SQL the caller passes, with the array as positional ? parameters, and
            // reads all rows at once.
            return (conn.Query<DistrictMaster>(Querryhere, array)).ToList();
        }

        public string AddDistrictMaster(DistrictMaster row)
        {
            conn.Insert(row);
            return "success";
        }

        public string DeleteDistrictMaster()
        {
            // The delete runs through Query, which returns no rows here; "success" is returned
            // after the statement runs.
            conn.Query<DistrictMaster>("delete from DistrictMaster");
            return "success";
        }

        public string InsertDistrictMaster()
        {
            conn.Query<DistrictMaster>("delete from DistrictMaster");
            // The table is cleared first, so the 55 seed rows with IDs 1 to 55 never clash with
            // earlier rows; state and district codes are stored as zero-padded strings such as
            // '01' and '001'.
            conn.Query<DistrictMaster>("INSERT INTO 'DistrictMaster' ('IDs','StateCode','DistrictCode','DistrictName') VALUES (1,'01','001','SRINAGAR'),(2,'01','002','JAMMU'),(3,'02','020','CHAMBA'),(4,'02','021','KANGRA'),(5,'02','023','KULLU'),(6,'02','024','MANDI'),(7,'02','030','SHIMLA'),(8,'03','041','LUDHIANA'),(9,'03','049','AMRITSAR'),(10,'04','055','CHANDIGARH'),(11,'05','060','DEHRADUN'),(12,'05','066','NAINITAL'),(13,'06','086','GURUGRAM'),(14,'06','088','FARIDABAD'),(15,'07','094','NEW DELHI'),(16,'07','095','CENTRAL DELHI'),(17,'07','098','SOUTH DELHI'),(18,'08','110','JAIPUR'),(19,'08','113','JODHPUR'),(20,'09','157','LUCKNOW'),(21,'09','184','VARANASI'),(22,'10','230','PATNA'),(23,'11','242','EAST SIKKIM'),(24,'12','249','PAPUM PARE'),(25,'13','267','KOHIMA'),(26,'14','277','IMPHAL WEST'),(27,'15','283','AIZAWL'),(28,'16','292','WEST TRIPURA'),(29,'17','297','EAST KHASI HILLS'),(30,'18','316','KAMRUP METROPOLITAN'),(31,'19','342','KOLKATA'),(32,'20','364','RANCHI'),(33,'21','392','KHORDHA'),(34,'22','411','RAIPUR'),(35,'23','435','BHOPAL'),(36,'23','426','INDORE'),(37,'24','474','AHMADABAD'),(38,'25','495','DAMAN'),(39,'26','496','DADRA AND NAGAR HAVELI'),(40,'27','519','MUMBAI'),(41,'27','521','PUNE'),(42,'28','545','VISAKHAPATNAM'),(43,'29','572','BENGALURU URBAN'),(44,'29','577','MYSURU'),(45,'30','585','NORTH GOA'),(46,'30','586','SOUTH GOA'),(47,'31','587','LAKSHADWEEP'),(48,'32','595','ERNAKULAM'),(49,'32','601','THIRUVANANTHAPURAM'),(50,'33','603','CHENNAI'),(51,'34','635','PUDUCHERRY'),(52,'35','640','SOUTH ANDAMAN'),(53,'36','536','HYDERABAD'),(54,'37','003','LEH'),(55,'37','004','KARGIL')");
            return "success";
        }
    }
}
