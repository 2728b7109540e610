/*
 * Mirrors a JSON document of unit types, each with a uid, a type string and a list of calculation
 * units. The three lowercase CalculationUnit properties have no JsonProperty attribute, so
 * Json.NET binds them under their own names; all other properties use the keys given.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace QUAMEREX.DL.Models
{
    public class UnitsRvtCatalog
    {
        [JsonProperty("units")]
        public List<UnitsRvt> UnitsRvts { get; set; } = new List<UnitsRvt>();
    }
    public class UnitsRvt
    {
        [JsonProperty("uid")]
        public string Uid { get; set; }
        [JsonProperty("type")]
        public string Type { get; set; }
        [JsonProperty("calculation_units")]
        public List<CalculationUnit> Calculation_units { get; set; } = new List<CalculationUnit>();

    }
    public class CalculationUnit
    {
        [JsonProperty("uid")]
        public string Uid { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        public string rvt_mapping_2020 { get; set; }
        public string rvt_mapping_2023 { get; set; }
        public string correction_formula { get; set; }
    }
}
