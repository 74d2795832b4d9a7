using EVRELIO.WELDATEC.Common;

namespace EVRELIO.PLVisualIcons.InputBoxControl.Common
{
    /// <summary>
    /// Class-type names and patterns the run-mode input box validates typed values with
    /// (int up to 99999, double within +-99999.99999, string of at most 50 characters).
    /// </summary>
    public static class FendeTecVarConstants
    {
        public const string WeldatecIntVar = nameof(ClassType.TP_INT);
        public const string WeldatecDoubleVar = nameof(ClassType.TP_DECIMAL);
        public const string WeldatecStringVar = nameof(ClassType.TP_BARCODE);
        public const string WeldatecStrVarDefaultValue = "";
        public const string IntegerRangePattern = @"^-?\d{0,5}$";
        public const string DoubleRangePattern_Part1 = @"^-?\d{0,5}(";
        public const string DoubleRangePattern_Part2 = @"\d{0,5})?$";
        public const string StringPattern = @"^[^\r\n]*$";
        public const string NumericRegexPattern = @"^-?[0-9]+$";
        public const string NumericInputRegexPattern = @"^[0-9.\-]$";
        public const string NumericDecimalPattern = @"^-?[0-9]*\.?[0-9]*$";
        public const string DecimalFormat = "0.#####";
        public const string DecimalSeparator = ".";
        public const string InputImeModeInValid = "InputImeModeInValid";
    }
}
