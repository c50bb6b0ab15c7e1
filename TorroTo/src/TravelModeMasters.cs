/*
 * T_Code, T_Desc, an integer SeqNo, T_Type_Code and four Extra strings, with no behaviour.
 */
namespace TorroTo
{
    public class TravelModeMasters
    {
        public string T_Code { get; set; }
        public string T_Desc { get; set; }
        /// <summary>
        /// SeqNo reads as 0 when it is left unset.
        /// </summary>
        public int SeqNo { get; set; }
        public string T_Type_Code { get; set; }
        public string Extra1 { get; set; }
        public string Extra2 { get; set; }
        public string Extra3 { get; set; }
        public string Extra4 { get; set; }
    }
}
