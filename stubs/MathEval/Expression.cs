// Stand-in for MathEval.Expression (MathEval is not served). It hands the evaluation on to NCalc
// (NCalcSync), after writing the operators of CatalogHelper's operator list that NCalc spells
// otherwise in NCalc's own form. A text NCalc can't parse or evaluate throws.
using System.Globalization;
using System.Text.RegularExpressions;

namespace MathEval
{
    public class Expression
    {
        private readonly string text;
        private int? scale;

        public Expression(string expression)
        {
            text = expression;
        }

        /// <summary>
        /// A numeric result is rounded to this many decimals (as far as its type holds).
        /// </summary>
        public void SetScale(int decimals)
        {
            scale = decimals;
        }

        /// <summary>
        /// Numbers convert to any numeric T; a boolean result is only given as a boolean.
        /// </summary>
        public T Eval<T>()
        {
            object result = new NCalc.Expression(ToNCalc(text)).Evaluate();
            if (scale.HasValue)
            {
                if (result is double d)
                    result = Math.Round(d, Math.Min(scale.Value, 15));
                else if (result is decimal m)
                    result = Math.Round(m, Math.Min(scale.Value, 28));
            }
            if (result is T t)
                return t;
            if (result is bool || typeof(T) == typeof(bool) || result == null)
                throw new InvalidCastException($"The expression gives {result ?? "null"}, not {typeof(T).Name}");
            return (T)Convert.ChangeType(result, typeof(T), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// "^" is a power here and a bitwise XOR in NCalc; MOD and XOR are words here. XOR of two
        /// conditions is written as NCalc's "!=", which binds as tightly as "=". Whole numbers are
        /// written as NCalc's doubles, since its 32-bit integers wrap.
        /// </summary>
        private static string ToNCalc(string expression)
        {
            string result = Regex.Replace(expression, @"(?<![\w.])(?<![eE][+-])\d+(?![\w.])", "$0.0");
            result = result.Replace("^", "**");
            result = Regex.Replace(result, @"\bMOD\b", "%", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"\bXOR\b", "!=", RegexOptions.IgnoreCase);
            return result;
        }
    }
}
