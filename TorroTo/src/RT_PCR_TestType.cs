/*
 * A plain record of strings: a test type's id and name, then eleven numbered Call fields.
 */
namespace TorroTo
{
    public class RT_PCR_TestType
    {
        public string TestTypeId { get; set; }
        public string TestTypeName { get; set; }
        /// <summary>
        /// Nothing here orders or validates Call1 to Call11; each is set on its own.
        /// </summary>
        public string Call1 { get; set; }
        public string Call2 { get; set; }
        public string Call3 { get; set; }
        public string Call4 { get; set; }
        public string Call5 { get; set; }
        public string Call6 { get; set; }
        public string Call7 { get; set; }
        public string Call8 { get; set; }
        public string Call9 { get; set; }
        public string Call10 { get; set; }
        public string Call11 { get; set; }
    }
}
