/*
 * Holds the uid of one catalog, stored in JSON under the key "uid".
 */
using Newtonsoft.Json;

namespace QUAMEREX.DL.Models
{
    public class ActiveCatalog
    {
        [JsonProperty("uid")]
        public string Uid { get; set; } = string.Empty;
    }
}
