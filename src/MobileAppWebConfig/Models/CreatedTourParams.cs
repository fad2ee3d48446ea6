/*
 * JSON body posted to the createdTour route, with member names fixed by JsonProperty and TourName
 * read from the tour record.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MobileAppWebConfig.Models
{
    public class CreatedTourParams
    {
        #region Properties

        [JsonProperty("Tokens")]
        public List<string> Tokens { get; set; }

        [JsonProperty("TourId")]
        public int TourId { get; set; }

        [JsonProperty("TourName")]
        public string TourName { get; set; }

        #endregion
    }
}
