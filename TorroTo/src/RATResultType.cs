/*
 * Row model for the RATResultType lookup table, pairing each text result code with its
 * description.
 */
using Xamarin.Forms;
namespace TorroTo
{
    public class RATResultType
    {
        public string RATResultCode { get; set; }
        public string RATResultDesc { get; set; }
        public string Extra1 { get; set; }
        public string Extra2 { get; set; }
        public string Extra3 { get; set; }
        public string Extra4 { get; set; }
    }
}
