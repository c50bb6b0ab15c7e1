/*
 * Wraps one SQLite connection for the LabList table. The constructor opens the connection and
 * makes sure the table exists, and every method then runs SQL on that connection. The readers
 * return labs ranked for the current user. The writers insert rows, delete rows or run
 * caller-supplied SQL, and report "success" as a string.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;

using SQLite;

namespace TorroTo
{
    public partial class LabListDatabase
    {
        string DefaultLablist;

        SQLiteConnection conn;

        public LabListDatabase()
        {
            // The connection comes from the platform's ISQLite service, so one must be registered
            // before this constructor runs; CreateTable adds LabList only if it does not exist
            // yet.
            conn = DependencyService.Get<ISQLite>().GetConnection();
            conn.CreateTable<LabList>();
        }

        public IEnumerable<LabList> GetLabList(string Querryhere)
        {

            IEnumerable<LabList> labs = conn.Query<LabList>(Querryhere);
            return labs.ToList();
        }

        /// <summary>
        /// Ranking example: a lab used in the newest PatientMaster form sorts first (0), then labs
        /// in the login's district (1), then labs in the given state (2), then the rest (3), each
        /// group ordered by LabName. Searching "city" binds "%city%", which matches it anywhere in
        /// the name.
        /// </summary>
        public IEnumerable<LabList> SearchLabList(string searchedtext, string state, string TestType)
        {
            // Positional parameters bind in order: TestType, then the name pattern, then state for
            // the StateCode rank. LabType 'B' rows match every test type.
            IEnumerable<LabList> labs = conn.Query<LabList>("select * from lablist where (LabType in ('B',?) and labname like ?) order by " +
                "case when LabCode = (select LabCode from PatientMaster where LabCode NOTNULL ORDER by FormID desc limit 1) then 0 " +
                "when DistrictCode = (select DistrictCode from LoginStatus limit 1) then 1 " +
                "else case when StateCode = ? then 2 else 3 end END, LabName", TestType, ("%" + searchedtext + "%"), state);
            return labs.ToList();

        }

        public IEnumerable<LabList> FillLabList(string state, string TestType)
        {
            // Same ranking as SearchLabList without the name filter, so TestType binds first and
            // state second.
            IEnumerable<LabList> labs = conn.Query<LabList>("select * from lablist where LabType in ('B',?) order by " +
                "case when LabCode = (select LabCode from PatientMaster where LabCode NOTNULL ORDER by FormID desc limit 1) then 0 " +
                "when DistrictCode = (select DistrictCode from LoginStatus limit 1) then 1 " +
                "else case when StateCode = ? then 2 else 3 end END, LabName", TestType, (state));
            return labs.ToList();

        }


        /// <summary>
        /// Returns "success" whenever Insert does not throw; any exception reaches the caller.
        /// </summary>
        public string AddLabList(LabList row)
        {
            conn.Insert(row);
            return "success";
        }

        public string AddLabLists(List<LabList> rows)
        {
            // Each row is inserted separately with no shared transaction, so rows before a failing
            // one stay saved.
            foreach (var item in rows)
            {
                conn.Insert(item);
            }
            return "success";
        }

        public string DeleteLabList()
        {
            // The delete runs through Query, and its empty result is discarded.
            conn.Query<LabList>("delete from LabList");

            return "success";
        }

        public string DeleteLabListForState(string stateCode)
        {
            conn.Query<LabList>("delete from LabList where StateCode = ?", stateCode);

            return "success";
        }

        /// <summary>
        /// Runs any SQL with the Prm values bound in order to its ? markers, and ignores any rows
        /// it returns.
        /// </summary>
        public string CustomLabList(string querry, string[] Prm)
        {
            conn.Query<LabList>(querry, Prm);

            return "success";
        }

        /// <summary>
        /// Seeds the default labs; the server's lab list replaces them on the next refresh.
        /// </summary>
        public string InsertLabListDefault()
        {
            DefaultLablist = "('094','LAB0701','GOVT HOSPITAL LAB NEW DELHI','07','B'),('095','LAB0702','CENTRAL DELHI MEDICAL COLLEGE LAB','07','R'),('098','LAB0703','SOUTH DELHI DISTRICT LAB','07','A')," +
                "('023','LAB0201','KULLU DISTRICT HOSPITAL LAB','02','A'),('030','LAB0202','SHIMLA MEDICAL COLLEGE LAB','02','B'),('572','LAB2901','BENGALURU MEDICAL COLLEGE LAB','29','B')," +
                "('577','LAB2902','MYSURU DISTRICT LAB','29','R'),('519','LAB2701','MUMBAI CIVIC HOSPITAL LAB','27','B'),('603','LAB3301','CHENNAI MEDICAL COLLEGE LAB','33','B')";
            // The table is emptied before InsertLabList is called with "00" and the value list.
            DeleteLabList();
            return InsertLabList("00", DefaultLablist);
        }

        public string CustomLabListFromServer(string querry)
        {
            try
            {
                // Any exception is swallowed and reported as an empty string, so callers must
                // check for "success".
                conn.Query<LabList>(querry);

                return "success";
            }
            catch (Exception es) { return ""; }
        }
    }
}
