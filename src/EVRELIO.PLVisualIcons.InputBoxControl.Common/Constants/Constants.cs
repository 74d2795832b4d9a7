namespace EVRELIO.PLVisualIcons.InputBoxControl.Common.Constants
{
    /// <summary>
    /// Names shared by the input box: localization keys, the access-mapping change name and the
    /// info request that the validation entity raises for the variable's class type.
    /// </summary>
    public static class Constants
    {
        public const string ACCESS_MAPPING_ENTITY = "AccessMappingEntity";
        public const string BG_TEXT = "BG_TEXT";
        public const string INFOREQ_DATATYPE_VAR_VMAPPINGENTITY = "VariableClassType";
        public const string INPUT_BOX_VARIABLE_MAPPING = "INPUT_BOX_VARIABLE_MAPPING";
        public const string RETURN_CHAR_VARIABLE_MAPPING = "RETURN_CHAR_VARIABLE_MAPPING";
        public const string START_VALUE_VARIABLE_MAPPING = "START_VALUE_VARIABLE_MAPPING";
    }
}
