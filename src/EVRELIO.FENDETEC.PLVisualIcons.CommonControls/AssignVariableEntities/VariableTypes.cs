/*
 * Kinds of variable source, each base member with a Description display text; the alias names
 * reuse the three base values 0, 1 and 2.
 */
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

        // Other spellings callers use
        WriteValues = Variable, SingleVariable = Variable, Word = Variable, OneToOneResToLocal = Variable,
        /// <summary>
        /// These aliases all equal Boolean (1), so once stored they cannot be told apart from it.
        /// </summary>
        WriteFlags = Boolean, FlagsVariable = Boolean, Bit = Boolean, OneToOneLocalToLocal = Boolean,
        Value = DirectValue,
    }
}
