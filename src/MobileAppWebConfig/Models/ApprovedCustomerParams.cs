/*
 * JSON body for the approvedCustomer notification; JsonProperty fixes the member names sent, and
 * Tokens holds the "$"-split values from the command parameters.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MobileAppWebConfig.Models
{
    public class ApprovedCustomerParams
    {
        #region Properties

        [JsonProperty("Tokens")]
        public List<string> Tokens { get; set; }

        [JsonProperty("CustomerId")]
        public int CustomerId { get; set; }

        [JsonProperty("CustomerName")]
        public string CustomerName { get; set; }

        #endregion
    }
}
