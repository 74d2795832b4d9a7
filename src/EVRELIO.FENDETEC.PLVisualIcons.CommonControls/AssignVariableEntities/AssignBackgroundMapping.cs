/*
 * Pairs two background settings, one for the on state and one for the off state, each a full
 * AssignBackgroundCommonEntity with its own caption and default background color. Both are
 * serialized as nested elements, and Clone builds a new pair from clones of both.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.AssignVariableEntities
{
    /// <summary>
    /// PropertyChanged fires only when a whole entity is replaced; changes inside an entity are
    /// raised by that entity.
    /// </summary>
    public class AssignBackgroundMapping :INotifyPropertyChanged, ICloneable
    {
        private AssignBackgroundCommonEntity _backgroundAppearanceOffState;

        private AssignBackgroundCommonEntity _backgroundAppearanceOnState;

        private string _onStateUserSelectedColor;

        private string _offStateUserSelectedColor;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Sets both the user-selected and the effective color because the entities' sync handler
        /// is not attached yet. The on state defaults to #FF000000 and the off state to #FF00FF00,
        /// and font colors keep the entity defaults.
        /// </summary>
        public AssignBackgroundMapping()
        {
            _onStateUserSelectedColor = "#FF000000";
            _offStateUserSelectedColor = "#FF00FF00";
            _backgroundAppearanceOnState = new AssignBackgroundCommonEntity();
            _backgroundAppearanceOnState.Caption = "OnState";
            _backgroundAppearanceOnState.UserSelectedBackgroundColor = _onStateUserSelectedColor;
            _backgroundAppearanceOnState.BackgroundColor = _onStateUserSelectedColor;
            _backgroundAppearanceOffState = new AssignBackgroundCommonEntity();
            _backgroundAppearanceOffState.Caption = "OffState";
            _backgroundAppearanceOffState.UserSelectedBackgroundColor = _offStateUserSelectedColor;
            _backgroundAppearanceOffState.BackgroundColor = _offStateUserSelectedColor;
        }

        [JsonProperty(PropertyName = "OffStateAssignBackgroundCommonEntity")][XmlElement("OffStateAssignBackgroundCommonEntity")]
        public AssignBackgroundCommonEntity OffStateAssignBackgroundCommonEntity
        {
            get
            {
                return _backgroundAppearanceOffState;
            }
            set
            {
                _backgroundAppearanceOffState = value;
                OnPropertyChanged("OffStateAssignBackgroundCommonEntity");
            }
        }

        [JsonProperty(PropertyName = "OnStateAssignBackgroundCommonEntity")][XmlElement("OnStateAssignBackgroundCommonEntity")]
        public AssignBackgroundCommonEntity OnStateAssignBackgroundCommonEntity
        {
            get
            {
                return _backgroundAppearanceOnState;
            }
            set
            {
                _backgroundAppearanceOnState = value;
                OnPropertyChanged("OnStateAssignBackgroundCommonEntity");
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// The default entities built by the constructor are replaced by clones. Each clone gets
        /// its own color sync handler but shares its path collections and trigger list with the
        /// original. Cloning also reads IsValid on each source, which may set an out-of-range
        /// Opacity to null.
        /// </summary>
        public object Clone()
        {
            AssignBackgroundMapping assignBackgroundMapping = new AssignBackgroundMapping();
            assignBackgroundMapping.OnStateAssignBackgroundCommonEntity = this.OnStateAssignBackgroundCommonEntity.Clone() as AssignBackgroundCommonEntity;
            assignBackgroundMapping.OffStateAssignBackgroundCommonEntity = this.OffStateAssignBackgroundCommonEntity.Clone() as AssignBackgroundCommonEntity;
            return assignBackgroundMapping;
        }
    }
}
