using System;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.SwitchBackgroundStateEntities;

namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.SwitchDefinitionEntities
{
    /// <summary>
    /// Definition of a switch: how it reacts to the mouse.
    /// </summary>
    public class SwitchDefinitionMapping : ICloneable
    {
        public SwitchType SwitchType { get; set; } = SwitchType.Instant;

        public object Clone()
        {
            return new SwitchDefinitionMapping { SwitchType = SwitchType };
        }
    }
}
