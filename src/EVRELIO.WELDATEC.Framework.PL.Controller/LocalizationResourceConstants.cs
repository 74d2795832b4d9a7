/*
 * Holds the lookup keys the licence activation window passes to localization; the string value,
 * not the constant's name, is what gets looked up, so renaming a constant is harmless but changing
 * its text changes which entry is found.
 */
namespace EVRELIO.WELDATEC.Framework.PL.Controller
{
    /// <summary>
    /// Localization keys of the licence activation window; each key is its own name, the list roots prefix an enum member's name.
    /// </summary>
    public static class LocalizationResourceConstants
    {
        public const string BUILD_NO = "BUILD_NO";
        public const string BUILD_NUMBER = "BUILD_NUMBER";
        public const string ENTER_ACTIVATION_KEY = "ENTER_ACTIVATION_KEY";
        public const string ENTER_AVAILABLE_REGISTRATION_KEY = "ENTER_AVAILABLE_REGISTRATION_KEY";
        /// <summary>
        /// The value is "Key" in mixed case, unlike the constant's name, and a lookup must use that
        /// spelling.
        /// </summary>
        public const string KEY = "Key";
        public const string LICENSE_NUM = "LICENSE_NUM";
        /// <summary>
        /// The list roots end in an underscore so a member name can follow, e.g.
        /// LIST_PRODUCT_VERSION_ + "Trial" gives "LIST_PRODUCT_VERSION_Trial".
        /// </summary>
        public const string LIST_PRODUCT_NAME_ROOT = "LIST_PRODUCT_NAME_";
        public const string LIST_PRODUCT_VERSION_ROOT = "LIST_PRODUCT_VERSION_";
        public const string MSG_INVALID_KEY = "MSG_INVALID_KEY";
        public const string MSG_INVALID_LICENSE_KEY = "MSG_INVALID_LICENSE_KEY";
        /// <summary>
        /// The text must match the resource entry letter for letter, including its spelling.
        /// </summary>
        public const string MSG_LISCENCE_DETAILS_SAVE_SUCESS = "MSG_LISCENCE_DETAILS_SAVE_SUCESS";
        public const string MSG_PRODUCT_VERSION_SELECTION_MANDATORY = "MSG_PRODUCT_VERSION_SELECTION_MANDATORY";
        public const string PRODUCT_CAPTION = "PRODUCT_CAPTION";
        public const string PRODUCT_EDITION_ROOT = "PRODUCT_EDITION_";
        public const string PRODUCT_LICENSE = "PRODUCT_LICENSE";
        public const string PRODUCT_LICENSE_KEY_MANDATORY = "PRODUCT_LICENSE_KEY_MANDATORY";
        public const string REGISTER = "REGISTER";
        public const string REQUEST_KEY = "REQUEST_KEY";
        public const string UPDATE_ACTIVATE_KEY_COLON = "UPDATE_ACTIVATE_KEY_COLON";
    }
}
