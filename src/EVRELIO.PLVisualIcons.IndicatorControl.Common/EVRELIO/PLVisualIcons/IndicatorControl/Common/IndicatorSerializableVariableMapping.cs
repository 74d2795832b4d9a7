/*
 * Identifies one variable in JSON by its class type, written as the enum member name through
 * StringEnumConverter, and by an optional index.
 */
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL;
using EVRELIO.WELDATEC.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace EVRELIO.PLVisualIcons.IndicatorControl.Common
{
    public class IndicatorSerializableVariableMapping
    {
        #region Constructor.
        public IndicatorSerializableVariableMapping() { }
        #endregion Constructor.
        #region Member variables.
        ClassType _varClassType;
        [JsonProperty("classType"), JsonConverter(typeof(StringEnumConverter))]
        public ClassType VarClassType
        {
            get { return this._varClassType; }
            set { this._varClassType = value; }
        }

        /// <summary>
        /// Nullable, so an absent or null "index" in the JSON reads back as null rather than 0.
        /// </summary>
        int? _varIndex;
        [JsonProperty("index")]
        public int? VarIndex
        {
            get { return this._varIndex; }
            set { this._varIndex = value; }
        }
        #endregion Member variables.
    }
}
