/*
 * Keeps zone code and description rows in a local SQLite table, on a connection obtained through
 * DependencyService's ISQLite. The constructor opens that connection and creates the table if it
 * is absent, so it must run before any other call. Every method that returns "success" returns it
 * only after the statement completes; a SQLite failure surfaces as an exception instead.
 * INSERTZoneMaster resets the table to a fixed pair of zones.
 */
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
//.............SQLite Zone Master...........
namespace TorroTo
{
    /// <summary>
    /// Declares no primary key or unique attribute, so Insert stores every row as given, duplicates
    /// included.
    /// </summary>
    public class ZoneMaster
    {
        public string SampleZoneCode { get; set; }
        public string SampleZoneDesc { get; set; }
        public string Extra1 { get; set; }
        public string Extra2 { get; set; }
        public string Extra3 { get; set; }
        public string Extra4 { get; set; }

    }
    public class ZoneMasterDatabase
    {

        private SQLiteConnection conn;

        public ZoneMasterDatabase()
        {
            conn = DependencyService.Get<ISQLite>().GetConnection();
            conn.CreateTable<ZoneMaster>();

        }
        /// <summary>
        /// Binds the array values to the query's ? placeholders in order, and maps result columns
        /// onto ZoneMaster properties by matching names.
        /// </summary>
        public IEnumerable<ZoneMaster> GetZoneMaster(String Querryhere, string[] array)
        {
            return conn.Query<ZoneMaster>(Querryhere, array).ToList();
        }
        public IEnumerable<ZoneMaster> GetZoneMaster(String Querryhere)
        {
            return conn.Query<ZoneMaster>(Querryhere).ToList();
        }


        public string AddZoneMaster(ZoneMaster row)
        {
            conn.Insert(row);
            return "success";
        }


        public string DeleteZoneMaster()
        {
            // Query is used here for a statement that returns no rows, so its result list is empty
            // and dropped.
            conn.Query<ZoneMaster>("delete from ZoneMaster");
            return "success";
        }
        public string customZoneMaster(string query)
        {
            // Runs any caller-written SQL; any rows it returns are discarded.
            conn.Query<ZoneMaster>(query);
            return "success";
        }
        public string INSERTZoneMaster()
        {

            // Clearing first means the table ends with exactly the two rows below, codes '0' and
            // '1', however many times this runs.
            conn.Query<ZoneMaster>("delete from ZoneMaster");
            conn.Query<ZoneMaster>("INSERT INTO 'ZoneMaster' ('SampleZoneCode','SampleZoneDesc','Extra1','Extra2','Extra3','Extra4') VALUES ('0','Hospital Patient (OPD/IPD/Emergency)',NULL,NULL,NULL,NULL),('1', 'Community Patients (Containment/Non-containment/Entry Point)', NULL, NULL, NULL, NULL); ");
            return "success";
        }

    }


}
