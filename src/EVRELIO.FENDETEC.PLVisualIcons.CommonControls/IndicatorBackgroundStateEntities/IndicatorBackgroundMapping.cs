/*
 * Holds the two backgrounds of an indicator, one for its off state and one for its on state, each
 * an IndicatorBackgroundCommonEntity. The constructor creates both with fixed captions. JSON and
 * XML store each one under its property name. Clone copies the mapping by cloning each state
 * entity on its own.
 */
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.IndicatorBackgroundStateEntities
{
    /// <summary>
    /// Backgrounds of an indicator's off and on states.
    /// </summary>
    public class IndicatorBackgroundMapping : ICloneable
    {
        public IndicatorBackgroundMapping()
        {
            // The captions "OffState" and "OnState" tell the two entities apart. A deserialiser
            // that assigns through the setters can replace them.
            OffStateIndicatorBackgroundCommonEntity = new IndicatorBackgroundCommonEntity { Caption = "OffState" };
            OnStateIndicatorBackgroundCommonEntity = new IndicatorBackgroundCommonEntity { Caption = "OnState" };
        }

        [JsonProperty("OffStateIndicatorBackgroundCommonEntity"), XmlElement("OffStateIndicatorBackgroundCommonEntity")]
        public IndicatorBackgroundCommonEntity OffStateIndicatorBackgroundCommonEntity { get; set; }

        [JsonProperty("OnStateIndicatorBackgroundCommonEntity"), XmlElement("OnStateIndicatorBackgroundCommonEntity")]
        public IndicatorBackgroundCommonEntity OnStateIndicatorBackgroundCommonEntity { get; set; }

        /// <summary>
        /// Deep copy through each entity's own Clone. Both entities must be non-null, or the call
        /// throws NullReferenceException; if an entity's Clone returns another type, the `as` cast
        /// stores null.
        /// </summary>
        public object Clone()
        {
            return new IndicatorBackgroundMapping
            {
                OffStateIndicatorBackgroundCommonEntity = OffStateIndicatorBackgroundCommonEntity.Clone() as IndicatorBackgroundCommonEntity,
                OnStateIndicatorBackgroundCommonEntity = OnStateIndicatorBackgroundCommonEntity.Clone() as IndicatorBackgroundCommonEntity
            };
        }
    }
}
