/*
 * Holds the background settings for the assign control's two display states as one JSON object.
 * The off state is stored under "beforeAssign" and the on state under "afterAssign". Both are
 * created with the object, so neither is null unless a setter assigns null. That includes reading
 * JSON that leaves a key out.
 */
using Newtonsoft.Json;
using EVRELIO.WELDATEC.Common;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL;
using System.Windows;

namespace EVRELIO.PLVisualIcons.AssignControl.Common.AssignSerializableEntities
{
    public class AssignBackgroundEntities : SerializableStyleMappingBase
    {
        /// <summary>
        /// Created eagerly so the getter has an instance before anything is assigned;
        /// Newtonsoft.Json calls the setter only when the key is present.
        /// </summary>
        private AssignBgSerializableEntities offStateBgSerializableEntities = new AssignBgSerializableEntities();
        private AssignBgSerializableEntities onStateBgSerializableEntities = new AssignBgSerializableEntities();
        
        [JsonProperty("beforeAssign")]
        public AssignBgSerializableEntities OffStateBgSerializableEntities
        {
            get
            {
                return offStateBgSerializableEntities;
            }
            set
            {
                offStateBgSerializableEntities = value;
            }
        }

        [JsonProperty("afterAssign")]
        public AssignBgSerializableEntities OnStateBgSerializableEntities
        {
            get
            {
                return onStateBgSerializableEntities;
            }
            set
            {
                onStateBgSerializableEntities = value;
            }
        }
    }
}
