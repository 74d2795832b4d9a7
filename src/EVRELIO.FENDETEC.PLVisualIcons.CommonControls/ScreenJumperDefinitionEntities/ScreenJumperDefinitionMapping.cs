/*
 * Holds how a screen jumper picks its target: by ScreenJumperType, with a caption, a screen id and
 * a variable mapping. JSON and XML store these under the names given in their attributes. IsValid
 * checks the variable mapping only when the type is ScreenIndex. Clone deep-copies the variable
 * mapping.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using EVRELIO.WELDATEC.Common;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.VariableMapping;

namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.ScreenJumperDefinitionEntities
{
    /// <summary>
    /// Definition of a screen jumper: a fixed screen, or the screen a variable names.
    /// </summary>
    public class ScreenJumperDefinitionMapping : ICloneable
    {
        /// <summary>
        /// Variable classes that may name the target screen
        /// </summary>
        [JsonIgnore, XmlIgnore]
        public static readonly List<ClassType> ClassTypeList = new List<ClassType> { ClassType.TP_INT, ClassType.Sio_COUNTER };

        /// <summary>
        /// StringEnumConverter writes the enum as its member name in JSON. In XML it is written as
        /// an attribute.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter)), JsonProperty("ScreenJumperType"), XmlAttribute("ScreenJumperType")]
        public ScreenJumperType ScreenJumperType { get; set; } = ScreenJumperType.ScreenName;

        [JsonProperty("Caption"), XmlAttribute("Caption")]
        public string Caption { get; set; }

        /// <summary>
        /// Defaults to 0 when not set.
        /// </summary>
        [JsonProperty("JumpToScreenId"), XmlAttribute("JumpToScreenId")]
        public long JumpToScreenId { get; set; }

        /// <summary>
        /// Created non-null here, so IsValid and Clone can use it without a null check. A
        /// deserialised null makes both throw.
        /// </summary>
        [JsonProperty("ScrJumperVariableMappingEntity"), XmlElement("ScrJumperVariableMappingEntity")]
        public VariableMappingEntity ScrJumperVariableMappingEntity { get; set; } = new VariableMappingEntity();

        /// <summary>
        /// Example: type ScreenName gives true without looking at the mapping. Type ScreenIndex
        /// gives whatever ScrJumperVariableMappingEntity.IsValid returns.
        /// </summary>
        [JsonIgnore, XmlIgnore]
        public bool IsValid => ScreenJumperType != ScreenJumperType.ScreenIndex || ScrJumperVariableMappingEntity.IsValid;

        /// <summary>
        /// The mapping is cloned, not shared, so editing the clone's variable leaves the source
        /// unchanged.
        /// </summary>
        public object Clone()
        {
            return new ScreenJumperDefinitionMapping
            {
                ScreenJumperType = ScreenJumperType,
                Caption = Caption,
                JumpToScreenId = JumpToScreenId,
                ScrJumperVariableMappingEntity = ScrJumperVariableMappingEntity.Clone() as VariableMappingEntity
            };
        }
    }
}
