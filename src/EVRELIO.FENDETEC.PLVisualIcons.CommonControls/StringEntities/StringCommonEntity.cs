/*
 * Holds how a string variable is read: its variable class, a start index (a direct value or a
 * variable mapping, chosen by StartIndexOption), and an end rule (termination characters or a
 * variable giving a character count). The static lists give the variable classes allowed for each
 * role. The class has no serialisation attributes, so XML and JSON use the property names as they
 * are.
 */
using System;
using System.Collections.Generic;
using EVRELIO.WELDATEC.Common;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.VariableMapping;

namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StringEntities
{
    /// <summary>
    /// How a string variable is read: its class, where it starts and where it ends.
    /// </summary>
    public class StringCommonEntity : ICloneable
    {
        /// <summary>
        /// Variable classes that hold strings
        /// </summary>
        public static readonly List<ClassType> StringTypeList = new List<ClassType> { ClassType.TP_BARCODE, ClassType.Sio_SERIAL, ClassType.Sio_BARCODE, ClassType.Sio_BARCODE_MASTER, ClassType.Sio_BARCODELOG };

        /// <summary>
        /// Variable classes that may give the count of characters to return
        /// </summary>
        public static readonly List<ClassType> ReturnCharVarClassTypes = new List<ClassType> { ClassType.TP_INT, ClassType.Sio_COUNTER };

        /// <summary>
        /// The default class is TP_BARCODE, which is the first entry of StringTypeList.
        /// </summary>
        public ClassType StringClassType { get; set; } = ClassType.TP_BARCODE;

        public StartIndexOption StartIndexOption { get; set; } = StartIndexOption.DirectValue;

        /// <summary>
        /// Defaults to 0 when the direct-value option is used.
        /// </summary>
        public int StartIndexDirectValue { get; set; }

        public VariableMappingEntity StartVariableMapping { get; set; } = new VariableMappingEntity();

        /// <summary>
        /// By default the string ends at a termination character, and TermCharType Hex tells how
        /// TerminatingCharacters is written.
        /// </summary>
        public StringEndIndexType EndIndexType { get; set; } = StringEndIndexType.TermCharacter;

        public TermCharacterType TermCharType { get; set; } = TermCharacterType.Hex;

        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        public string TerminatingCharacters { get; set; } = string.Empty;

        public VariableMappingEntity ReturnCharVariableMapping { get; set; } = new VariableMappingEntity();

        /// <summary>
        /// Both variable mappings are deep-copied. All other members are enums, ints or immutable
        /// strings, so the clone is independent of its source.
        /// </summary>
        public object Clone()
        {
            return new StringCommonEntity
            {
                StringClassType = StringClassType,
                StartIndexOption = StartIndexOption,
                StartIndexDirectValue = StartIndexDirectValue,
                StartVariableMapping = StartVariableMapping.Clone() as VariableMappingEntity,
                EndIndexType = EndIndexType,
                TermCharType = TermCharType,
                TerminatingCharacters = TerminatingCharacters,
                ReturnCharVariableMapping = ReturnCharVariableMapping.Clone() as VariableMappingEntity
            };
        }
    }
}
