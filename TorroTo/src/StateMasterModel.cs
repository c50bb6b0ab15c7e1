/*
 * Defines the state lookup row and a store that seeds and queries it in SQLite. StateMaster has no
 * primary-key attribute, so IDs is an ordinary column and Insert does not assign it.
 * InsertStateMaster replaces the table with a fixed list, and GetStateMaster runs caller SQL with
 * optional bound values.
 */
using SQLite;
using Xamarin.Forms;
using System.Linq;

namespace TorroTo
{
    public class StateMaster
    {
        public int IDs { get; set; }
        /// <summary>
        /// StateCode is two-digit text with a leading zero, so a bound value of "7" does not match
        /// the stored '07'.
        /// </summary>
        public string StateCode { get; set; }
        public string StateName { get; set; }
    }

    public class StateMasterDatabase
    {
        SQLiteConnection conn;

        public StateMasterDatabase()
        {
            conn = DependencyService.Get<ISQLite>().GetConnection();
            conn.CreateTable<StateMaster>();
        }

        public System.Collections.Generic.IEnumerable<StateMaster> GetStateMaster(string Querryhere, params string[] array)
        {
            return (conn.Query<StateMaster>(Querryhere, array)).ToList();
        }

        public string AddStateMaster(StateMaster row)
        {
            conn.Insert(row);
            return "success";
        }

        public string DeleteStateMaster()
        {
            conn.Query<StateMaster>("delete from StateMaster");
            return "success";
        }
        public string InsertStateMaster()
        {
            conn.Query<StateMaster>("delete from StateMaster");
            // The seed holds 37 rows, IDs 889 to 925, paired in order with StateCode '01' to '37'.
            // The delete above keeps repeated seeding from doubling them.
            conn.Query<StateMaster>("INSERT INTO 'StateMaster' ('IDs','StateCode','StateName') VALUES (889,'01','JAMMU AND KASHMIR'),(890,'02','HIMACHAL PRADESH'),(891,'03','PUNJAB'),(892,'04','CHANDIGARH'),(893,'05','UTTARAKHAND'),(894,'06','HARYANA'),(895,'07','DELHI'),(896,'08','RAJASTHAN'),(897,'09','UTTAR PRADESH'),(898,'10','BIHAR'),(899,'11','SIKKIM'),(900,'12','ARUNACHAL PRADESH'),(901,'13','NAGALAND'),(902,'14','MANIPUR'),(903,'15','MIZORAM'),(904,'16','TRIPURA'),(905,'17','MEGHALAYA'),(906,'18','ASSAM'),(907,'19','WEST BENGAL'),(908,'20','JHARKHAND'),(909,'21','ODISHA'),(910,'22','CHHATTISGARH'),(911,'23','MADHYA PRADESH'),(912,'24','GUJARAT'),(913,'25','DAMAN AND DIU'),(914,'26','DADRA AND NAGAR HAVELI'),(915,'27','MAHARASHTRA'),(916,'28','ANDHRA PRADESH'),(917,'29','KARNATAKA'),(918,'30','GOA'),(919,'31','LAKSHADWEEP'),(920,'32','KERALA'),(921,'33','TAMIL NADU'),(922,'34','PUDUCHERRY'),(923,'35','ANDAMAN AND NICOBAR ISLANDS'),(924,'36','TELANGANA'),(925,'37','LADAKH')");
            return "success";
        }
    }
}
