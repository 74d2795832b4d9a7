/*
 * Holds the serialized variable data of a switch. It includes the bound variable's class type and
 * index, the on and off captions, the access settings, the switch type and an optional backup
 * flag. The nested variable and access objects start as new instances, so a fresh object writes
 * both.
 */
namespace EVRELIO.PLVisualIcons.SwitchControl.Common
{
    using Newtonsoft.Json;
    using EVRELIO.PLVisualIcons.SwitchControl.Common.SwitchControlSerializableEntities;
    using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.SwitchBackgroundStateEntities;
    using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL;

    public class SwitchControlSerializableVariable: SerializableVariableMappingBase
    {
        private SwitchControlSerializableVariableMapping switchControlSerializableVariableMapping = new SwitchControlSerializableVariableMapping();

        [JsonProperty("variable")]
        public SwitchControlSerializableVariableMapping SwitchControlSerializableVariableMapping
        {
            get
            {
                return this.switchControlSerializableVariableMapping;
            }
            set
            {
                this.switchControlSerializableVariableMapping = value;
            }
        }
        /// <summary>
        /// The caption is written as given. A null value is written as null, because this property
        /// does not ignore nulls.
        /// </summary>
        private string onCaption;
        [JsonProperty("onCaption")]
        public string OnCaption
        {
            get
            {
                return this.onCaption;
            }
            set
            {
                this.onCaption = value;
            }
        }
        private string offCaption;
        [JsonProperty("offCaption")]
        public string OffCaption
        {
            get
            {
                return this.offCaption;
            }
            set
            {
                this.offCaption = value;
            }
        }
        private SwitchControlSerializableAccess switchControlSerializableAccess = new SwitchControlSerializableAccess();
        [JsonProperty("access")]
        public SwitchControlSerializableAccess SwitchControlSerializableAccess
        {
            get
            {
                return this.switchControlSerializableAccess;
            }
            set
            {
                this.switchControlSerializableAccess = value;
            }
        }
        private SwitchType switchType;

        /// <summary>
        /// The switch type is written as its enum name, so renaming an enum member changes the
        /// stored text.
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        [JsonProperty("switchType")]
        public SwitchType SwitchType
        {
            get
            {
                return this.switchType;
            }
            set
            {
                this.switchType = value;
            }
        }
        /// <summary>
        /// Nullable so three states can be stored: true, false, or null when no choice was made. A
        /// null is still written out under "shouldBackUp".
        /// </summary>
        private bool? shouldBackUpVar;
        [JsonProperty("shouldBackUp")]
        public bool? ShouldBackUpVar
        {
            get
            {
                return this.shouldBackUpVar;
            }
            set
            {
                this.shouldBackUpVar = value;
            }
        }
    }
}
