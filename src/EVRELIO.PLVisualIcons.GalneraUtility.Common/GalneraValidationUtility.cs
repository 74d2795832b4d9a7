/*
 * Validates variable indexes and text inputs and builds localized lookup tables, holding no state
 * of its own and reading shared singletons on each call. ValidateVariableGenericInput is the main
 * path: it rejects a zero index, then passes its status object by ref to VariableIndexExist.
 * VariableIndexExist collects the GenericName values of the variables that WELDATECVariableManager
 * holds for the class type and marks that status as success or failure. ValidateRegex checks text
 * against a pattern on its own. GetUserDefinedNames fetches names from ApplicationDataManager,
 * while GetEnumDictionary and GetBoolUDNOperatorList turn enum entries and operator strings into
 * localized text through LocalizationManager.
 */
#region References

using EVRELIO.PLVisualIcons.GalneraUtility.Interfaces.Common;
using EVRELIO.PLVisualIcons.GalneraUtility.Interfaces.Common.Interfaces;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.WELDATEC.BririRio.ApplicationData;
using EVRELIO.WELDATEC.BririRio.Entities.PL.Variables;
using EVRELIO.WELDATEC.BririRio.WELDATECVariable;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

#endregion

namespace EVRELIO.PLVisualIcons.GalneraUtility.Common
{
    /// <summary>
    /// Common validation utility for computation functions.
    /// </summary>
    public class GalneraValidationUtility : IGalneraValidationUtility
    {

        /// <summary>
        /// Default constructor.
        /// </summary>
        public GalneraValidationUtility()
        {
        }

        /// <summary>
        /// Validate Regex.
        /// </summary>
        /// <param name="input"></param>
        /// <param name="regularExpression"></param>
        /// <returns>result</returns>
        public CommonGalneraValidationStatus ValidateRegex(string input, string regularExpression)
        {
            // Status is set only on failure, so a successful match leaves it at whatever value a
            // new object starts with.
            CommonGalneraValidationStatus cvs = new CommonGalneraValidationStatus();
            // The pattern is compiled again on every call, and a null or malformed pattern makes
            // the Regex constructor throw instead of returning a failed status.
            Regex regex = new Regex(regularExpression);

            // IsMatch accepts a match anywhere in the input unless the pattern is anchored, so
            // "\d+" accepts "ab12". A null input fails without reaching IsMatch.
            if (input == null || !regex.IsMatch(input))
            {
                cvs.Status = ApplicationConstants.VALIDATION_FAILED;
            }
            return cvs;
        }

