/*
 * Describes one catalog that is read from and saved to JSON: identity and metadata strings, its
 * configuration, and a table of units. Items refer to units by integer id. TryToAddUnits looks up
 * a unit string or registers it, taking the next free id from Units and a calculation type from
 * the configuration's unit definitions. IsNewerCatalog compares two catalogs by uid and creation
 * date.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using QUAMEREX.Utils;

namespace QUAMEREX.DL.Models
{
    public class CatalogInfo
    {
        [JsonProperty("uid")]
        public string Uid { get; set; } = string.Empty;

        [JsonProperty("name")]
        public string Name { get; set; } = string.Empty;
        [JsonProperty("version")]
        public string Version { get; set; } = string.Empty;
        [JsonProperty("created_date")]
        public string CreatedDate { get; set; } = string.Empty;
        [JsonProperty("description")]
        public string Description { get; set; } = string.Empty;
        [JsonProperty("img_base_64")]
        public string Img_base_64 { get; set; } = string.Empty;
        /// <summary>
        /// Set at runtime; JsonIgnore keeps the file path out of the saved JSON.
        /// </summary>
        [JsonIgnore]
        public string CatalogFullPath { get; set; }

        [JsonProperty("catalogconfiguration")]
        public CatalogConfiguration CatalogConfiguration { get; set; } = new();

        [JsonProperty("units")]
        public Units Units { get; set; } = new();
        public int TryToAddUnits(string unit)
        {
            int unitId = -1;

            // Matching ignores case, so "M2" and "m2" share one entry, and the id of the first
            // match is returned.
            IEnumerable<UnitsCatalog> unitsCat = Units.CatalogUnits.Where(x => string.Compare(x.UnitValue, unit, ignoreCase: true) == 0);

            if (unitsCat.Count() == 0)
            {
                // One more than the largest existing id, so an empty table starts at 0.
                unitId = Units.GetNewId();
                // Find uses an exact, case-sensitive match, unlike the search above; with no
                // matching definition the new unit gets CalcType.Empty.
                CatalogHelper.CalcType calcType = Find(unit);
                Units.CatalogUnits.Add(new UnitsCatalog(unitId, unit, calcType));
            }
            else
            {
                unitId = unitsCat.First().id;
            }
            return unitId;
        }

        private CatalogHelper.CalcType Find(string unit)
        {
            foreach (CatalogUnitDefinition definition in CatalogConfiguration.CatalogUnitDefinitions)
            {
                if (definition.UnitValue.Equals(unit))
                {
                    return definition.CalcType;
                }
            }
            return CatalogHelper.CalcType.Empty;
        }
        public UnitsCatalog? FindeUnitCatalogById(int cutUnitIId)
        {
            return Units.CatalogUnits.Find(x => x.id == cutUnitIId);
        }
        public TreeItem? GetCatalogItemById(string _catId, string _itemId)
        {
            TreeItem? result = new TreeItem();
            return null;
        }
        private static void GetCatalogItemById(List<TreeItem> _catalogs, string _itemId, ref TreeItem? _catalogItem)
        {
            if (_catalogs != null)
            {
                foreach (var catalog in _catalogs)
                {
                    if (catalog.ItemId.Equals(_itemId))
                    {
                        _catalogItem = catalog;
                        break;
                    }
                    else
                    {
                        GetCatalogItemById(catalog.Children, _itemId, ref _catalogItem);
                    }
                }
            }
        }
        /// <summary>
        /// True only when the uids match ignoring case and the other catalog's CreatedDate is
        /// strictly later than this one's; equal dates give false.
        /// </summary>
        public bool IsNewerCatalog(CatalogInfo catalogInfo)
        {
            if (Uid.Equals(catalogInfo.Uid, StringComparison.OrdinalIgnoreCase) &&
                IsPeriodNewer(catalogInfo.CreatedDate)
                )
            {
                return true;
            }
            return false;
        }
        private bool IsPeriodNewer(string periodValue)
        {
            // Both strings go through DateTime.Parse with the current culture, so an empty or
            // unreadable date on either side throws FormatException rather than returning false.
            DateTime date1 = DateTime.Parse(periodValue);
            DateTime date2 = DateTime.Parse(CreatedDate);

            int result = DateTime.Compare(date1, date2);

            if (result > 0)
            {
                return true;
            }
            return false;
        }
    }
}
