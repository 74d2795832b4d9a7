using Newtonsoft.Json;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL;
using EVRELIO.PLVisualIcons.InputBoxControl.Common;

namespace EVRELIO.PLVisualIcons.NumericLabelControl.Common
{
    /// <summary>
    /// Compiled variable of the numeric label: the shown variable and its caption/unit; the parts
    /// share the input box's shapes.
    /// </summary>
    public class NumericLabelSerializableVariable : SerializableVariableMappingBase
    {
        [JsonProperty("variable", NullValueHandling = NullValueHandling.Ignore)]
        public InputboxSerializableVariableMapping NumericLabelSerializableVariableMapping { get; set; } = new InputboxSerializableVariableMapping();

        [JsonProperty("option")]
        public InputBoxSerializableOption NumericLabelSerializableOption { get; set; } = new InputBoxSerializableOption();
    }
}
