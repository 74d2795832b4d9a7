/*
 * Holds one background mapping entity for serialization, written to JSON under the "background"
 * key, and raises PropertyChanged whenever that entity is replaced.
 */
using Newtonsoft.Json;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL;
using System;
using System.ComponentModel;

namespace EVRELIO.PLVisualIcons.BackgroundControl.Common
{
    [Serializable]
    public class BackgroundSerializableStyle : SerializableStyleMappingBase
    {
        /// <summary>
        /// Starts with a fully built default, so a freshly created style already has a background
        /// value to serialize.
        /// </summary>
        private BackgroundMappingEntity _backgroundCommonEntities = new BackgroundMappingEntity(ImageRotateValue.Screen, BgGroupBoxStatus.Background, ResetButtonStatus.Enable, Constants.LocaleKeys.BACKGROUND_IMAGE_CHOOSER_DEFAULT_TEXT, FillBoxStatus.Disable, ImageSizeType.Fit, BackgroundImageSource.Custom);

        [JsonProperty("background")]
        public BackgroundMappingEntity BackgroundCommonEntities
        {
            get
            {
                return _backgroundCommonEntities;
            }
            set
            {
                _backgroundCommonEntities = value;
                // Fires on every assignment, even when the same instance is set again.
                NotifyPropertyChanged(nameof(BackgroundCommonEntities));
            }
        }

        #region INPC WELDATEC
        /// <summary>
        /// Keeps the event's backing field, and so its subscribers, out of [Serializable]
        /// serialization.
        /// </summary>
        [field: System.NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string name)
        {
            // The event is null while nothing is subscribed.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion
    }
}
