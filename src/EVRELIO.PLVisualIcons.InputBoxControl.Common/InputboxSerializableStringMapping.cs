/*
 * Gathers the settings of a string mapping into one JSON object. These are three enum choices
 * written by member name through StringEnumConverter, two nested variable mappings under start and
 * returnChar, a terminating-character string and a direct start index. An enum key missing from
 * the JSON reads as the enum's zero value.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using EVRELIO.WELDATEC.Common;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StringEntities;

namespace EVRELIO.PLVisualIcons.InputBoxControl.Common
{
    public class InputboxSerializableStringMapping
    {
        #region Properties

        private ClassType stringClassType;
        [JsonProperty("stringClassType")]
        [JsonConverter(typeof(StringEnumConverter))]
        public ClassType StringClassType
        {
            set { stringClassType = value; }
            get { return stringClassType; }
        }

        private StringEndIndexType stringEndIndexType;
        [JsonProperty("stringEndIndexType")]
        [JsonConverter(typeof(StringEnumConverter))]
        public StringEndIndexType StringEndIndexType
        {
            set { stringEndIndexType = value; }
            get { return stringEndIndexType; }
        }

        /// <summary>
        /// Starts as a fresh instance, so it stays non-null unless a caller assigns null. A null
        /// set that way is omitted on write, and on read a JSON null leaves the existing instance
        /// in place.
        /// </summary>
        private InputboxSerializableVariableMapping startStringVarMapping = new InputboxSerializableVariableMapping();
        [JsonProperty("start", NullValueHandling = NullValueHandling.Ignore)]
        public InputboxSerializableVariableMapping StartStringVarMapping
        {
            set { startStringVarMapping = value; }
            get { return startStringVarMapping; }
        }

        /// <summary>
        /// Defaults the same way as the start mapping: it is omitted only after a caller sets it to
        /// null, and a JSON null never replaces it.
        /// </summary>
        private InputboxSerializableVariableMapping returnCharCountMapping = new InputboxSerializableVariableMapping();
        [JsonProperty("returnChar", NullValueHandling = NullValueHandling.Ignore)]
        public InputboxSerializableVariableMapping ReturnCharCountMapping
        {
            set { returnCharCountMapping = value; }
            get { return returnCharCountMapping; }
        }

        private TermCharacterType termCharacterType;
        [JsonProperty("termCharType")]
        [JsonConverter(typeof(StringEnumConverter))]
        public TermCharacterType TermCharacterType
        {
            set { termCharacterType = value; }
            get { return termCharacterType; }
        }

        private string termCharacterValue;
        [JsonProperty("termCharValue")]
        public string TermCharacterValue
        {
            set { termCharacterValue = value; }
            get { return termCharacterValue; }
        }

        private StartIndexOption startIndexOption;
        [JsonProperty("startIndexOption")]
        [JsonConverter(typeof(StringEnumConverter))]
        public StartIndexOption StartIndexOption
        {
            set { startIndexOption = value; }
            get { return startIndexOption; }
        }

        /// <summary>
        /// A plain int, so a missing key reads as 0 and the value is always written.
        /// </summary>
        private int startIndexDirectValue;
        [JsonProperty("startIndexDirectValue")]
        public int StartIndexDirectValue
        {
            set { startIndexDirectValue = value; }
            get { return startIndexDirectValue; }
        }

        #endregion;

    }
}
