/*
 * Maps a unit string to a calculation type and two related uids; Clone's shallow copy is fully
 * independent because every member is a string or an enum.
 */
using System;
using QUAMEREX.Utils;

namespace QUAMEREX.DL.Models
{
    public class CatalogUnitDefinition : ICloneable
    {
        public string UnitValue { get; set; } = string.Empty;
        public CatalogHelper.CalcType CalcType { get; set; } = CatalogHelper.CalcType.Area;
        public string CalcTypeUid { get; set; } = Empty.EmptyUidStr;
        public string CalcTypeUnitsUid { get; set; } = Empty.EmptyUidStr;

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
