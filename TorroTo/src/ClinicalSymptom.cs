/*
 * Plain data row describing a clinical symptom by code, description and sequence number, with four
 * spare string columns.
 */
namespace TorroTo
{
   public class ClinicalSymptom
    {
        public string SymptomCode { get; set; }
        public string SymptomDesc { get; set; }
        public int SeqNo { get; set; }

        public string Extra1 { get; set; }

        public string Extra2 { get; set; }

        public string Extra3 { get; set; }

        public string Extra4 { get; set; }

    }
}
