/*
 * Plain data row for the CategoryMaster table, holding a category code, a description, a sequence
 * number and four spare string columns.
 */
namespace TorroTo
{
    public class CategoryMaster
    {
        public string PatCatCode { get; set; }
        public string PatCatDesc { get; set; }
        public int SeqNo { get; set; }

        public string Extra1 { get; set; }

        public string Extra2 { get; set; }

        public string Extra3 { get; set; }

        public string Extra4 { get; set; }

    }
}
