/*
 * Holds the fixed strings the visual designer edit mode shares: user-facing validation messages,
 * regular-expression patterns that input text is checked against, colour-resource keys and the
 * separator and negation characters used when segment text is split or built.
 */
using System.Reflection.Emit;

namespace EVRELIO.PLVisualIcons.GalneraUtility.EditMode
{
    /// <summary>
    /// class represents visual designer constants
    /// </summary>
    public class GalneraConstants
    {
        #region Constructor 
        /// <summary>
        /// Constructor
        /// </summary>
        public GalneraConstants()
        {

        }
        #endregion

        #region Constants
        /// <summary>
        /// Constants for VEGalneraEditMode
        /// </summary>
        public static readonly string MSG_GALNERA_INVALID_FORMAT = "Visual Designer Input does not have valid format";
        public static readonly string MSG_GALNERA_ITEM_DOES_NOT_EXIST = "Visual Designer user defined name does not exist";
        /// <summary>
        /// Accepts only one '#' followed by a positive integer with no leading zero, so "#7" and
        /// "#12" match while "#0", "7" and "#07" do not.
        /// </summary>
        public static readonly string REGEX_SINGLE_GENERIC_INPUT = @"^(#[1-9]\d*$)";
        /// <summary>
        /// Same number rule as the single generic pattern, but a '!' may sit before the '#', after
        /// the digits, or both, so "#4!", "!#4" and "!#4!" all match.
        /// </summary>
        public static readonly string REGEX_SINGLE_GENERIC_POSITIVE_NEGATIVE_INPUT = @"^(#[1-9]\d*$|#[1-9]\d*!$|!#[1-9]\d*$|!#[1-9]\d*!$)";
        /// <summary>
        /// Here the '#' is optional, zero and negative numbers are allowed, and only a trailing '!'
        /// is accepted, so "-3!", "0" and "#5" match but "!#5" does not.
        /// </summary>
        public static readonly string REGEX_SINGLE_GENERIC_INPUT_WITH_NEGATIVE_INPUT = @"^(#?(0|\-?[1-9]\d*)(!)?$)";
        public static readonly string REGEX_COMMA_SEPARATED_INTEGERS = @"^(((0|\-?[1-9]\d*),)*((0|\-?[1-9]\d*)))$";
        public static readonly string REGEX_COMMA_SEPARATED_REALS = @"^(((0|\-?[1-9]\d*)((\.)?([0-9]\d*))?,)*((0|\-?[1-9]\d*)((\.)?([0-9]\d*))?))$";
        public static readonly string REGEX_GENERIC_INPUT_NOT_COMMA = @"^(((#?(0|\-?[1-9]\d*)(!)?),)*((#?(0|\-?[1-9]\d*)(!)?)))$";
        /// <summary>
        /// Each comma-separated item is STX, DEL, one to three digits, or a single letter B to Z
        /// with an optional leading A.
        /// </summary>
        public static readonly string REGEX_ASCIIDECIMAL = @"^((((STX)|(DEL)|([0-9]{1,3})|(((A)?[B-Z]))),)*(((STX)|(DEL)|([0-9]{1,3})|(((A)?[B-Z])))))$";
        /// <summary>
        /// Each item is DEL or '$' plus exactly two uppercase hex digits; the comma after an item
        /// is optional, so "$0A,$1F" and "$0A$1F" both match.
        /// </summary>
        public static readonly string REGEX_ASCIIHEX = @"^(((DEL)|(\$[0-9A-F][0-9A-F]))(,)?)+$";
        public static readonly string REGEX_DIRECTVALUE_INPUT_DECIMAL = @"^((([+-]?[0-9]*(\.[0-9]*)?)|#[1-9]\d*)(,)?)+$";
        /// <summary>
        /// Like the non-comma generic pattern, but negatives are not allowed, so "#0!,5" matches
        /// and "-5" does not.
        /// </summary>
        public static readonly string REGEX_GENERIC_INPUT_NOT_COMMA_WITH_ZERO = @"^(((#?((0)|([1-9]\d*)))(!)?,)*((#?((0)|([1-9]\d*)))(!)?))$";
        public static readonly string IFFACE_TRANSPARENT_BRUSH = "Transparent";
        /// <summary>
        /// These values are resource keys, not colour values.
        /// </summary>
        public static readonly string IFFACE_GALNERA_DEFAULT_BACKGROUND_COLOR = "GALNERA_DEFAULT_BACKGROUND_COLOR";
        public static readonly string IFFACE_GALNERA_DEFAULT_BORDER_COLOR = "GALNERA_DEFAULT_BORDER_COLOR";

        /// <summary>
        /// Constants for VESegment
        /// </summary>
        public static readonly char COMMA_CHAR = ',';
        /// <summary>
        /// String counterpart of COMMA_CHAR, for APIs that take a string separator.
        /// </summary>
        public static readonly string COMMA_STRING = ",";
        public static readonly char NEGATE_CHAR = '!';
        public static readonly string DOT_STRING = ".";
        #endregion
    }
}
