/*
 * Holds two repositories of child variable values in static fields, and builds tooltip text for a
 * control from its class type and an index. Because the fields are static, every instance and
 * every caller share the same two repositories, and a reader sees whatever was last assigned. Both
 * are null until something sets them. GetToolTip maps a known class type to localized text, keeps
 * the raw class type for any other value, and then appends a colon and the index.
 */
#undef DEBUG
#define MintTEMP
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.PLVisualIcons.GalneraUtility.EditMode;
using EVRELIO.PLVisualIcons.GalneraUtility.Interfaces.Common;
using EVRELIO.WELDATEC.Platform.Common;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.DataStructures;
using EVRELIO.FENDETEC.FendeTecSubSystem.ScreenManager;
using EVRELIO.FENDETEC.FendeTecSubSystem.ScreenManager.ScreenType;
using System.Text;

namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.ExecutorMediator
{
    public class CommonExecutorHelper
    {
        /// <summary>
        /// Backs ChildGalneraVariableValueUpdates and is shared across the whole process; assigning
        /// it has no effect on the repository kept before a fieldset edit.
        /// </summary>
        private static MultiClassVariableValueRepository fieldChildGalneraVariableValueUpdates;
        /// <summary>
        /// Backs ChildGalneraVariableValueBeforeFieldsetEdit and is set separately from the updates
        /// repository, so the two can hold different objects.
        /// </summary>
        private static MultiClassVariableValueRepository fieldChildGalneraVariableValueBeforeFieldsetEdit;
        /// <summary>
        /// Does no work: every field and member is static, so an instance adds nothing beyond the
        /// class itself.
        /// </summary>
        public CommonExecutorHelper()
        {
        }
        public static MultiClassVariableValueRepository ChildGalneraVariableValueUpdates
        {
            get
            {
                return fieldChildGalneraVariableValueUpdates;
            }

            set
            {
                fieldChildGalneraVariableValueUpdates = value;
            }
        }

        public static MultiClassVariableValueRepository ChildGalneraVariableValueBeforeFieldsetEdit
        {
            get
            {
                return fieldChildGalneraVariableValueBeforeFieldsetEdit;
            }

            set
            {
                fieldChildGalneraVariableValueBeforeFieldsetEdit = value;
            }
        }

        /// <summary>
        /// Neither argument is checked. A null classType matches no case, leaving tooltip null, and
        /// a null string concatenates as empty, so GetToolTip(null, "1") gives ":1".
        /// </summary>
        public static string GetToolTip(string classType, string index)
        {
            string tooltip = classType;

            // Each case compares the exact string value of an AttributeType constant, so matching
            // is case-sensitive. A type with no case keeps the raw classType assigned above.
            switch (classType)
            {
                case AttributeType.Content:
                    tooltip = LocalizationManager.GetString("CONTENT");
                    break;
                case AttributeType.CriticalEvents:
                    tooltip = LocalizationManager.GetString("CRITICAL_EVENTS");
                    break;
                case AttributeType.EDMLog:
                    tooltip = LocalizationManager.GetString("EDM_LOG");
                    break;
                case AttributeType.FaultDescription:
                    tooltip = LocalizationManager.GetString("FAULT_DESCRIPTION");
                    break;
                case AttributeType.FaultList:
                    tooltip = LocalizationManager.GetString("FAULT_LIST");
                    break;
                case AttributeType.Group:
                    tooltip = LocalizationManager.GetString("GROUP");
                    break;
                // Several resource keys, such as this one for keypad input, differ from the name
                // of the attribute type they label.
                case AttributeType.InputFromKeypad:
                    tooltip = LocalizationManager.GetString("GENERAL_ENTERNUMERICVALUE");
                    break;
                case AttributeType.MiddleText:
                    tooltip = LocalizationManager.GetString("GENERAL_MIDDLETEXT");
                    break;
                case AttributeType.MultilineComment:
                    tooltip = LocalizationManager.GetString("MULTILINE_COMMENT");
                    break;
                case AttributeType.PageNote:
                    tooltip = LocalizationManager.GetString("PAGE_NOTE");
                    break;
                case AttributeType.ParametersTable:
                    tooltip = LocalizationManager.GetString("GENERAL_PARAMETERSTABLE");
                    break;
                case AttributeType.PopUpGTO:
                    tooltip = LocalizationManager.GetString("GENERAL_POPUPGTO");
                    break;
                case AttributeType.TextLogHistory:
                    tooltip = LocalizationManager.GetString("GENERAL_TEXTLOGHISTORY");
                    break;
                case AttributeType.Button:
                    tooltip = LocalizationManager.GetString("BUTTON");
                    break;
                case AttributeType.Line:
                    tooltip = LocalizationManager.GetString("GENERAL_LINE");
                    break;
                case AttributeType.Rectangle:
                    tooltip = LocalizationManager.GetString("GENERAL_RECTANGLE");
                    break;
                case AttributeType.ColourChangeButton:
                    tooltip = LocalizationManager.GetString("CONTROLS_COLORCHANGEBUTTON");
                    break;
            }
            // The index is appended unchanged. For example, ("Foo", "3") gives "Foo:3", and Button
            // with "2" gives the localized BUTTON text followed by ":2".
            return tooltip + ":" + index;
        }

    }
}
