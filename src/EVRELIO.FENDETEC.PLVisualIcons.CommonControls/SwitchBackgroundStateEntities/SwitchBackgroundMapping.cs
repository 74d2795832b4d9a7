/*
 * Pairs the off-state and on-state background entities of a switch. The constructor fills both
 * with captioned entities, and Clone copies each one through its own Clone.
 */
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.SwitchBackgroundStateEntities
{
    /// <summary>
    /// Backgrounds of a switch's off and on states.
    /// </summary>
    public class SwitchBackgroundMapping : ICloneable
    {
        public SwitchBackgroundMapping()
        {
            // Both entities exist from construction, which Clone relies on. If either is later
            // replaced with null, Clone fails on it.
            OffStateSwitchBackgroundCommonEntity = new SwitchBackgroundCommonEntity { Caption = "OffState" };
            OnStateSwitchBackgroundCommonEntity = new SwitchBackgroundCommonEntity { Caption = "OnState" };
        }

        [JsonProperty("OffStateSwitchBackgroundCommonEntity"), XmlElement("OffStateSwitchBackgroundCommonEntity")]
        public SwitchBackgroundCommonEntity OffStateSwitchBackgroundCommonEntity { get; set; }

        [JsonProperty("OnStateSwitchBackgroundCommonEntity"), XmlElement("OnStateSwitchBackgroundCommonEntity")]
        public SwitchBackgroundCommonEntity OnStateSwitchBackgroundCommonEntity { get; set; }

        public object Clone()
        {
            // Each state is cloned separately, so the copy shares no background entity with the
            // original.
            return new SwitchBackgroundMapping
            {
                OffStateSwitchBackgroundCommonEntity = OffStateSwitchBackgroundCommonEntity.Clone() as SwitchBackgroundCommonEntity,
                OnStateSwitchBackgroundCommonEntity = OnStateSwitchBackgroundCommonEntity.Clone() as SwitchBackgroundCommonEntity
            };
        }
    }
}
