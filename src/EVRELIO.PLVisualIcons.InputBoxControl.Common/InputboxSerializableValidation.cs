/*
 * Holds the validation settings of an input box as one JSON object. It has a list of numbers under
 * inputList, a range object, an enum option written by member name, and an NA flag.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.ValidationEntities;

namespace EVRELIO.PLVisualIcons.InputBoxControl.Common
{
    public class InputboxSerializableValidation
    {
        #region Properties

        /// <summary>
        /// No null handling is set, so under default settings a null list is written as JSON null.
        /// </summary>
        private double[] listOfInput;
        [JsonProperty("inputList")]
        public double[] ListOfInput
        {
            set { listOfInput = value; }
            get { return listOfInput; }
        }

        /// <summary>
        /// Starts as a fresh instance, so range is written as an object unless a caller assigns
        /// null.
        /// </summary>
        private MinMaxValidation validateMinMax = new MinMaxValidation();
        [JsonProperty("range")]
        public MinMaxValidation ValidateMinMax
        {
            set { validateMinMax = value; }
            get { return validateMinMax; }
        }

        private ValidationType variableValidationType;
        [JsonProperty("validationOption")]
        [JsonConverter(typeof(StringEnumConverter))]
        public ValidationType VariableValidationType
        {
            set { variableValidationType = value; }
            get { return variableValidationType; }
        }

        /// <summary>
        /// A plain bool, so a missing NA key reads as false.
        /// </summary>
        private bool validationNA;
        [JsonProperty("NA")]
        public bool ValidationNA
        {
            set { validationNA = value; }
            get { return validationNA; }
        }


        #endregion


    }
}
