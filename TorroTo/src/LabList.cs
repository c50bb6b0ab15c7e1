/*
 * Plain data holder for one lab's location, identifying codes and call fields, with no behaviour
 * of its own.
 */
namespace TorroTo
{
    public class LabList
    {
        public int IDs { get; set; }
        public string District { get; set; }
        public string DistrictCode { get; set; }
        public string LabCode { get; set; }
        public string LabName { get; set; }

        public string LabType { get; set; }
        public string State { get; set; }
        public string StateCode { get; set; }
        /// <summary>
        /// Coordinates are kept as strings, so callers must parse them before any numeric use.
        /// </summary>
        public string latitude { get; set; }
        public string longitude { get; set; }
        public string updatedonnic { get; set; }
        public string Call1 { get; set; }
        public string Call2 { get; set; }
        public string Call3 { get; set; }
    }
}
