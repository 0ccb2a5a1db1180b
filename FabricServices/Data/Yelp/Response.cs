using System.Collections.Generic;
using Newtonsoft.Json;

namespace Fabric.Services.Data.Yelp
{
    /// <summary>
    /// The business search reply; distance is in meters from the searched place.
    /// </summary>
    internal class Response
    {
        public IList<FoundBusiness> businesses { get; set; }

        internal class FoundBusiness
        {
            public string name { get; set; }

            public double rating { get; set; }

            [JsonProperty("review_count")] public int reviewCount { get; set; }

            public string url { get; set; }

            public double distance { get; set; }
        }
    }
}
