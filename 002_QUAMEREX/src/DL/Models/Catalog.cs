/*
 * JSON catalog with header info under "catalog_Info" and tree items under "data"; both start
 * non-null and empty.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace QUAMEREX.DL.Models
{
    public class Catalog
    {
        [JsonProperty("catalog_Info")]
        public CatalogInfo CatalogInfo { get; set; } = new CatalogInfo();

        [JsonProperty("data")]
        public List<TreeItem> Data { get; set; } = new List<TreeItem>();
    }
}
