using System.Collections.Generic;
using EVRELIO.WELDATEC.Common;

namespace EVRELIO.PLVisualIcons.GalneraUtility.Interfaces.Common.Interfaces
{
    /// <summary>
    /// Collection of common visual icon validation helper methods
    /// </summary>
    public interface IGalneraValidationUtility
    {
        /// <summary>
        /// Returns the list of user defined names for the specified class type. 
        /// </summary>
        /// <param name="classType">Class type of which user defined names are requested.</param>
        /// <returns>Returns the UDN dictionary (key = user defined name key, value = user defined name)</returns>
        Dictionary<int, string> GetUserDefinedNames(ClassType classType);

        /// <summary>
        /// Retrieves the operators for boolean user defined names.
        /// </summary>
        /// <param name="listBoolOperator">The list of boolean operators to retrieve</param>
        /// <returns>A list of strings containing the boolean operators for user defined names</returns>
        List<string> GetBoolUDNOperatorList(List<string> listBoolOperator);

        /// <summary>
        /// Validates the given reg ex input.
        /// </summary>
        /// <param name="input">Input to validate</param>
        /// <param name="regularExpression">Regular expression to apply</param>
        /// <returns>Returns the validation status of the given input.</returns>
        CommonGalneraValidationStatus ValidateRegex(string input, string regularExpression);

        /// <summary> 
        /// Validates the generic input provided for variables (flags and user-defined variables (udn, timer, counter, ...)).
        /// In addition validates whether the input is a valid variable reference from the whitelist.
        /// </summary>
        /// <param name="classType">Class type, which defines the user-defined variable checked against</param>
        /// <param name="genericInput">Input value to be checked</param>
        /// <returns>Returns the validation status of 'genericInput'.</returns>    
        CommonGalneraValidationStatus ValidateVariableGenericInput(ClassType classType, int genericInput);
        
        /// <summary>
        /// Converts the enum values to key/value pair dictionary with enum value/ ordinal data
        /// </summary>
        /// <returns>key/value pair dictionary</returns>
        Dictionary<string, string> GetEnumDictionary<TEnum>(List<TEnum> listEnumEntries, string keyIdentifer);
    }
}
