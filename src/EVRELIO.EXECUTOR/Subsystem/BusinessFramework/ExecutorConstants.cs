namespace EVRELIO.EXECUTOR.Subsystem.BusinessFramework
{
    /// <summary>
    /// Bit values of the runtime variables and the property names ExecutorUIController raises.
    /// </summary>
    public static class ExecutorConstants
    {
        public const string VARONSTRING = "1";
        public const string VAROFFSTRING = "0";
        public const string ISTOOLTIPENABLE = "IsToolTipEnable";
        public const string MULTLINGUALCOMPONENT = "SelectedLocale";
    }
}
