using Newtonsoft.Json;
using System.Collections.Generic;

namespace zClassChkVals
{
    /*
[
    {
        "place_id": 299910531,
        "licence": "Data © OpenStreetMap contributors, ODbL 1.0. http://osm.org/copyright",
        "osm_type": "way",
        "osm_id": 102049146,
        "boundingbox": [
            "40.9686351",
            "40.9813429",
            "17.3669829",
            "17.3854935"
        ],
        "lat": "40.9726196",
        "lon": "17.3793187",
        "display_name": "Molfetta, Barletta-Andria-Trani, Apulia, Italy",
        "class": "place",
        "type": "town",
        "importance": 0.6866448929692732,
        "address": {
            "town": "Molfetta",
            "county": "Barletta-Andria-Trani",
            "state": "Apulia",
            "country": "Italy",
            "country_code": "it"
        }
    }
]
    */

    public class GeoData
    {
        /// <summary>
        /// The sample ids shown fit in int, while osm_id uses long.
        /// </summary>
        public int place_id { get; set; }
        public string licence { get; set; }
        [JsonProperty("osm_type")]
        public string osm_typ { get; set; }
        public long osm_id { get; set; }
        public List<string> boundingbox { get; set; }
        /// <summary>
        /// Coordinates stay strings, as the service sends them. The bounding box holds four strings
        /// in the order seen in the sample.
        /// </summary>
        public string lat { get; set; }
        public string lon { get; set; }
        public string display_name { get; set; }
        [JsonProperty("class")]
        public string klasse { get; set; }
        public string type { get; set; }
        public double importance { get; set; }
        /// <summary>
        /// Address keys differ with the kind of place, for example town, county, state, country and
        /// country_code in the sample.
        /// </summary>
        public Dictionary<string,string> address { get; set; }

        public GeoData()
        { }
    }
}
