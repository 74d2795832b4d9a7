namespace EVRELIO.WELDATEC.Common
{
    /// <summary>
    /// Button sets of the application message boxes.
    /// </summary>
    public enum MessageBoxButtons
    {
        OK,
        OKCancel,
        YesNo,
        YesNoCancel,
        AbortRetryContinue,
        AbortRetryIgnore,
        RetryCancel,
        RetryContinue,
        TryAgainRetryContinueCancel,
        OkShowDetail,
        OKAll,
        YesNoAll,
        YesNoAllCancel,
        AllYesNoCancel,
        YesNoYesToAll,
        YesNoCancelAllNo,
        YesNoCancelApplyAll,
        YesNoCancelCustom,
        YesNoIgnoreAll,
        LeftRightButton,
        Ok = OK
    }

    /// <summary>
    /// Icon shown in a message box.
    /// </summary>
    public enum MessageBoxImage
    {
        None,
        Error,
        Warning,
        Information,
        Question,
        Hand = Error,
        WARNING = Warning
    }

    /// <summary>
    /// Button that has the focus when a message box opens.
    /// </summary>
    public enum DefaultMessageBoxButton
    {
        NONE,
        OK,
        Cancel,
        Yes,
        No,
        Retry,
        Continue,
        Abort,
        Ignore,
        Button1,
        Button2,
        Button3,
        RightNo,
        Custom,
        None = NONE,
        Ok = OK,
        First = Button1,
        Second = Button2
    }

    /// <summary>
    /// Button a user closed a message box with.
    /// </summary>
    public enum WELDATECMessageBoxResult
    {
        None,
        OK,
        Cancel,
        Yes,
        No,
        Retry,
        Continue,
        TryAgain,
        ShowDetail,
        Close,
        Abort,
        Ignore,
        All,
        YesToAll,
        NoToAll,
        ApplyAll,
        IgnoreAll,
        Custom,
        UnKnown,
        Ok = OK,
        ok = OK,
        cancel = Cancel,
        no = No,
        CLOSE = Close,
        YesAll = YesToAll,
        yesToAll = YesToAll,
        NoAll = NoToAll,
        noToAll = NoToAll
    }
}
