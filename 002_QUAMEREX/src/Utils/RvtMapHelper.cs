/*
 * Turns a list of RuleCalcListItem rows into expression text for display, for evaluation and for
 * output, and evaluates that text with MathEval. The three Build methods walk the list in the same
 * branch order: a visible parameter name, then a visible static action, then a visible scalar. A
 * row matching none of these adds a lone space when its units box is disabled. The builders differ
 * only in what a parameter row contributes: its name, its converted value, or its bracketed
 * built-in name. CalcValue chains the calculation builder to the evaluator.
 */
using System;
using System.Collections.Generic;
using QUAMEREX.PL.Models;

namespace QUAMEREX.Utils
{
    public static class RvtMapHelper
    {
        public static string BuildForShowMathExpression(List<RuleCalcListItem> rulCalcColl)
        {
            string result = string.Empty;

            foreach (RuleCalcListItem item in rulCalcColl)
            {
                // RvtParameter is read before any other check, so every item needs a non-null
                // RvtParameter. Both arms of the conditional give a space, so each token is
                // wrapped in spaces: Length, * and 2 build " Length  *  2 ".
                if (!string.IsNullOrEmpty(item.RvtParameter.ParameterName) && item.IsVisibleParamCmbBox)
                {
                    result = result + (!string.IsNullOrEmpty(result) ? " " : " ") + $"{item.RvtParameter.ParameterName}" + " ";

                }
                else if (item.StaticActionItem != null && !string.IsNullOrEmpty(item.StaticActionItem.StaticType) && item.IsVisibleActionCmbBox)
                {
                    result = result + (!string.IsNullOrEmpty(result) ? " " : " ") + $"{item.StaticActionItem.StaticType}" + " ";
                }
                else if (!string.IsNullOrEmpty(item.TxtScalarBox) && item.IsVisibleScalarBox)
                {
                    result = result + (!string.IsNullOrEmpty(result) ? " " : " ") + $"{item.TxtScalarBox}" + " ";
                }
                else
                {
                    // A row matching no branch adds a space only when its units box is disabled;
                    // otherwise it adds nothing.
                    if (!item.IsEnabledCmbBoxUnits)
                    {
                        result += " ";
                    }
                }
            }

            return result;
        }

        public static string BuildForCalculationMathExpression(List<RuleCalcListItem> ruleCalcColl)
        {
            string result = string.Empty;

            foreach (RuleCalcListItem item in ruleCalcColl)
            {

                if (!string.IsNullOrEmpty(item.RvtParameter.ParameterName) && item.IsVisibleParamCmbBox)
                {
                    // Emits the converted value followed by one space, with no leading space.
                    // Values 3000, * and 2 build "3000  *  2 ", which CalcValue evaluates to 6000.
                    result = result + $"{item.RvtParameter.ConvertParamValue} ";

                }
                else if (item.StaticActionItem != null && !string.IsNullOrEmpty(item.StaticActionItem.StaticType) && item.IsVisibleActionCmbBox)
                {
                    result = result + (!string.IsNullOrEmpty(result) ? " " : " ") + $"{item.StaticActionItem.StaticType}" + " ";
                }
                else if (!string.IsNullOrEmpty(item.TxtScalarBox) && item.IsVisibleScalarBox)
                {
                    result = result + (!string.IsNullOrEmpty(result) ? " " : " ") + $"{item.TxtScalarBox}" + " ";
                }
                else
                {
                    if (!item.IsEnabledCmbBoxUnits)
                    {
                        result += " ";
                    }
                }
            }

            return result;
        }

        public static double CalculateMathExpression(string mathExpression)
        {
            try
            {
                MathEval.Expression expression = new MathEval.Expression(mathExpression);
                // Both evaluators in this class set scale 20 before calling Eval.
                expression.SetScale(20);
                return expression.Eval<double>();
            }
            catch (Exception ex)
            {
                // Parse and evaluation errors reach the caller, unlike in CalcValue.
                throw ex;
            }
        }

        public static string BuildForOutputMathExpression(List<RuleCalcListItem> ruleCalcColl)
        {
            string result = string.Empty;

            foreach (RuleCalcListItem item in ruleCalcColl)
            {
                if (!string.IsNullOrEmpty(item.RvtParameter.ParameterName) && item.IsVisibleParamCmbBox)
                {
                    // Parameters appear as [built-in name], with a leading space and no trailing
                    // space.
                    result = result + (!string.IsNullOrEmpty(result) ? " " : " ") + $"[{item.RvtParameter.GetBuiltInParameterName()}]";

                }
                else if (item.StaticActionItem != null && !string.IsNullOrEmpty(item.StaticActionItem.StaticType) && item.IsVisibleActionCmbBox)
                {
                    result = result + (!string.IsNullOrEmpty(result) ? " " : " ") + $"{item.StaticActionItem.StaticType}" + " ";
                }
                else if (!string.IsNullOrEmpty(item.TxtScalarBox) && item.IsVisibleScalarBox)
                {
                    result = result + (!string.IsNullOrEmpty(result) ? " " : " ") + $"{item.TxtScalarBox}" + " ";
                }
                else
                {
                    if (!item.IsEnabledCmbBoxUnits)
                    {
                        result += " ";
                    }
                }
            }

            return result;
        }


        public static double CalcValue(List<RuleCalcListItem> ruleCalcColl)
        {
            // Uses the same text as BuildForCalculationMathExpression, so parameter rows
            // contribute their converted values.
            string exp = BuildForCalculationMathExpression(ruleCalcColl);

            MathEval.Expression expression = new MathEval.Expression(exp);
            expression.SetScale(20);

            try
            {
                // Only failures inside Eval become 0. An exception from constructing the
                // expression or from SetScale is not caught. A returned 0 cannot be told apart
                // from a real zero result.
                return expression.Eval<double>();
            }
            catch
            {
                return 0;
            }
        }
    }
}
