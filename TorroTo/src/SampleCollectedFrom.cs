/*
 * A collection point's code and description, an integer SeqNo and four Extra strings.
 */
namespace TorroTo
{
    public class SampleCollectedFrom
    {
        public string CollectionPointCode { get; set; }
        public string CollectionPointDesc { get; set; }
        /// <summary>
        /// Left unset, SeqNo reads as 0 while the string properties read as null.
        /// </summary>
        public int SeqNo { get; set; }
        public string Extra1 { get; set; }
        public string Extra2 { get; set; }
        public string Extra3 { get; set; }
        public string Extra4 { get; set; }
    }
}
