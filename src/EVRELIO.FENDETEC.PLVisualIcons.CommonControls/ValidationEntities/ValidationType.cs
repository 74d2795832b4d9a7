namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.ValidationEntities
{
    public enum ValidationType
    {
        /// <summary>
        /// Indicates validation has not yet been set
        /// </summary>
        NA,

        /// <summary>
        /// Indicates the variable will not accept the input which is out of Range
        /// </summary>
        Range,

        /// <summary>
        /// Indicates the variable will not accept the input which is not given in the List
        /// </summary>
        InputList,

        // Other spellings callers use
        None = NA, NoValidation = NA,
        ValidateRangeOfValues = Range,
        SetPointValuesConfiguration = InputList, Dropdown = InputList,

        // told apart from the above by the input box's checks and lists
        RegEx = 3, MinRange = 4, MaxRange = 5
    }
}
