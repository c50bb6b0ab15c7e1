/*
 * Keeps a table of countries, each a name and a two-letter code, in SQLite through a connection
 * that the Xamarin.Forms dependency service supplies. The constructor opens that connection and
 * creates the table, so every other method depends on it having run first. Callers can read rows
 * with SQL text they supply, insert single rows, empty the table, or reset it to a fixed built-in
 * list of countries. The write methods report their outcome as a fixed string rather than a row
 * count or a database status.
 */
using System.Collections.Generic;
using SQLite;
using System.Linq;
using Xamarin.Forms;

namespace TorroTo
{
    public class CountryListDatabase
    {
        /// <summary>
        /// One connection shared by every method; it is set once in the constructor and never
        /// replaced.
        /// </summary>
        private SQLiteConnection conn;
        public CountryListDatabase()
        {
            // The platform project must register an ISQLite implementation with the dependency
            // service; the connection it returns serves this object for its whole lifetime.
            conn = DependencyService.Get<ISQLite>().GetConnection();
            // CreateTable builds the table from the CountryList mapping only when it is absent and
            // keeps existing rows, so a new instance does not lose stored countries.
            conn.CreateTable<CountryList>();
        }
        /// <summary>
        /// The caller's whole string runs as the SQL query, and each result column is matched to a
        /// CountryList property by name. ToList reads all results at once, so the caller gets a
        /// finished list rather than a lazy query.
        /// </summary>
        public IEnumerable<CountryList> GetCountryList(string Querryhere)
        {
            return conn.Query<CountryList>(Querryhere).ToList();
        }
        /// <summary>
        /// Maps the object's properties onto one new row. A database error is thrown as an
        /// exception, so the fixed return value is reached only after the insert completes.
        /// </summary>
        public string AddCountryList(CountryList row)
        {
            conn.Insert(row);
            return "success";
        }
        /// <summary>
        /// Removes every row but keeps the table itself; the list that Query returns is discarded
        /// because a delete yields no rows.
        /// </summary>
        public string DeleteCountryList()
        {
            conn.Query<CountryList>("delete from CountryList");
            return "success";
        }
        /// <summary>
        /// Deleting first means repeated calls leave one copy of each country instead of stacking
        /// duplicates.
        /// </summary>
        public string InsertCountryList()
        {
            // Without this clear, every row from an earlier seed or an AddCountryList call would
            // remain beside the new rows.
            conn.Query<CountryList>("delete from CountryList");

            // A single multi-row INSERT writes the whole list, with values given in name-then-code
            // order; for example ('India','IN') becomes a row with name India and code IN.
            conn.Query<CountryList>("INSERT INTO 'CountryList' ('name', 'code') VALUES ('AndorrA','AD'),('United Arab Emirates','AE'),('Afghanistan','AF'),('Antigua and Barbuda','AG'),('Anguilla','AI'),('Albania','AL'),('Armenia','AM'),('Netherlands Antilles','AN'),('Angola','AO'),('Antarctica','AQ'),('Argentina','AR'),('American Samoa','AS'),('Austria','AT'),('Australia','AU'),('Aruba','AW'),('Aland Islands','AX'),('Azerbaijan','AZ'),('Bosnia and Herzegovina','BA'),('Barbados','BB'),('Bangladesh','BD'),('Belgium','BE'),('Burkina Faso','BF'),('Bulgaria','BG'),('Bahrain','BH'),('Burundi','BI'),('Benin','BJ'),('Bermuda','BM'),('Brunei Darussalam','BN'),('Bolivia','BO'),('Brazil','BR'),('Bahamas','BS'),('Bhutan','BT'),('Bouvet Island','BV'),('Botswana','BW'),('Belarus','BY'),('Belize','BZ'),('Canada','CA'),('Cocos (Keeling) Islands','CC'),('Congo, The Democratic Republic of the','CD'),('Central African Republic','CF'),('Congo','CG'),('Switzerland','CH'),('Cote D-Ivoire','CI'),('Cook Islands','CK'),('Chile','CL'),('Cameroon','CM'),('China','CN'),('Colombia','CO'),('Costa Rica','CR'),('Serbia and Montenegro','CS'),('Cuba','CU'),('Cape Verde','CV'),('Christmas Island','CX'),('Cyprus','CY'),('Czech Republic','CZ'),('Germany','DE'),('Djibouti','DJ'),('Denmark','DK'),('Dominica','DM'),('Dominican Republic','DO'),('Algeria','DZ'),('Ecuador','EC'),('Estonia','EE'),('Egypt','EG'),('Western Sahara','EH'),('Eritrea','ER'),('Spain','ES'),('Ethiopia','ET'),('Finland','FI'),('Fiji','FJ'),('Falkland Islands (Malvinas)','FK'),('Micronesia, Federated States of','FM'),('Faroe Islands','FO'),('France','FR'),('Gabon','GA'),('United Kingdom','GB'),('Grenada','GD'),('Georgia','GE'),('French Guiana','GF'),('Guernsey','GG'),('Ghana','GH'),('Gibraltar','GI'),('Greenland','GL'),('Gambia','GM'),('Guinea','GN'),('Guadeloupe','GP'),('Equatorial Guinea','GQ'),('Greece','GR'),('South Georgia and the South Sandwich Islands','GS'),('Guatemala','GT'),('Guam','GU'),('Guinea-Bissau','GW'),('Guyana','GY'),('Hong Kong','HK'),('Heard Island and Mcdonald Islands','HM'),('Honduras','HN'),('Croatia','HR'),('Haiti','HT'),('Hungary','HU'),('Indonesia','ID'),('Ireland','IE'),('Israel','IL'),('Isle of Man','IM'),('India','IN'),('British Indian Ocean Territory','IO'),('Iraq','IQ'),('Iran, Islamic Republic Of','IR'),('Iceland','IS'),('Italy','IT'),('Jersey','JE'),('Jamaica','JM'),('Jordan','JO'),('Japan','JP'),('Kenya','KE'),('Kyrgyzstan','KG'),('Cambodia','KH'),('Kiribati','KI'),('Comoros','KM'),('Saint Kitts and Nevis','KN'),('Korea, Democratic People S Republic of','KP'),('Korea, Republic of','KR'),('Kuwait','KW'),('Cayman Islands','KY'),('Kazakhstan','KZ'),('Lao People S Democratic Republic','LA'),('Lebanon','LB'),('Saint Lucia','LC'),('Liechtenstein','LI'),('Sri Lanka','LK'),('Liberia','LR'),('Lesotho','LS'),('Lithuania','LT'),('Luxembourg','LU'),('Latvia','LV'),('Libyan Arab Jamahiriya','LY'),('Morocco','MA'),('Monaco','MC'),('Moldova, Republic of','MD'),('Madagascar','MG'),('Marshall Islands','MH'),('Macedonia, The Former Yugoslav Republic of','MK'),('Mali','ML'),('Myanmar','MM'),('Mongolia','MN'),('Macao','MO'),('Northern Mariana Islands','MP'),('Martinique','MQ'),('Mauritania','MR'),('Montserrat','MS'),('Malta','MT'),('Mauritius','MU'),('Maldives','MV'),('Malawi','MW'),('Mexico','MX'),('Malaysia','MY'),('Mozambique','MZ'),('Namibia','NA'),('New Caledonia','NC'),('Niger','NE'),('Norfolk Island','NF'),('Nigeria','NG'),('Nicaragua','NI'),('Netherlands','NL'),('Norway','NO'),('Nepal','NP'),('Nauru','NR'),('Niue','NU'),('New Zealand','NZ'),('Oman','OM'),('Panama','PA'),('Peru','PE'),('French Polynesia','PF'),('Papua New Guinea','PG'),('Philippines','PH'),('Pakistan','PK'),('Poland','PL'),('Saint Pierre and Miquelon','PM'),('Pitcairn','PN'),('Puerto Rico','PR'),('Palestinian Territory, Occupied','PS'),('Portugal','PT'),('Palau','PW'),('Paraguay','PY'),('Qatar','QA'),('Reunion','RE'),('Romania','RO'),('Russian Federation','RU'),('RWANDA','RW'),('Saudi Arabia','SA'),('Solomon Islands','SB'),('Seychelles','SC'),('Sudan','SD'),('Sweden','SE'),('Singapore','SG'),('Saint Helena','SH'),('Slovenia','SI'),('Svalbard and Jan Mayen','SJ'),('Slovakia','SK'),('Sierra Leone','SL'),('San Marino','SM'),('Senegal','SN'),('Somalia','SO'),('Suriname','SR'),('Sao Tome and Principe','ST'),('El Salvador','SV'),('Syrian Arab Republic','SY'),('Swaziland','SZ'),('Turks and Caicos Islands','TC'),('Chad','TD'),('French Southern Territories','TF'),('Togo','TG'),('Thailand','TH'),('Tajikistan','TJ'),('Tokelau','TK'),('Timor-Leste','TL'),('Turkmenistan','TM'),('Tunisia','TN'),('Tonga','TO'),('Turkey','TR'),('Trinidad and Tobago','TT'),('Tuvalu','TV'),('Taiwan, Province of China','TW'),('Tanzania, United Republic of','TZ'),('Ukraine','UA'),('Uganda','UG'),('United States Minor Outlying Islands','UM'),('United States','US'),('Uruguay','UY'),('Uzbekistan','UZ'),('Holy See (Vatican City State)','VA'),('Saint Vincent and the Grenadines','VC'),('Venezuela','VE'),('Virgin Islands, British','VG'),('Virgin Islands, U.S.','VI'),('Viet Nam','VN'),('Vanuatu','VU'),('Wallis and Futuna','WF'),('Samoa','WS'),('Yemen','YE'),('Mayotte','YT'),('South Africa','ZA'),('Zambia','ZM'),('Zimbabwe','ZW')");
            // The same string comes back as from the other write methods; the caller gets no count
            // of the rows inserted.
            return "success";

        }
    }
}
