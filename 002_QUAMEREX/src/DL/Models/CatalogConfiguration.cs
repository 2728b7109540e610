/*
 * Groups the Excel column layout with the list of unit definitions; both start as empty objects
 * rather than null, so they can be read before any JSON is loaded.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace QUAMEREX.DL.Models
{
    public class CatalogConfiguration
    {
        [JsonProperty("ExcelConfiguration")]
        public ExcelConfiguration ExcelConfiguration { get; set; } = new();
        [JsonProperty("CatalogUnitDefinitions")]
        public List<CatalogUnitDefinition> CatalogUnitDefinitions { get; set; } = new();
    }
}
