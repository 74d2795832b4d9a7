/*
 * Describes the JSON form of an indicator's variable binding: the variable reference under
 * "variable", and the caption strings for the on and off states under "onCaption" and
 * "offCaption".
 */
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL;
using EVRELIO.WELDATEC.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;


namespace EVRELIO.PLVisualIcons.IndicatorControl.Common
{
    public class IndicatorSerializableVariable : SerializableVariableMappingBase
    {   

        #region Constructor.
        public IndicatorSerializableVariable() { }
        #endregion
        #region Member variables.

        /// <summary>
        /// Starts as an empty mapping, so a new object writes "variable" as an object; the two
        /// captions start null.
        /// </summary>
        IndicatorSerializableVariableMapping _IndicatorSerializableVariableMapping = new IndicatorSerializableVariableMapping();
        [JsonProperty("variable")]
        public IndicatorSerializableVariableMapping IndicatorSerializableVariableMapping
        {
            get { return this._IndicatorSerializableVariableMapping; }
            set { this._IndicatorSerializableVariableMapping = value; }
        }
        
        string _OnCaption;
        [JsonProperty("onCaption")]
        public string OnCaption
        {
            get { return this._OnCaption; }
            set { this._OnCaption = value; }
        }
        string _OffCaption;
        [JsonProperty("offCaption")]
        public string OffCaption
        {
            get { return this._OffCaption; }
            set { this._OffCaption = value; }
        }
        #endregion Member variables.
    }
}
