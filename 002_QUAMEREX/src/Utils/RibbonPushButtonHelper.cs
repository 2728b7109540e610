/*
 * Formats ribbon button text so that each CRLF-separated line fits a width of about 21 characters.
 * Long lines are truncated with an ellipsis, and short lines are centred with spaces.
 */
using System.Collections.Generic;

namespace QUAMEREX.Utils
{
    public static class RibbonPushButtonHelper
    {
        public static string NormalizeButtonCmdText(this string text)
        {
            string result = string.Empty;

            // Only "\r\n" splits lines. Empty lines are dropped, and a lone "\n" stays inside its
            // line.
            string[] texts = text.Split(new string[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);

            List<string> normalizedTexts = new List<string>();

            int ignoreTextLen = 21;
            // http://help.autodesk.com/view/RVT/2019/KOR/?guid=GUID-06180DAF-724E-403F-8075-5DABE5C5CEFD

            foreach (string item in texts)
            {
                // A line of 21 characters or more becomes its first 18 characters plus "...",
                // which is exactly 21 wide.
                if (item.Length >= ignoreTextLen)
                {
                    normalizedTexts.Add(item.Substring(0, ignoreTextLen - 3) + "...");
                }
                else
                {
                    // Half the shortfall, rounded down, goes on each side. For "Export" (6
                    // characters), (21-6)*0.5 = 7.5, so it gets 7 spaces on each side and a width
                    // of 20.
                    int amount = (int)((float)(ignoreTextLen - item.Length) * 0.5);

                    normalizedTexts.Add(GetPadding(amount) + item + GetPadding(amount));
                }
            }

            // Rejoins the lines with CRLF and no trailing break. Empty input gives an empty
            // string.
            for (int i = 0; i < normalizedTexts.Count(); i++)
            {
                if (i != normalizedTexts.Count() - 1)
                    result = result + normalizedTexts.ElementAt(i) + "\r\n";
                else
                    result += normalizedTexts.ElementAt(i);
            }

            return result;
        }

        private static string GetPadding(int amount)
        {
            return "".PadLeft(amount);
        }
    }
}
