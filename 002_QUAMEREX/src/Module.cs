namespace QUAMEREX
{
    /// <summary>
    /// The string-hiding lookup. It has no decoder and no texts: it gives back the id it is asked
    /// for.
    /// </summary>
    internal static class Module
    {
        internal static string rstr(string id)
        {
            return id;
        }
    }
}
