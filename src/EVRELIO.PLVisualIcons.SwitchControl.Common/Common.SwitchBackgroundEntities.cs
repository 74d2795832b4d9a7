namespace EVRELIO.PLVisualIcons.SwitchControl.Common
{
    using Newtonsoft.Json;
    using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL;
    public class SwitchBackgroundEntities : SerializableStyleMappingBase
    {
        #region Constructors
        public SwitchBackgroundEntities()
        {
        }
        #endregion        
        
        #region Properties
        private SwitchBgSerializableEntities _offSwitchBackgroundEntities = new SwitchBgSerializableEntities();
        /// <summary>
        /// Property to serialize the switch background and other entities related to switch background for Off state
        /// </summary>
        [JsonProperty("off")]
        public SwitchBgSerializableEntities OffStateBgSerializableEntities
        {
            get
            {
                return this._offSwitchBackgroundEntities;
            }
            set
            {
                this._offSwitchBackgroundEntities = value;
            }
        }

        private SwitchBgSerializableEntities _onSwitchBackgroundEntities = new SwitchBgSerializableEntities();
        /// <summary>
        /// Property to serialize the switch background and other entities related to switch background for On state
        /// </summary>
        [JsonProperty("on")]
        public SwitchBgSerializableEntities OnStateBgSerializableEntities
        {
            get
            {
                return this._onSwitchBackgroundEntities;
            }
            set
            {
                this._onSwitchBackgroundEntities = value;
            }
        }
        #endregion
    }
}
