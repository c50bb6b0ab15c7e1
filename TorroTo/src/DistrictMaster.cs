/*
 * Plain data holder for one district: an identifier, the code of its state, and its own code, name
 * and index.
 */
using SQLite;
using Xamarin.Forms;
namespace TorroTo
{
    public class DistrictMaster
    {
        public int IDs { get; set; }
        public string StateCode { get; set; }
        public string DistrictCode { get; set; }
        public string DistrictName { get; set; }
        public string DistrictIndex { get; set; }
    }
}
