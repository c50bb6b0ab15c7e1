/*
 * Three string properties, MasterName, UpdateY_N and LastUpdDtTm, with no logic.
 */
namespace TorroTo
{
    public class RequiredUpdate
    {
        public string MasterName { get; set; }
        public string UpdateY_N { get; set; }
        public string LastUpdDtTm { get; set; }
    }
}
