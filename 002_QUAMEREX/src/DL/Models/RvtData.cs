/*
 * Records an element id with a creation timestamp and orders records by id; the Extensions methods
 * add to and remove from lists of them, matching ids case-insensitively so a list never gains a
 * second entry for the same id.
 */
using System;
using System.Collections.Generic;

namespace QUAMEREX.DL.Models
{
    public class RvtData : IComparable
    {
        /// <summary>
        /// Id элемента: экземпляра или типоразмера
        /// </summary>
        public string ItemId { get; set; } = string.Empty;

        /// <summary>
        /// Taken in local time when the object is constructed, not when it is added to a list.
        /// </summary>
        public DateTime CraetionDate { get; set; } = DateTime.Now;

        public RvtData(string itemId)
        {
            ItemId = itemId;
        }

        public int CompareTo(object obj)
        {
            // Any instance sorts after null.
            if (obj == null) return 1;

            RvtData otherRvtData = obj as RvtData;

            // string.CompareTo is culture-sensitive and case-aware, unlike the case-insensitive
            // ordinal matching in Extensions; a non-RvtData argument throws.
            if (otherRvtData != null)
                return ItemId.CompareTo(otherRvtData.ItemId);

            else
                throw new ArgumentException(Module.rstr("ID_5368"));
        }
    }

    public static class Extensions
    {
        /// <summary>
        /// Не добавляет если Id Существует
        /// </summary>
        /// <param name="list"></param>
        /// <param name="itemId"></param>
        public static void AddNewItemIfNotContain(this List<RvtData> list, string itemId)
        {
            // Linear scan: with "ABC" already present, adding "abc" returns early and nothing is
            // added.
            foreach (var item in list)
            {
                if (item.ItemId.Equals(itemId, StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }
            }

            list.Add(new RvtData(itemId));
        }

        /// <summary>
        /// Удалить присоединенные данные
        /// </summary>
        /// <param name="list"></param>
        /// <param name="itemId"></param>
        public static void RemoveItem(this List<RvtData> list, string itemId)
        {
            // Find returns null when no id matches, and Remove(null) then finds nothing and leaves
            // the list unchanged; only the first match is removed.
            var item = list.Find(x => x.ItemId.Equals(itemId, StringComparison.OrdinalIgnoreCase));
            list.Remove(item);
        }
    }
}
