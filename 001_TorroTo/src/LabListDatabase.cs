using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;

using SQLite;

namespace TorroTo
{
    public class LabListDatabase
    {
        string DefaultLablist;

        SQLiteConnection conn;

        public LabListDatabase()
        {
            conn = DependencyService.Get<ISQLite>().GetConnection();
            conn.CreateTable<LabList>();
        }

        public IEnumerable<LabList> GetLabList(string Querryhere)
        {

            IEnumerable<LabList> Services = conn.Query<LabList>(Querryhere);
            return Services.ToList();
        }

        public IEnumerable<LabList> SearchLabList(string searchedtext, string state, string TestType)
        {
            // Positional parameters bind in order: TestType, then the name pattern, then state for
            // the StateCode rank. LabType 'B' rows match every test type.
            IEnumerable<LabList> Services = conn.Query<LabList>("select * from lablist where (LabType in ('B',?) and labname like ?) order by " +
                "case when LabCode = (select LabCode from PatientMaster where LabCode NOTNULL ORDER by FormID desc limit 1) then 0 " +
                "when DistrictCode = (select DistrictCode from LoginStatus limit 1) then 1 " +
                "else case when StateCode = ? then 2 else 3 end END, LabName", TestType, ("%" + searchedtext + "%"), state);
            return Services.ToList();

        }

        public IEnumerable<LabList> FillLabList(string state, string TestType)
        {
            // Same ranking as SearchLabList without the name filter, so TestType binds first and
            // state second.
            IEnumerable<LabList> Services = conn.Query<LabList>("select * from lablist where LabType in ('B',?) order by " +
                "case when LabCode = (select LabCode from PatientMaster where LabCode NOTNULL ORDER by FormID desc limit 1) then 0 " +
                "when DistrictCode = (select DistrictCode from LoginStatus limit 1) then 1 " +
                "else case when StateCode = ? then 2 else 3 end END, LabName", TestType, (state));
            return Services.ToList();

        }


        public string AddLabList(LabList service)
        {
            conn.Insert(service);
            return "success";
        }

        public string AddLabLists(List<LabList> service)
        {
            // Each row is inserted separately with no shared transaction, so rows before a failing
            // one stay saved.
            foreach (var item in service)
            {
                conn.Insert(item);
            }
            return "success";
        }

        public string DeleteLabList()
        {
            conn.Query<LabList>("delete from LabList");

            return "success";
        }

        public string DeleteLabListForState(string StateCode_)
        {
            conn.Query<LabList>("delete from LabList where StateCode = ?", StateCode_);

            return "success";
        }

        public string CustomLabList(string querry, string[] Prm)
        {
            conn.Query<LabList>(querry, Prm);

            return "success";
        }

        public string CustomLabListFromServer(string querry)
        {
            try
            {
                conn.Query<LabList>(querry);

                return "success";
            }
            catch (Exception es) { return ""; }
        }
    }
}
