/*
 * Holds travel-mode picker rows in SQLite, split into two groups by T_Type_Code.
 * INSERTTravelModeMasters seeds both groups, and FillTravelMode returns one group in SeqNo order
 * for a picker.
 */
using SQLite;
using Xamarin.Forms;
using System.Linq;

namespace TorroTo
{
    public class TravelModeMastersDatabase
    {
        SQLiteConnection conn;
        public TravelModeMastersDatabase()
        {
            conn = DependencyService.Get<ISQLite>().GetConnection();
            conn.CreateTable<TravelModeMasters>();
        }
        public System.Collections.Generic.IEnumerable<TravelModeMasters> GetTravelModeMasters(string Queryhere)
        {
            return (conn.Query<TravelModeMasters>(Queryhere)).ToList();
        }
        public System.Collections.Generic.IEnumerable<TravelModeMasters> FillTravelMode(string pickercode)
        {
            // With the seed data, pickercode "0" yields Auto, Bus, Cab, Metro, Train and
            // Ambulance. Ambulance comes last because its SeqNo is 6, even though it is inserted
            // after the other group. Pickercode "1" yields Bicycle, Bike, Car, Scooty and Walk.
            return (conn.Query<TravelModeMasters>("Select * from TravelModeMasters where T_Type_Code = ? order by seqNo", pickercode)).ToList();
        }
        public string AddTravelModeMasters(TravelModeMasters row)
        {
            conn.Insert(row);
            return "success";
        }

        public string DeleteTravelModeMasters()
        {
            conn.Query<TravelModeMasters>("delete from TravelModeMasters");
            return "success";
        }
        public string Custom(string query)
        {
            // Runs any caller statement without catching errors, and reports "success" whenever it
            // returns.
            conn.Query<TravelModeMasters>(query);
            return "success";
        }
        public string INSERTTravelModeMasters()
        {
            conn.Query<TravelModeMasters>("delete from TravelModeMasters");
            // T_Code values repeat across the two groups, so a mode is identified by T_Code
            // together with T_Type_Code, not by T_Code alone.
            conn.Query<TravelModeMasters>("INSERT INTO 'TravelModeMasters' ('T_Code','T_Desc','SeqNo','T_Type_Code','Extra1','Extra2','Extra3','Extra4') VALUES ('1','Auto',1,0,NULL,NULL,NULL,NULL),('2', 'Bus', 2, 0, NULL, NULL, NULL, NULL),('3', 'Cab', 3, 0, NULL, NULL, NULL, NULL),('4', 'Metro', 4, 0, NULL, NULL, NULL, NULL),('5', 'Train', 5, 0, NULL, NULL, NULL, NULL),('1', 'Bicycle', 1, 1, NULL, NULL, NULL, NULL),('2', 'Bike', 2, 1, NULL, NULL, NULL, NULL),('3', 'Car', 3, 1, NULL, NULL, NULL, NULL),('4', 'Scooty', 4, 1, NULL, NULL, NULL, NULL),('5', 'Walk', 5, 1, NULL, NULL, NULL, NULL),('6', 'Ambulance', 6, 0, NULL, NULL, NULL, NULL); ");
            return "success";
        }
    }
}
