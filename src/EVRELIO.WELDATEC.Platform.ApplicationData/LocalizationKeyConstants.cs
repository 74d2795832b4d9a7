namespace EVRELIO.WELDATEC.Platform.ApplicationData
{
    /// <summary>
    /// Localization keys of the application's notifications.
    /// </summary>
    public static class LocalizationKeyConstants
    {
        public const string RatioRightNotification = "RatioRightNotification";
        public const string RatioWrongNotification = "RatioWrongNotification";
    }
}
