/*
 * Accumulates user catalog selections into a four-level tree of category, family, type and catalog
 * nodes. Each incoming item is expected to be a single chain with one child per level.
 * AddToCatalogSelected walks the existing tree level by level and grafts the rest of the incoming
 * chain at the first level where no match is found.
 */
using System;
using System.Collections.Generic;

namespace QUAMEREX.DL.Models
{
    public class SelectedCatalogTreeViewItem
    {
        private readonly List<SelectedTreeViewItem> selectedTreeViewItems = new List<SelectedTreeViewItem>();
        public List<SelectedTreeViewItem> SelectedTreeViewItems => selectedTreeViewItems;

        /// <summary>
        /// Добавить в категорию выбранные пользователем каталоги
        /// </summary>
        /// <param name="selectedTreeViewItem"></param>
        public void AddToCatalogSelected(SelectedTreeViewItem selectedTreeViewItem)
        {
            // Categories match by RvtObjId; a new category is added whole, together with its
            // entire chain.
            SelectedTreeViewItem category = selectedTreeViewItems.Find(x => x.RvtObjId == selectedTreeViewItem.RvtObjId);
            if (category == null)
            {
                selectedTreeViewItems.Add(selectedTreeViewItem);
                return;
            }
            else
            {
                // Families match by Title, ignoring case; the incoming item must have a child at
                // every level indexed here.
                SelectedTreeViewItem _family = category.Childs.Find(x => x.Title.Equals(selectedTreeViewItem.Childs[0].Title, StringComparison.OrdinalIgnoreCase));
                if (_family == null)
                {
                    category.Childs.Add(selectedTreeViewItem.Childs[0]);
                    return;
                }
                else
                {
                    // Types match by RvtObjId, like categories.
                    SelectedTreeViewItem _type = _family.Childs.Find(x => x.RvtObjId == selectedTreeViewItem.Childs[0].Childs[0].RvtObjId);
                    if (_type == null)
                    {
                        _family.Childs.Add(selectedTreeViewItem.Childs[0].Childs[0]);
                        return;
                    }
                    else
                    {
                        // Catalogs need both RvtObjId and an exact, case-sensitive Title to match;
                        // when one already exists, nothing is added, so duplicates are dropped.
                        SelectedTreeViewItem _catalog = _type.Childs.Find(x => x.RvtObjId == selectedTreeViewItem.Childs[0].Childs[0].Childs[0].RvtObjId &&
                                                                       x.Title.Equals(selectedTreeViewItem.Childs[0].Childs[0].Childs[0].Title)); ;
                        if (_catalog == null)
                        {
                            _type.Childs.Add(selectedTreeViewItem.Childs[0].Childs[0].Childs[0]);
                        }
                    }
                }
            }
        }
    }
}
