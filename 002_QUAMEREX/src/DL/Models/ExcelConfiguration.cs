/*
 * Holds the DataRow column indexes TreeItem reads cells from; Quantity, Price and ItemCategoryName
 * default to -1, which TreeItem treats as a missing column. Clone copies every int.
 */
using System;

namespace QUAMEREX.DL.Models
{
    public class ExcelConfiguration : ICloneable
    {
        public int IndexShit { get; set; }
        public int StartRow { get; set; }
        public int MaxAmountColumns { get; set; }
        public int ItemId { get; set; }
        public int Description { get; set; }
        public int Unit { get; set; }
        public int Quantity { get; set; } = -1;
        public int Price { get; set; } = -1;
        public int ItemCategoryName { get; set; } = -1;
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
