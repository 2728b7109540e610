/*
 * Represents one catalog item in a tree, built either empty or from a single DataRow using the
 * column indexes in an ExcelConfiguration. Every cell is read through GetParsedExcelString, which
 * trims the text and returns an empty string for a column past the end of the row. Children starts
 * as an empty list, so a new item can be walked without null checks.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Data;

namespace QUAMEREX.DL.Models
{
    public class TreeItem
    {
        public string ItemId { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        [JsonIgnore]
        public string Unit { get; set; } = string.Empty;
        public int Quantity { get; set; } = 0;
        public double Price { get; set; } = 0;
        public bool IsPrice { get; set; } = false;
        public bool IsExpanded { get; set; } = false;
        public int CatUnitId { get; set; } = 0;
        public string ItemCategoryName { get; set; } = string.Empty;
        public List<TreeItem> Children { get; set; }

        public TreeItem()
        {
            Children = new List<TreeItem>();
        }
        public TreeItem(DataRow row, ExcelConfiguration xlsxConf) : this()
        {
            ItemId = GetParsedExcelString(row, xlsxConf.ItemId);
            Description = GetParsedExcelString(row, xlsxConf.Description);
            Unit = GetParsedExcelString(row, xlsxConf.Unit);
            // Optional columns are read only when their index is zero or more; an index of -1
            // skips the column and keeps the default.
            if(xlsxConf.Quantity >= 0)
            {
                string quant = GetParsedExcelString(row,xlsxConf.Quantity);
                // Like Price, a quantity that does not parse as a whole number leaves 0.
                if (!string.IsNullOrEmpty(quant) && int.TryParse(quant, out int qnt))
                    Quantity = qnt;
            }
            if(xlsxConf.ItemCategoryName >= 0)
            {
                ItemCategoryName = GetParsedExcelString(row, xlsxConf.ItemCategoryName);
            }
            if(xlsxConf.Price>= 0)
            {
                string price = GetParsedExcelString(row, xlsxConf.Price);
                // IsPrice is set only when the cell parses as a double under the current culture,
                // so it tells a real price of 0 apart from an empty or unreadable cell.
                if (double.TryParse(price, out double prce))
                {
                    Price = prce;
                    IsPrice = true;
                }
            }
        }

        private string GetParsedExcelString(DataRow row, int fieldPosition)
        {
            // A position past the last cell, for example index 5 in a 5-cell row, gives "" instead
            // of an out-of-range exception.
            if (row.ItemArray.Length - 1 < fieldPosition)
                return "";
            string result = row[fieldPosition].ToString().Trim();
            return result;
        }
    }
}
