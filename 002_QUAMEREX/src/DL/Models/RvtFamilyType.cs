/*
 * JSON models for Revit project data: a category holds families, a family holds types, and types
 * and instances share the uid and id fields of RvtBaseElement; a separate class carries a catalog
 * uid.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace QUAMEREX.DL.Models
{
    public class RvtBaseElement
    {
        //Unique id
        [JsonProperty("uid")]
        public string Uid { get; set; }

        /// <summary>
        /// Integer id under "id", kept separate from the string uid.
        /// </summary>
        [JsonProperty("id")]
        public int Id { get; set; }
    }

    public class RvtProjCatalogData
    {
        [JsonProperty("catalog_uid")]
        public string CatalogUid { get; set; }
    }

    public class RvtCategory
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Families and Types are not initialized, so they stay null unless set or deserialized.
        /// </summary>
        [JsonProperty("families")]
        public List<RvtFamily> Families { get; set; }
    }

    public class RvtFamily
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("types")]
        public List<RvtType> Types { get; set; }
    }

    public class RvtType : RvtBaseElement
    {
        [JsonProperty("name")]
        public string Name { get; set; }
    }

    public class RvtInstance : RvtBaseElement
    {
        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
