/*
 * Acts as one shared entry point for edit-mode validation: most calls pass straight through to an
 * injected validation service or helper service, and the results of regex and variable validation
 * are copied into a designer-side status object whose status text is turned into an enum value.
 * Both services are public fields with no default, so whoever sets up the designer must assign
 * them before the first call that uses them. Two rules are worked out locally rather than
 * delegated: whether text is a valid condition operand, using two of the shared regex patterns,
 * and how font size scales with the screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EVRELIO.PLVisualIcons.GalneraUtility.EditMode;
using EVRELIO.PLVisualIcons.GalneraUtility.Interfaces.Common;
using EVRELIO.PLVisualIcons.GalneraUtility.Interfaces.Common.Interfaces;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.JsonEntities;
using EVRELIO.WELDATEC.Common;


namespace EVRELIO.PLVisualIcons.GalneraUtility.EditMode
{
    /// <summary>
    /// Class of GalneraUtilityEditMode for decoupling till Framework UT
    /// </summary>
    public class GalneraValidationUtilityEditMode
    {
        #region Singleton constructor
        /// <summary>
        /// Backing field for Instance; the first read of Instance creates the object and every
        /// later read returns that same object.
        /// </summary>
        private static GalneraValidationUtilityEditMode galneraValidation;
        private GalneraValidationUtilityEditMode()
        {
        }

        public static GalneraValidationUtilityEditMode Instance
        {
            get
            {
                if (galneraValidation == null)
                {
                    galneraValidation = new GalneraValidationUtilityEditMode();
                }
                return galneraValidation;
            }
        }
        #endregion

        #region Member properties
        /// <summary>
        /// Validation utility service
        /// </summary>
        public IGalneraValidationUtility GalneraValidationUtility;

        /// <summary>
        /// Helper service used by AddUsedVariable, GetGlobalStringSize and
        /// GetGlobalTimeSpanUnitValue; it has the same precondition of being assigned before use.
        /// </summary>
        public IGalneraHelper GalneraHelper;
        #endregion

        #region Public methods
        /// <summary>
        /// This method gets the user defined dictionary
        /// </summary>
        /// <param name="classType">class type</param>
        /// <returns>Dictionary</returns>
        public Dictionary<int, string> GetUserDefinedNames(ClassType classType)
        {
            return GalneraValidationUtility.GetUserDefinedNames(classType);
        }

        /// <summary>
        /// This method valdiates user input for a non-variable generic input
        /// </summary>
        /// <param name="input">Input</param>
        /// <param name="regularExpression">Regular expression</param>
        /// <returns>GalneraValidationStatus</returns>
        public GalneraValidationStatus ValidateRegex(string input, string regularExpression)
        {
            // The service reports status as text; Details and Message are copied unchanged, and
            // only Status passes through the mapping below.
            CommonGalneraValidationStatus commonGalneraValidationStatus = GalneraValidationUtility.ValidateRegex(input, regularExpression);
            GalneraValidationStatus galneraValidationStatus = new GalneraValidationStatus()
            {
                Details = commonGalneraValidationStatus.Details,
                Message = commonGalneraValidationStatus.Message,
                Status = GalneraDesignerCompilationStatusInfoMapping(commonGalneraValidationStatus.Status)
            };
            return galneraValidationStatus;
        }



        /// <summary>
        /// This method validates user input for a variable like generic, time, data or condition
        /// </summary>
        /// <param name="classType">Class type</param>
        /// <param name="genericInput">Generic input</param>
        /// <returns>GalneraValidationStatus</returns>
        public GalneraValidationStatus ValidateVariableGenericInput(ClassType classType, int genericInput)
        {
            // Same copy-and-map step as ValidateRegex, applied to a numeric generic input for the
            // given class type.
            CommonGalneraValidationStatus commonGalneraValidationStatus = GalneraValidationUtility.ValidateVariableGenericInput(classType, genericInput);
            GalneraValidationStatus galneraValidationStatus = new GalneraValidationStatus()
            {
                Details = commonGalneraValidationStatus.Details,
                Message = commonGalneraValidationStatus.Message,
                Status = GalneraDesignerCompilationStatusInfoMapping(commonGalneraValidationStatus.Status)
            };
            return galneraValidationStatus;
        }

        /// <summary>
        /// This method gets the dictionary for enum
        /// </summary>
        /// <typeparam name="TEnum">Enum type</typeparam>
        /// <param name="listEnumEntries">Enum entries</param>
        /// <param name="keyIdentifer">Key identifier</param>
        /// <returns>Dictionary of Enum</returns>
        public Dictionary<string, string> GetEnumDictionary<TEnum>(List<TEnum> listEnumEntries, string keyIdentifer = null)
        {
            return GalneraValidationUtility.GetEnumDictionary<TEnum>(listEnumEntries, keyIdentifer);
        }

        /// <summary>
        /// This method gets the bool UDN operator list
        /// </summary>
        /// <param name="listBoolOperator">Bool operator</param>
        /// <returns>List of string</returns>
        public List<string> GetBoolUDNOperatorList(List<string> listBoolOperator)
        {
            return GalneraValidationUtility.GetBoolUDNOperatorList(listBoolOperator);
        }

        /// <summary>
        /// This method will return true if inout is a valid condition
        /// </summary>
        /// <param name="classType">classtype</param>
        /// <param name="text">inout</param>
        /// <returns>True if valid or else false</returns>
        public bool IsValidInput(ClassType? classType, string text)
        {
            bool retValue = false;
            // A null class type always gives false without checking the text; otherwise the class
            // type plays no further part in the result.
            if (classType != null)
            {
                // Text matching either pattern counts as valid: "!#3" passes only this check, "-2"
                // or "#0" pass only the next one, and "#5" passes both.
                if (ValidateRegex(text, GalneraConstants.REGEX_SINGLE_GENERIC_POSITIVE_NEGATIVE_INPUT).Status == CompilationStatusInfo.SUCCESS)
                {
                    retValue = true;
                }
                if (ValidateRegex(text, GalneraConstants.REGEX_SINGLE_GENERIC_INPUT_WITH_NEGATIVE_INPUT).Status == CompilationStatusInfo.SUCCESS)
                {
                    retValue = true;
                }
            }
            return retValue;
        }

        public void AddUsedVariable(long screenID, SerializableWELDATECVariable triggers)
        {
            GalneraHelper.AddUsedVariable(screenID, triggers);
        }
        public int GetGlobalStringSize()
        {
            return GalneraHelper.GetGlobalStringSize();
        }
        public double FontResize(double scalingFactorWidth, double scalingFactorHeight, double originalFontSize)
        {
            // Multiplies the font size by the mean of the two scale factors, e.g. 12 × (1.5 + 0.5)
            // × 0.5 = 12, so stretching one axis and shrinking the other by the same amount keeps
            // the size.
            return originalFontSize * (scalingFactorWidth + scalingFactorHeight) * 0.5;
        }

        /// <summary>
        /// This method will return the GlobalTimeSpanUnitValue from list by passing the index
        /// </summary>
        /// <param name="index">The index from list</param>
        /// <returns></returns>
        public TimespanUnit GetGlobalTimeSpanUnitValue(int index)
        {
            // The index is passed on unchanged; what an out-of-range index does depends on the
            // helper service.
            return GalneraHelper.GetGlobalTimeSpanUnitValue(index);
        }

        /// <summary>
        /// This method will return the CompilationStatusInfo based on the input value
        /// </summary>
        /// <param name="inputCompilationStatusInfo">The compilation status info value</param>
        /// <returns></returns>
        private CompilationStatusInfo GalneraDesignerCompilationStatusInfoMapping(string inputCompilationStatusInfo)
        {
            // SUCCESS is the starting value, so any text outside the three exact, case-sensitive
            // cases, such as "failed", an empty string or null, maps to SUCCESS.
            CompilationStatusInfo outputCompilationStatusInfo = CompilationStatusInfo.SUCCESS;
            switch (inputCompilationStatusInfo)
            {
                case "INITIAL":
                    outputCompilationStatusInfo = CompilationStatusInfo.INITIAL;
                    break;
                case "FAILED":
                    outputCompilationStatusInfo = CompilationStatusInfo.FAILED;
                    break;
                case "SUCCESS":
                    outputCompilationStatusInfo = CompilationStatusInfo.SUCCESS;
                    break;
            }
            return outputCompilationStatusInfo;
        }
        #endregion

    }
}
