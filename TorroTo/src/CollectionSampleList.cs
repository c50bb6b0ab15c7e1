/*
 * Plain data holder that combines per-patient test fields (identity, mobile, sample, result,
 * recommendation and timestamps) with state and district codes and names, plus result counts and
 * four generic cell fields.
 */
namespace TorroTo
{
    public class CollectionSampleList
    {
        public string PatientName { get; set; }
        public string PatientMobile { get; set; }
        public string TestResult { get; set; }
        public string PatientUniqueID { get; set; }
        public string SampleId { get; set; }
        public string Recommendation { get; set; }
        public string TestDateTime { get; set; }
        public string ReportDateTime { get; set; }
        public string StateCode { get; set; }
        public string DistrictCode { get; set; }
        public string Statename { get; set; }
        public string DistrictName { get; set; }
        /// <summary>
        /// The counts and timestamps are strings, so callers must parse them before doing
        /// arithmetic or comparisons.
        /// </summary>
        public string Total { get; set; }
        public string Pending { get; set; }
        public string Positive { get; set; }
        public string Negative { get; set; }
        public string Invalid { get; set; }
        public string Cell1 { get; set; }
        public string Cell2 { get; set; }
        public string Cell3 { get; set; }
        public string Cell4 { get; set; }

    }
}
