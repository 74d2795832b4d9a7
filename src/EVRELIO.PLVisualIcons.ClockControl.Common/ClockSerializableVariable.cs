using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using EVRELIO.WELDATEC.Common;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL;
using System;

namespace EVRELIO.PLVisualIcons.ClockControl.Common
{
    /// <summary>
    /// Serializable variable entity of the clock.
    /// </summary>
    public class ClockSerializableVariable : SerializableVariableMappingBase
    {
        public ClockSerializableVariable()
        {
        }

        private string m_frameCount;

        /// <summary>
        /// Gets or sets the format type.
        /// </summary>
        [JsonProperty("format")]
        public string ClockFormatType
        {
            get
            {
                return m_frameCount;
            }

            set
            {
                m_frameCount = value;
            }
        }

        ClockSerializableVariableMapping m_clockVariableMapping= new ClockSerializableVariableMapping();
        [JsonProperty("start", NullValueHandling = NullValueHandling.Ignore)]
        public ClockSerializableVariableMapping ClockSerializableVariableMapping
        {
            get
            {
                return m_clockVariableMapping;
            }

            set
            {
            }
        }

    }

    /// <summary>
    /// Serializable class for Datetime variable mapping which has the datetime variable's information.
    /// </summary>
    public class ClockSerializableVariableMapping
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public ClockSerializableVariableMapping()
        {
        }

        private ClassType? m_classType;

        /// <summary>
        /// Gets or sets class type of the variable. 
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("classType", NullValueHandling = NullValueHandling.Ignore)]
        public ClassType? VarClassType
        {
            get
            {
                return m_classType;
            }

            set
            {
                m_classType = value;
            }
        }

        private int? m_varIndex;

        /// <summary>
        /// Gets or sets index of the variable.
        /// </summary>
        [JsonProperty("index", NullValueHandling = NullValueHandling.Ignore)]
        public int? VarIndex
        {
            get
            {
                return m_varIndex;
            }

            set
            {
                m_varIndex = value;
            }
        }
    }


}