        /// <summary>
        /// Checks whether genericInput is one of the GenericName values of the variables registered
        /// under classType, and writes the outcome into the passed status object, replacing both
        /// Status and Message. The caller keeps the same object, so ValidateVariableGenericInput
        /// can pass in its own status and then return it.
        /// </summary>
        public void VariableIndexExist(ClassType classType, int genericInput, ref CommonGalneraValidationStatus CommonGalneraValidationStatus)
        {
            // This list stays null unless classType matches one of the seventeen cases below, so
            // callers must pass one of those types.
            List<int> variableIndexes = null;
            // Each case reads the collection of matching kind from the WELDATECVariableManager
            // singleton: boolean for the input, output, flag and ether types, integer for
            // counters, timers and TP_INT, and string for the rest. Only each variable's
            // GenericName is kept.
            switch (classType)
            {
                case ClassType.TP_IN:
                    variableIndexes = WELDATECVariableManager.Instance.TP_IN.BooleanVariableCollection.Cast<BooleanVariable>().Select(x => x.GenericName).ToList();
                    break;
                case ClassType.Sio_INPUT:
                    variableIndexes = WELDATECVariableManager.Instance.Sio_INPUT.BooleanVariableCollection.Cast<BooleanVariable>().Select(x => x.GenericName).ToList();
                    break;
                case ClassType.Sio_OUTPUT:
                    variableIndexes = WELDATECVariableManager.Instance.Sio_OUTPUT.BooleanVariableCollection.Cast<BooleanVariable>().Select(x => x.GenericName).ToList();
                    break;
                case ClassType.Sio_ETHER:
                    variableIndexes = WELDATECVariableManager.Instance.Sio_ETHER.BooleanVariableCollection.Cast<BooleanVariable>().Select(x => x.GenericName).ToList();
                    break;
                case ClassType.Sio_FLAG:
                    variableIndexes = WELDATECVariableManager.Instance.Sio_FLAG.BooleanVariableCollection.Cast<BooleanVariable>().Select(x => x.GenericName).ToList();
                    break;
                case ClassType.Sio_BARCODE:
                    variableIndexes = WELDATECVariableManager.Instance.Sio_BARCODE.StringVariableCollection.Cast<StringVariable>().Select(x => x.GenericName).ToList();
                    break;
                case ClassType.Sio_BARCODELOG:
                    variableIndexes = WELDATECVariableManager.Instance.Sio_BARCODELOG.StringVariableCollection.Cast<StringVariable>().Select(x => x.GenericName).ToList();
                    break;
                case ClassType.Sio_BARCODE_MASTER:
                    variableIndexes = WELDATECVariableManager.Instance.Sio_BARCODE_MASTER.StringVariableCollection.Cast<StringVariable>().Select(x => x.GenericName).ToList();
                    break;
                case ClassType.Sio_COUNTER:
                    variableIndexes = WELDATECVariableManager.Instance.Sio_COUNTER.IntegerVariableCollection.Cast<IntegerVariable>().Select(x => x.GenericName).ToList();
                    break;
                case ClassType.Sio_TIMER:
                    variableIndexes = WELDATECVariableManager.Instance.Sio_TIMER.IntegerVariableCollection.Cast<IntegerVariable>().Select(x => x.GenericName).ToList();
                    break;
                case ClassType.Sio_SERIAL:
                    variableIndexes = WELDATECVariableManager.Instance.Sio_SERIAL.StringVariableCollection.Cast<StringVariable>().Select(x => x.GenericName).ToList();
                    break;
                case ClassType.Sio_TIME_DATE:
                    variableIndexes = WELDATECVariableManager.Instance.Sio_TIME_DATE.StringVariableCollection.Cast<StringVariable>().Select(x => x.GenericName).ToList();
                    break;
                case ClassType.TP_BARCODE:
                    variableIndexes = WELDATECVariableManager.Instance.TP_BARCODE.StringVariableCollection.Cast<StringVariable>().Select(x => x.GenericName).ToList();
                    break;
                case ClassType.TP_DECIMAL:
                    variableIndexes = WELDATECVariableManager.Instance.TP_DECIMAL.StringVariableCollection.Cast<StringVariable>().Select(x => x.GenericName).ToList();
                    break;
                case ClassType.TP_INT:
                    variableIndexes = WELDATECVariableManager.Instance.TP_INT.IntegerVariableCollection.Cast<IntegerVariable>().Select(x => x.GenericName).ToList();
                    break;
                case ClassType.TP_TIME_DATE:
                    variableIndexes = WELDATECVariableManager.Instance.TP_TIME_DATE.StringVariableCollection.Cast<StringVariable>().Select(x => x.GenericName).ToList();
                    break;
                case ClassType.Sio_MATCH_NO:
                    variableIndexes = WELDATECVariableManager.Instance.Sio_MATCH_NO.StringVariableCollection.Cast<StringVariable>().Select(x => x.GenericName).ToList();
                    break;
            }
            // Example: when the collection holds GenericName values 1, 2 and 3, an input of 2
            // succeeds and an input of 5 fails.
            if (variableIndexes.Contains(genericInput))
            {
                CommonGalneraValidationStatus.Status = ApplicationConstants.VALIDATION_SUCCESS;
                // The message is cleared so that text left by an earlier check on the same object
                // does not remain after a success.
                CommonGalneraValidationStatus.Message = string.Empty;
            }
            else
            {
                CommonGalneraValidationStatus.Status = ApplicationConstants.VALIDATION_FAILED;
                // The failure text comes from the localization table, so it follows the current
                // language.
                CommonGalneraValidationStatus.Message = LocalizationManager.GetString(ApplicationConstants.VARIABLE_INDEX_MESSAGE);
            }
        }
        /// <summary>
        /// Get userdefined name for given class type.
        /// </summary>
        /// <param name="classType"></param>
        /// <returns></returns>
        public Dictionary<int, string> GetUserDefinedNames(ClassType classType)
        {
            // Class types outside the list below get this empty dictionary rather than null.
            Dictionary<int, string> dictUserDefVariables = new Dictionary<int, string>();
            // The accepted types are the same seventeen that VariableIndexExist handles.
            if (classType.Equals(ClassType.TP_IN) ||
                classType.Equals(ClassType.Sio_INPUT) ||
                classType.Equals(ClassType.Sio_OUTPUT) ||
                classType.Equals(ClassType.Sio_FLAG) ||
                classType.Equals(ClassType.Sio_BARCODE) ||
                classType.Equals(ClassType.Sio_BARCODELOG) ||
                classType.Equals(ClassType.Sio_BARCODE_MASTER) ||
                classType.Equals(ClassType.Sio_COUNTER) ||
                classType.Equals(ClassType.Sio_TIMER) ||
                classType.Equals(ClassType.Sio_SERIAL) ||
                classType.Equals(ClassType.Sio_TIME_DATE) ||
                classType.Equals(ClassType.TP_BARCODE) ||
                classType.Equals(ClassType.TP_DECIMAL) ||
                classType.Equals(ClassType.TP_INT) ||
                classType.Equals(ClassType.TP_TIME_DATE) ||
                classType.Equals(ClassType.Sio_MATCH_NO) ||
                classType.Equals(ClassType.Sio_ETHER))
            {
                // The empty local dictionary is replaced by the one ApplicationDataManager returns
                // for this type.
                dictUserDefVariables = ApplicationDataManager.Instance.GetUserDefNameDictionary(classType);
            }
            return dictUserDefVariables;
        }
        /// <summary>
        /// Get localization based value from eunm entries and store it in dictionary key as enum entry and value as string value.
        /// </summary>
        /// <typeparam name="TEnum"></typeparam>
        /// <param name="listEnumEntries"></param>
        /// <param name="keyIdentifer"></param>
        /// <returns></returns>
        public Dictionary<string, string> GetEnumDictionary<TEnum>(List<TEnum> listEnumEntries,string keyIdentifer)
        {
            // A null list yields this empty dictionary.
            Dictionary<string, string> dictLocalization = new Dictionary<string, string>();
            if (listEnumEntries != null)
            {
                foreach (var result in listEnumEntries)
                {
                    string plKey = result.ToString();
                    // Example: keyIdentifer "OP_" and entry Equal give the dictionary key "Equal"
                    // and the localization key "OP_Equal". A null keyIdentifer leaves just
                    // "Equal".
                    string localizationKey = keyIdentifer + plKey;
                    string localValue = LocalizationManager.GetString(localizationKey);
                    // Add throws if the list holds the same entry twice, because both copies
                    // produce the same key.
                    dictLocalization.Add(plKey, localValue);
                } 
            }
            return dictLocalization;
        }

