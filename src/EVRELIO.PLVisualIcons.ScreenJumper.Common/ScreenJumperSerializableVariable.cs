using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using EVRELIO.PLVisualIcons.ScreenJumper.Common.ScreenJumperSerializableEntities;
using EVRELIO.WELDATEC.Common;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.ScreenJumperDefinitionEntities;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL;

namespace EVRELIO.PLVisualIcons.ScreenJumper.Common
{
    /// <summary>
    /// Class for ScreenJumper Variables.
    /// </summary>
    public class ScreenJumperSerializableVariable : SerializableVariableMappingBase
    {
        private string _caption;
        private long? _screenId;
        private ScreenSerializableVariableMapping _screenJumperVarMapping = new ScreenSerializableVariableMapping();
        private EVRELIO.FENDETEC.PLVisualIcons.CommonControls.ScreenJumperDefinitionEntities.ScreenJumperType _screenJumperType;
        private ScreenJumperSerializableAccess _screenJumperSerializableAccess = new ScreenJumperSerializableAccess();
        private ScreenJumperDefinitionMapping _screenJumperDefinitionMapping = new ScreenJumperDefinitionMapping();
        /// <summary>
        /// Gets or sets the caption of the Screen Jumper which will be displayed in the screen.
        /// </summary>
        [JsonProperty("caption")]
        public string Caption
        {
            get { return _caption; }
            set { _caption = value; }
        }

        /// <summary>
        /// Gets or sets the ScrollScreen.
        /// </summary>
        [JsonProperty("screen", NullValueHandling = NullValueHandling.Ignore)]
        public long? ScreenId
        {
            get { return _screenId; }
            set
            {
                if (ScreenJumperType == EVRELIO.FENDETEC.PLVisualIcons.CommonControls.ScreenJumperDefinitionEntities.ScreenJumperType.ScreenName)
                    _screenId = value;
            }
        }

        /// <summary>
        /// Gets or sets the variable mapping for Screen Jumper.
        /// </summary>
        [JsonProperty("variable", NullValueHandling = NullValueHandling.Ignore)]
        public ScreenSerializableVariableMapping ScreenJumperVarMapping
        {
            get { return _screenJumperVarMapping; }
            set
            {
                if (ScreenJumperType == EVRELIO.FENDETEC.PLVisualIcons.CommonControls.ScreenJumperDefinitionEntities.ScreenJumperType.ScreenIndex)
                    _screenJumperVarMapping = value;
            }
        }

        /// <summary>
        /// Gets or sets the unique identifier of the screen jumper.  
        /// </summary>
        [JsonProperty("access")]
        public ScreenJumperSerializableAccess ScreenJumperSerializableAccess
        {
            get { return _screenJumperSerializableAccess; }
            set { _screenJumperSerializableAccess = value; }
        }

        /// <summary>
        /// Gets or sets the scroll screen type.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("screenJumperType")]
        public EVRELIO.FENDETEC.PLVisualIcons.CommonControls.ScreenJumperDefinitionEntities.ScreenJumperType ScreenJumperType
        {
            get { return _screenJumperType; }
            set { _screenJumperType = value; }
        }

        /// <summary>
        /// Gets or sets ScreenJumperDefinitionMapping.
        /// </summary>
        [JsonProperty("screenJumperDefinitionMapping")]
        public ScreenJumperDefinitionMapping ScreenJumperDefinitionMapping
        {
            get { return _screenJumperDefinitionMapping; }
            set { _screenJumperDefinitionMapping = value; }
        }
    }

    /// <summary>
    /// Class for variable discrete map properties.
    /// </summary>
    public class ScreenSerializableVariableMapping
    {
        /// <summary>
        /// Gets or sets the variable class type.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("classType", NullValueHandling = NullValueHandling.Ignore)]
        public ClassType? VarClassType { get; set; }

        /// <summary>
        /// Gets or sets the variable index.
        /// </summary>
        [JsonProperty("index", NullValueHandling = NullValueHandling.Ignore)]
        public int? VarIndex { get; set; }
    }
}
