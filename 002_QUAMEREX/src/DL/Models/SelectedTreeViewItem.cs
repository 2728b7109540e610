/*
 * Node of the selection tree: a title, Revit identifiers for the element it stands for, chosen
 * catalog items, and child nodes for the next level down.
 */
using System.Collections.Generic;

namespace QUAMEREX.DL.Models
{
    public class SelectedTreeViewItem
    {
        /// <summary>
        /// During merging, family nodes compare Title ignoring case and catalog nodes compare it
        /// exactly.
        /// </summary>
        public string Title { get; set; } = string.Empty;

        /// <summary>
        /// Это элемент ревит
        /// </summary>
        public bool IsRvtObj { get; set; } = false;

        // Revit Data
        public string Type_Uid { get; set; } = string.Empty;
        public string Inst_UId { get; set; } = string.Empty;
        public string Inst_Category_Name { get; set; } = string.Empty;
        public string Type_FamilyName { get; set; } = string.Empty;
        public string Type_Name { get; set; } = string.Empty;
        /// <summary>
        /// Key used to match category, type and catalog nodes when selections are merged.
        /// </summary>
        public long RvtObjId { get; set; }

        /// <summary>
        /// Коллекция выбранных пользователем id каталогов
        /// </summary>
        public List<CatalogItem> CatalogIds { get; set; } = new List<CatalogItem>();

        /// <summary>
        /// Уровни категория-семейство-типоразмер-инстанс
        /// </summary>
        public List<SelectedTreeViewItem> Childs { get; set; } = new List<SelectedTreeViewItem>();
    }
}