        /// <summary>
        /// Get Boolean UDNOperator list.
        /// </summary>
        /// <param name="listBoolOperator"></param>
        /// <returns></returns>
        public List<string> GetBoolUDNOperatorList(List<string> listBoolOperator)
        {
            // The result keeps the input order and any repeats, with one localized text per
            // operator, and a null input gives an empty list.
            List<string> listBoolOperators=new List<string>();
            if (listBoolOperator!=null)
            {
                foreach (string plOperator in listBoolOperator)
                {
                    // Each operator is prefixed with BOOLUDNOPERATORKEY to form its localization
                    // key.
                    string localization = LocalizationManager.GetString(ApplicationConstants.BOOLUDNOPERATORKEY + plOperator);
                    listBoolOperators.Add(localization);
                }
            }
            return listBoolOperators;
        }

        /// <summary>
        /// Check for variable availability for given class type.
        /// </summary>
        /// <param name="classType"></param>
        /// <param name="genericInput"></param>
        /// <returns></returns>
        public CommonGalneraValidationStatus ValidateVariableGenericInput(ClassType classType, int genericInput)
        {
            //Common validation block
            string strGenericInput = genericInput.ToString();
            CommonGalneraValidationStatus cvsc = new CommonGalneraValidationStatus();
            // Status starts at success. The checks below may lower it, and only a status still at
            // success reaches the index lookup.
            cvsc.Status = ApplicationConstants.VALIDATION_SUCCESS;
            // A zero index counts as empty and fails with the localized empty-index message.
            if (string.IsNullOrEmpty(strGenericInput) || genericInput == 0)
            {
                cvsc.Status = ApplicationConstants.VALIDATION_FAILED;
                cvsc.Message = LocalizationManager.GetString(ApplicationConstants.INDEXCANNOTBEEMPTYERROR);
            }
            else
            {
                int indexValue = 0;
                // If parsing fails, the status becomes a warning whose message is the
                // INDEXNUMERRORMESSAGE constant itself rather than localized text, and the lookup
                // is skipped.
                if (!int.TryParse(strGenericInput, out indexValue))
                {
                    cvsc.Status = ApplicationConstants.VALIDATION_WARNING;
                    cvsc.Message = ApplicationConstants.INDEXNUMERRORMESSAGE;
                }
                if (cvsc.Status == ApplicationConstants.VALIDATION_SUCCESS)
                {
                    // VariableIndexExist overwrites Status and Message on this same object. Any
                    // nonzero value reaches it, negatives included, so 7 succeeds only if some
                    // variable of that type has GenericName 7.
                    VariableIndexExist(classType, indexValue, ref cvsc);
                }
            }
            return cvsc;
        }
    }
}
