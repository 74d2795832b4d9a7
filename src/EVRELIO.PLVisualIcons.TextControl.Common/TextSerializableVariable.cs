/*
 * Carries a text control's variable mapping for JSON, adding a caption string serialized as
 * "caption" to the base mapping; the caption starts null.
 */
using Newtonsoft.Json;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL;

namespace EVRELIO.PLVisualIcons.TextControl.Common
{
    public class TextSerializableVariable : SerializableVariableMappingBase
    {
        private string _caption;

        public TextSerializableVariable()
        {
        }

        [JsonProperty(PropertyName = "caption")]
        public string Caption
        {
            get { return _caption; }
            set { _caption = value; }
        }
    }
}
