/*
 * Holds the serialized style of a switch: position, size and rotation as plain numbers, together
 * with border, background and font entities. The background uses SwitchBackgroundEntities, which
 * stores separate "on" and "off" entries. The nested entities start as new instances, so a fresh
 * object serializes all of them unless they are set to null.
 */
namespace EVRELIO.PLVisualIcons.SwitchControl.Common
{
    using Newtonsoft.Json;
    using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
    using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders;
    using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Font;
    using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL;

    public class SwitchControlSerializableStyle: SerializableStyleMappingBase
    {
        #region Properties
        /// <summary>
        /// All five geometry values are non-nullable doubles, so any value not set is written as 0.
        /// </summary>
        private double switchControlHeight;
        [JsonProperty("height")]
        public double SwitchControlHeight
        {
            get
            {
                return this.switchControlHeight;
            }
            set
            {
                this.switchControlHeight = value;
            }
        }

        private double switchControlWidth;
        [JsonProperty("width")]
        public double SwitchControlWidth
        {
            get
            {
                return this.switchControlWidth;
            }
            set
            {
                this.switchControlWidth = value;
            }
        }

        private double switchControlTop;
        [JsonProperty("top")]
        public double SwitchControlTop
        {
            get
            {
                return this.switchControlTop;
            }
            set
            {
                this.switchControlTop = value;
            }
        }

        private double switchControlLeft;
        [JsonProperty("left")]
        public double SwitchControlLeft
        {
            get
            {
                return this.switchControlLeft;
            }
            set
            {
                this.switchControlLeft = value;
            }
        }

        /// <summary>
        /// The rotation is stored under "angle" with no conversion, so it keeps whatever unit the
        /// caller supplies.
        /// </summary>
        private double switchControlAngle;
        [JsonProperty("angle")]
        public double SwitchControlAngle
        {
            get
            {
                return switchControlAngle;
            }
            set
            {
                this.switchControlAngle = value;
            }
        }

        /// <summary>
        /// Here the border has no change notification, unlike the same property on
        /// SwitchControlParameter.
        /// </summary>
        private BorderMappingEntity borderMappingEntity = new BorderMappingEntity();
        [JsonProperty("border")]
        public BorderMappingEntity BorderMappingEntity
        {
            get
            {
                return this.borderMappingEntity;
            }
            set
            {
                this.borderMappingEntity = value;                
            }
        }

        /// <summary>
        /// The property is named "background" as on SwitchControlParameter, but its type here is
        /// SwitchBackgroundEntities, which has separate on and off entries.
        /// </summary>
        private SwitchBackgroundEntities _switchBackgroundEntities = new SwitchBackgroundEntities();
        [JsonProperty("background")]
        public SwitchBackgroundEntities SwitchBackgroundEntities
        {
            get
            {
                return this._switchBackgroundEntities;
            }
            set
            {
                this._switchBackgroundEntities = value;
            }
        }
        private FontMappingEntity fontMappingEntity = new FontMappingEntity(false);
        /// <summary>
        /// Only the font is left out of the JSON when it is null. A null border or background is
        /// written as null.
        /// </summary>
        [JsonProperty("font", NullValueHandling = NullValueHandling.Ignore)]
        public FontMappingEntity FontMappingEntity
        {
            get
            {
                return this.fontMappingEntity;
            }
            set
            {
                this.fontMappingEntity = value;                
            }
        }
        #endregion
    }
}
