/*
 * String names of the executor attribute types that a galnera variable can point at. Each value is
 * spelled exactly like its constant's name. Because these are const fields, C# copies the values
 * into every caller at compile time. Changing a value therefore reaches other assemblies only
 * after they are rebuilt.
 */
namespace EVRELIO.FENDETEC.FendeTecSubSystem.ScreenManager.ScreenType
{
    /// <summary>
    /// Names of the executor attribute types a galnera variable can point at.
    /// </summary>
    public static class AttributeType
    {
        public const string Content = "Content";
        public const string CriticalEvents = "CriticalEvents";
        public const string EDMLog = "EDMLog";
        public const string FaultDescription = "FaultDescription";
        public const string FaultList = "FaultList";
        public const string Group = "Group";
        public const string InputFromKeypad = "InputFromKeypad";
        public const string MiddleText = "MiddleText";
        public const string MultilineComment = "MultilineComment";
        public const string PageNote = "PageNote";
        public const string ParametersTable = "ParametersTable";
        public const string PopUpGTO = "PopUpGTO";
        public const string TextLogHistory = "TextLogHistory";
        public const string Button = "Button";
        public const string Line = "Line";
        public const string Rectangle = "Rectangle";
        public const string ColourChangeButton = "ColourChangeButton";
    }
}
