/*
 * Runs one LabList insert whose VALUES list is the caller's labvalues text appended verbatim, then
 * returns "success".
 */
using SQLite;
using Xamarin.Forms;

namespace TorroTo
{
    public partial class LabListDatabase
    {
        public string InsertLabList(string stateCode, string labvalues)
        {
            conn.Query<LabList>("INSERT INTO LabList ('DistrictCode','LabCode','LabName','StateCode','LabType') VALUES " + labvalues, new string[] { });
            return "success";
        }
    }
}
