using System.ComponentModel;

namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.AssignVariableEntities
{
    public enum VariableTypes
    {
        [Description("Variable")]
        Variable,

        [Description("Boolean")]
        Boolean,

        [Description("Direct Value")]
        DirectValue,
    }
}
