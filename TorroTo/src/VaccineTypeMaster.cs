/*
 * A vaccine code and name, MinDate, DayDiff and four Extra strings; every property is a string.
 */
namespace TorroTo
{
    public class VaccineTypeMaster
    {
        public string VaccineCode { get; set; }
        public string VaccineName { get; set; }
        /// <summary>
        /// MinDate and DayDiff are plain strings, and this class neither parses nor checks them.
        /// </summary>
        public string MinDate { get; set; }
        public string DayDiff { get; set; }
        public string Extra1 { get; set; }
        public string Extra2 { get; set; }
        public string Extra3 { get; set; }
        public string Extra4 { get; set; }
    }
}
