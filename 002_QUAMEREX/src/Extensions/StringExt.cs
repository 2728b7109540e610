/*
 * Checks whether the second string contains the first, ignoring case through lowercasing.
 */
namespace QUAMEREX.Extensions;

public static class StringExt
{
    public static bool CompareStr(this string str1, string str2)
    {
        if (str2.ToLower().Contains(str1.ToLower()))
            return true;
        else
            return false;
    }
}
