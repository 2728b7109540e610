namespace QUAMEREX.Utils
{
    /// <summary>
    /// Names of the calculation filters that CatalogHelper.GetCalculateRvtUnitM lists.
    /// </summary>
    public static class RateCalculateLoc
    {
        public const string EmptyForCalculationValuesSwitcher = nameof(EmptyForCalculationValuesSwitcher);
        public const string Area = nameof(Area);
        public const string WightAp = nameof(WightAp);
        public const string WightBt = nameof(WightBt);
        public const string Length = nameof(Length);
    }
}
