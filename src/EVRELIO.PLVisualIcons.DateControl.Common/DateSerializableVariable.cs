/*
 * Describes the date variable attached to a date control in JSON form: which kind of date it is, a
 * format string, and a start mapping that points at a variable by class type and index.
 */
using EVRELIO.PLVisualIcons.DateControl.Common;
using Newtonsoft.Json;
using EVRELIO.WELDATEC.Common;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.DateVariableEntities;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL;

namespace EVRELIO.PLVisualIcons.DateControl.Common
{
    /// <summary>
    /// This class stores the variables associated to the Date Control and 
    /// all the information related to them.
    /// </summary>
    public class DateSerializableVariable : SerializableVariableMappingBase
    {
        /// <summary>
        /// this variable store the type of <see cref="DateClassType"/> 
        /// of sample <see cref="DateSerializableVariable"/>
        /// </summary>
        private DateClassType _dateClassType;

        /// <summary>
        /// this variable stores the format of the <see cref="DateClassType"/> 
        /// of sample <see cref="DateSerializableVariable"/>
        /// </summary>
        private string _dateFormatType;

        /// <summary>
        /// Created up front, so the getter returns an object even on a fresh instance.
        /// </summary>
        DateSerializableVariableMapping _dateSerializableVariableMapping = new DateSerializableVariableMapping();

        public DateSerializableVariable()
        {
        }

        #region JSON

        /// <summary>
        /// StringEnumConverter writes the enum member's name instead of its number and reads it
        /// back the same way.
        /// </summary>
        [JsonProperty("type")]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public DateClassType DateClassType
        {
            get
            {
                return _dateClassType;
            }

            set
            {
                _dateClassType = value;
            }
        }

        /// <summary>
        /// Stored exactly as given; nothing here checks it against the chosen DateClassType.
        /// </summary>
        [JsonProperty("format")]
        public string DateFormatType
        {
            get
            {
                return _dateFormatType;
            }

            set
            {
                _dateFormatType = value;
            }
        }

        [JsonProperty("start", NullValueHandling = NullValueHandling.Ignore)]
        public DateSerializableVariableMapping DateSerializableVariableMapping
        {
            get
            {
                return _dateSerializableVariableMapping;
            }

            set
            {
                
            }
        }



        #endregion
    }


    /// <summary>
    /// Both values are nullable, so an unset reference can be told apart from the class type
    /// default or index 0.
    /// </summary>
    public class DateSerializableVariableMapping
    {
        ClassType? _varClassType;
        int? _varIndex;

        public DateSerializableVariableMapping()
        {

        }

        #region JSON

        /// <summary>
        /// Null members are omitted on write: with VarClassType null and VarIndex 3, the object
        /// serializes with only index set to 3.
        /// </summary>
        [JsonProperty("classType", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public ClassType? VarClassType
        {
            get
            {
                return _varClassType;
            }

            set
            {
                _varClassType = value;
            }
        }

        /// <summary>
        /// Index 0 is still written, because only null is skipped.
        /// </summary>
        [JsonProperty("index", NullValueHandling = NullValueHandling.Ignore)]
        public int? VarIndex
        {
            get
            {
                return _varIndex;
            }

            set
            {
                _varIndex = value;
            }
        }



        #endregion
    }
}
