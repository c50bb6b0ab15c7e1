/*
 * Name and code pair for one country, both kept as strings.
 */
namespace TorroTo
{
    public class CountryList
    {
        public string name { get; set; }
        public string code { get; set; }
    }
}
