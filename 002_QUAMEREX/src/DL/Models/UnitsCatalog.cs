/*
 * Keeps the catalog's unit table, where each entry pairs an integer id with a unit string and a
 * calculation type. GetNewId scans every entry and returns one more than the largest id, so an
 * empty list gives 0 and ids {0, 3} give 4. Ids in gaps are never reused.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using QUAMEREX.Utils;

namespace QUAMEREX.DL.Models
{
    public class Units
    {
        [JsonProperty("units_system")]
        public string Units_system { get; set; } = string.Empty;
        [JsonProperty("catalog")]
        public List<UnitsCatalog> CatalogUnits { get; set; } = new List<UnitsCatalog>();

        public int GetNewId()
        {
            int maxId = -1;
            foreach (UnitsCatalog unit in CatalogUnits.ToList())
            {
                if (maxId <= unit.id)
                    maxId = unit.id;
            }
            return maxId + 1;
        }
    }
    public class UnitsCatalog
    {
        [JsonProperty("id")]
        public int id { get; set; } = 0;
        [JsonProperty("unitvalue")]
        public string UnitValue { get; set; } = string.Empty;
        [JsonProperty("calctype")]
        public CatalogHelper.CalcType CalcType { get; set; } = CatalogHelper.CalcType.Empty;
        [JsonProperty("displayname")]
        public string DisplayName { get; set; } = string.Empty;
        /// <summary>
        /// Json.NET calls this constructor when it deserializes, matching the parameters to the
        /// keys "id", "unitvalue" and "calctype" by name without regard to case, and then sets
        /// DisplayName.
        /// </summary>
        [JsonConstructor]
        public UnitsCatalog(int id, string unitValue, CatalogHelper.CalcType calcType = CatalogHelper.CalcType.Empty)
        {
            this.id = id;
            UnitValue = unitValue;
            CalcType = calcType;
        }
    }
}
