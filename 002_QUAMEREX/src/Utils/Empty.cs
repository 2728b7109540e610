namespace QUAMEREX.Utils
{
    /// <summary>
    /// The value of a uid that points at nothing.
    /// </summary>
    public static class Empty
    {
        public static readonly string EmptyUidStr = Guid.Empty.ToString();
    }
}
