/*
 * A specimen's code and description, an integer SeqNo and four Extra strings.
 */
namespace TorroTo
{
    public class SpecimenMaster
    {
        public string SpecimenCode { get; set; }
        public string SpecimenDesc { get; set; }
        /// <summary>
        /// Left unset, SeqNo reads as 0.
        /// </summary>
        public int SeqNo { get; set; }
        public string Extra1 { get; set; }
        public string Extra2 { get; set; }
        public string Extra3 { get; set; }
        public string Extra4 { get; set; }
    }
}
