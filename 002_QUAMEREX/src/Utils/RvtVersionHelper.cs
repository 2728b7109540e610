/*
 * Provides thin wrappers over Revit's ParameterUtils and UnitUtils, keyed on a parameter's type id
 * or unit type id, plus a check for whether an element is visible in a view.
 */
using Autodesk.Revit.DB;
using System;
using System.Linq;

namespace QUAMEREX.Utils
{
    public static class RvtVersionHelper
    {
        public static bool IsBuildInParameter(Parameter parameter)
        {
            // Tests the parameter's definition id, not its value.
            if (ParameterUtils.IsBuiltInParameter(parameter.GetTypeId()))
            {
                return true;
            }
            return false;
        }

        public static bool IsUnit(Parameter parameter)
        {
            if (UnitUtils.IsUnit(parameter.GetUnitTypeId()))
            {
                return true;
            }
            return false;
        }

        public static string GetTypeCatalogStringForUnit(Parameter parameter)
        {
            // Passes the unit type id straight through, so whatever UnitUtils accepts or rejects
            // for that id applies here.
            return UnitUtils.GetTypeCatalogStringForUnit(parameter.GetUnitTypeId());
        }

        /// <summary>
        /// True if the view shows el: its elements of el's category hold one whose ID_PARAM is
        /// el.Id. el.Category must be non-null.
        /// </summary>
        public static bool IsElementVisibleInView(View view, Element el)
        {
            if (view == null)
                throw new ArgumentNullException(nameof(view));

            if (el == null)
                throw new ArgumentNullException(nameof(el));

            Document doc = el.Document;
            ElementId id = el.Id;
            // Matches on the element id parameter, so at most the one element el can pass.
            FilterRule fRule = ParameterFilterRuleFactory.CreateEqualsRule(new ElementId(BuiltInParameter.ID_PARAM), id);
            ElementParameterFilter filter = new ElementParameterFilter(fRule);
            Category elCategory = el.Category;

            // The category filter is a quick filter and is applied before the slower parameter
            // filter, which narrows the set first.
            ElementCategoryFilter categoryFilter = new ElementCategoryFilter(elCategory.Id);
            // Collecting with view.Id limits results to elements visible in that view, and the
            // view is looked up in el's document.
            FilteredElementCollector collector = new FilteredElementCollector(doc, view.Id)
                .WhereElementIsNotElementType()
                .WherePasses(categoryFilter)
                .WherePasses(filter);
            return collector.Any();
        }
    }
}
