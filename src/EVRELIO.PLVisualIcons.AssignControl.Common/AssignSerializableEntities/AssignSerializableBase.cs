/*
 * Gathers what is persisted for one assign control apart from its style: the variable type, the
 * assignment variables, the captions shown before and after assignment, and the access setting.
 * The constructor creates the nested variable object and a field initializer creates the access
 * object. A fresh instance therefore has both non-null, and JSON reading fills or replaces them.
 */
using Newtonsoft.Json;
using EVRELIO.WELDATEC.Common;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.AccessMapping;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.AssignVariableEntities;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase.ConfigurationEntities;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL;

namespace EVRELIO.PLVisualIcons.AssignControl.Common.AssignSerializableEntities
{
    public class AssignSerializableBase : SerializableVariableMappingBase
    {
        private VariableTypes _VariableTypes;
        private AssignSerializableVariable _AssignVarSerializable = null;
        private string _OnCaption = null;
        private string _OffCaption = null;
        private AssignSerializableAccess _AssignSerializableAccess = new AssignSerializableAccess();

        public AssignSerializableBase()
        {
            _AssignVarSerializable = new AssignSerializableVariable();
        }

        /// <summary>
        /// Get-only, so Newtonsoft.Json cannot swap this object when reading; by default it fills
        /// the existing instance from the "assign" object instead, which is why the constructor
        /// must create it.
        /// </summary>
        [JsonProperty("assign")]
        public AssignSerializableVariable AssignVarSerializable
        {
            get
            {
                return _AssignVarSerializable;
            }
        }

        /// <summary>
        /// No StringEnumConverter is attached here, unlike the other enums in these entities, so
        /// VariableTypes is written as its number unless serializer settings add a converter.
        /// </summary>
        [JsonProperty("variableType")]
        public VariableTypes VariableTypes
        {
            get
            {
                return _VariableTypes;
            }
            set
            {
                _VariableTypes = value;
            }
        }

        /// <summary>
        /// OnCaption maps to the after-assignment caption and OffCaption to the before-assignment
        /// one; both start null, so an unset caption is written as a JSON null.
        /// </summary>
        [JsonProperty("afterAssignmentCaption")]
        public string OnCaption
        {
            get
            {
                return _OnCaption;
            }
            set
            {
                _OnCaption = value;
            }
        }

        [JsonProperty("beforeAssignmentCaption")]
        public string OffCaption
        {
            get
            {
                return _OffCaption;
            }
            set
            {
                _OffCaption = value;
            }
        }

        /// <summary>
        /// Settable, so a JSON null for "access" replaces the default instance with null.
        /// </summary>
        [JsonProperty("access")]
        public AssignSerializableAccess AssignSerializableAccess
        {
            get
            {
                return _AssignSerializableAccess;
            }
            set
            {
                _AssignSerializableAccess = value;
            }
        }
    }
}
