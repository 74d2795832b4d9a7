/*
 * Describes one assignment as JSON: a left variable mapping, a right variable mapping and a direct
 * value string. Both mappings are created with the object. The direct value starts as an empty
 * string, so a fresh instance writes no nulls at this level.
 */
using Newtonsoft.Json;
using EVRELIO.WELDATEC.Common;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL;
using System.Xml.Serialization;

namespace EVRELIO.PLVisualIcons.AssignControl.Common.AssignSerializableEntities
{
    public class AssignSerializableVariable : SerializableVariableMappingBase
    {
        /// <summary>
        /// Left and right are separate instances, so editing one does not change the other unless a
        /// setter assigns the same object to both.
        /// </summary>
        private AssignSerializableVariableMapping _AssignSerializableLeftVariableMapping = new AssignSerializableVariableMapping();
        private AssignSerializableVariableMapping _AssignSerializableRightVariableMapping = new AssignSerializableVariableMapping();
        /// <summary>
        /// Starts as empty rather than null, so a DirectValue never set by code or JSON reads as
        /// "".
        /// </summary>
        private string _DirectValue = string.Empty;
        
        [JsonProperty("leftVariable")]
        public AssignSerializableVariableMapping AssignSerializableLeftVariableMapping
        {
            get
            {
                return _AssignSerializableLeftVariableMapping;
            }
            set
            {
                _AssignSerializableLeftVariableMapping = value;
            }
        }

        [JsonProperty("rightVariable")]
        public AssignSerializableVariableMapping AssignSerializableRightVariableMapping
        {
            get
            {
                return _AssignSerializableRightVariableMapping;
            }
            set
            {
                _AssignSerializableRightVariableMapping = value;
            }
        }

        [JsonProperty("directValue")]
        public string DirectValue
        {
            get
            {
                return _DirectValue;
            }
            set
            {
                _DirectValue = value;
            }
        }
    }
}
