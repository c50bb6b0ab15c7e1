/*
 * Row model for the RATKitType lookup table, mapping each text KitId to its kit description.
 */
using Xamarin.Forms;
namespace TorroTo
{
    public class RATKitType
    {
        public string KitDesc { get; set; }
        public string KitId { get; set; }
        public string Extra1 { get; set; }
        public string Extra2 { get; set; }
        public string Extra3 { get; set; }
        public string Extra4 { get; set; }
    }
}
