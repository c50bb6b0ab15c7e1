/*
 * Wraps one SQLite connection for the DoctorsList table. The constructor gets the connection from
 * the platform's ISQLite service and makes sure the table exists before any query method runs.
 */
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using SQLite;


namespace TorroTo
{
    public class DoctorsListDatabase
    {
        SQLiteConnection conn;
        public DoctorsListDatabase()
        {
            
            conn = DependencyService.Get<ISQLite>().GetConnection();
            conn.CreateTable<DoctorsList>();
        }
        /// <summary>
        /// The array is passed as the parameter list, so its first element fills the single LIKE
        /// placeholder, and callers add their own % wildcards. Only the three selected columns are
        /// filled on each result.
        /// </summary>
        public IEnumerable<DoctorsList> FillDoctorsList(string[] Keyword)
        {
            var doctors = conn.Query<DoctorsList>("Select DoctorName,DoctorMobile,DoctorEmail from DoctorsList where DoctorName like ? order by DoctorName", Keyword).ToList();
            return doctors;
        }
        public string AddDoctorsList(DoctorsList row)
        {
            conn.Insert(row);
            return "success";
        }
        public string DeleteDoctorsList()
        {
            conn.Query<DoctorsList>("delete from DoctorsList");
            return "success";
        }
        /// <summary>
        /// With no WHERE clause, every row gets the same three values. The returned "success" is a
        /// fixed string, not taken from the statement.
        /// </summary>
        public string UpdateDoctorList(string Name, string Mobile, string Email)
        {
            conn.Query<DoctorsList>("update DoctorsList set DoctorName = ?,DoctorMobile = ?,DoctorEmail = ?", Name, Mobile,Email);
            return "success";
        }
    }
}
