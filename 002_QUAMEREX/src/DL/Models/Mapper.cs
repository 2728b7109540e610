/*
 * Turns stored calculation elements, each a string array holding a kind ("Parameter", "Action",
 * "Scalar" or "Unit") and then a value, into RuleCalcListItem rows. MapToRuleCalcItems builds one
 * row per recognized element and resolves parameter names against the given ParameterM collection
 * through GetParameterMFromCollByName. Elements of any other kind, and parameters that cannot be
 * resolved, produce no row. Empty input yields a single starter row instead.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using QUAMEREX.PL.Models;

namespace QUAMEREX.DL.Models
{
    public static class Mapper
    {
        /// <summary>
        /// Each array is read at index 0 for its kind, and at index 1 for its value in every kind
        /// except Unit.
        /// </summary>
        public static List<QUAMEREX.PL.Models.RuleCalcListItem> MapToRuleCalcItems(List<string[]> calcElmntColl,
            ObservableCollection<ParameterM> paramColl, bool isQuantity = false) // 대상 파라미터가 수량 타입일때는 isQuantity를 true로 설정
        {
            List<RuleCalcListItem> calcItems = new List<RuleCalcListItem>();

            // With nothing stored, one starter row is returned so the list is never empty. As the
            // only row, it keeps its delete button hidden.
            if (calcElmntColl.Count == 0)
            {
                if (isQuantity == true) // 대상 파라미터 타입이 수량일때에는
                {
                    RuleCalcListItem item = new RuleCalcListItem(paramColl) { IsEnabledCmbBoxUnits = false };
                    item.TypeItem = new StaticTypeItem() { StaticType = "Unit" };
                    calcItems.Add(item);
                }
                else
                {
                    RuleCalcListItem item = new RuleCalcListItem(paramColl);
                    item.TypeItem = item.StaticTypeColl.ToList().Find(x => x.StaticType.Equals("Parameter"));
                    calcItems.Add(item);
                }
                return calcItems;
            }
            foreach (var calcElmnt in calcElmntColl)
            {
                if (calcElmnt[0].Equals("Parameter"))
                {
                    // A name that matches no entry in paramColl drops the element silently, so the
                    // result can be shorter than the input.
                    var rvtParam = GetParameterMFromCollByName(paramColl, calcElmnt[1]);
                    if (rvtParam is null)
                        continue;

                    RuleCalcListItem item = new RuleCalcListItem(paramColl);
                    item.TypeItem = item.StaticTypeColl.ToList().Find(x => x.StaticType.Equals("Parameter"));
                    item.IsVisibleParamCmbBox = true;
                    item.RvtParameter = rvtParam;
                    calcItems.Add(item);
                }
                else if (calcElmnt[0].Equals("Action"))
                {
                    RuleCalcListItem item = new RuleCalcListItem(paramColl);
                    item.TypeItem = item.StaticTypeColl.ToList().Find(x => x.StaticType.Equals("Action"));
                    // The action name is matched ignoring case. If no action matches, Find leaves
                    // StaticActionItem null.
                    item.StaticActionItem = item.StaticActionColl.ToList().Find(x => x.StaticType.Equals(calcElmnt[1], StringComparison.OrdinalIgnoreCase));
                    item.IsVisibleActionCmbBox = true;
                    calcItems.Add(item);
                }
                else if (calcElmnt[0].Equals("Scalar"))
                {
                    RuleCalcListItem item = new RuleCalcListItem(paramColl);
                    item.TypeItem = item.StaticTypeColl.ToList().Find(x => x.StaticType.Equals("Scalar"));
                    item.TxtScalarBox = calcElmnt[1];
                    item.IsVisibleScalarBox = true;
                    calcItems.Add(item);
                }
                else if (calcElmnt[0].Equals("Unit"))
                {
                    // Unit rows get a new StaticTypeItem rather than one taken from
                    // StaticTypeColl, and their unit combo box is disabled.
                    RuleCalcListItem item = new RuleCalcListItem(paramColl) { IsEnabledCmbBoxUnits = false };
                    item.TypeItem = new StaticTypeItem() { StaticType = "Unit" };
                    calcItems.Add(item);
                }
            }

            // Position is counted in the built list, not in the input, so if the first input
            // element was skipped, the next surviving row keeps its button hidden. For example,
            // three rows give hidden, shown, shown.
            int count = 0;
            calcItems.ForEach(x =>
            {
                if (count > 0) // 첫번째 줄 삭제버튼 제외
                {
                    x.IsVisibleDltBtn = true;
                }
                count++;
            });

            return calcItems;
        }

        private static ParameterM? GetParameterMFromCollByName(ObservableCollection<ParameterM> coll, string name)
        {
            // The reserved names Unit and Scalar are matched against Rvt_Mapping case-sensitively,
            // returning the first such entry or null.
            if (name.Equals("Unit", StringComparison.OrdinalIgnoreCase))
            {
                ParameterM? result = null;
                result = coll.ToList().Find(x => x.Rvt_Mapping.Equals("Unit"));
                return result;
            }
            else if (name.Equals("Scalar", StringComparison.OrdinalIgnoreCase))
            {
                ParameterM? result = null;
                result = coll.ToList().Find(x => x.Rvt_Mapping.Equals("Scalar"));
                return result;
            }
            foreach (var item in coll)
            {
                // Built-in entries are compared by the BuiltInParameter member name of their id,
                // and the others by ParameterName ignoring case. The first match in collection
                // order wins.
                if (item.IsBuiltInParameter)
                {
                    if(item.RvtParameterObj == null)
                    {
                        continue;
                    }
                    // An id value with no BuiltInParameter member gives a null name, which never
                    // equals name, so that entry is passed over.
                    if (name.Equals(Enum.GetName(typeof(BuiltInParameter),item.RvtParameterObj.Id.Value), StringComparison.OrdinalIgnoreCase))
                    {
                        return item;
                    }
                }
                else
                {
                    if (name.Equals(item.ParameterName, StringComparison.OrdinalIgnoreCase))
                    {
                        return item;
                    }
                }
            }
            return null;
        }
    }
}
