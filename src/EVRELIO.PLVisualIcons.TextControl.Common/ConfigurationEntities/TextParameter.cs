/*
 * Holds the stored configuration of a text control: a default 100 wide by 40 high size, and
 * border, background, font and text-variable entities. Each entity has a property whose setter
 * stores the value and then calls Notify with a matching tag. Serialize and DeSerialize hand the
 * concrete type to the base class. Clone builds a new instance through the base, then gives it
 * each entity's own Clone result instead of the original references. After deserialization the
 * background label is read again from localization, and only the background entity takes part in
 * resource cloning and unique-identifier updates.
 */
using Newtonsoft.Json;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Font;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.TextEntities;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase;
using System;
using System.Collections.Generic;

namespace EVRELIO.PLVisualIcons.TextControl.Common.ConfigurationEntities
{
    public class TextParameter : GalneraParameterBase, ICloneable
    {
        private BorderMappingEntity _borderMappingEntity = new BorderMappingEntity();

        /// <summary>
        /// Uses the same background defaults as TextSerializableStyle; its BgText is later
        /// refreshed by UpdateDeserializedParameters.
        /// </summary>
        private BackgroundMappingEntity _backgroundMappingEntity =
            new BackgroundMappingEntity(ImageRotateValue.Normal,
                                         BgGroupBoxStatus.Show,
                                         ResetButtonStatus.Enable,
                                         LocalizationString.LBL_BACKGROUND,
                                         FillBoxStatus.Show,
                                         ImageSizeType.Stretch,
                                         BackgroundImageSource.Custom);

        private FontMappingEntity _fontMappingEntity = new FontMappingEntity(true);

        public TextParameter()
        {
            // Every newly built parameter, including the fresh instance Clone starts from, begins
            // 40 high and 100 wide.
            Height = 40;
            Width = 100;

            // We don't want this control to be a tabstop element using the keyboard.
            _ShouldTabStop = false;
        }

        public object Clone()
        {
            TextParameter parameter = new TextParameter();
            // The base copies its shared state into the fresh instance, and the result is cast
            // back to TextParameter for the entity steps below.
            parameter = base.Clone(parameter) as TextParameter;
            // The entity clones are assigned after the base copy, so they are the final values,
            // and each setter raises its Notify tag on the new parameter.
            UpdateClonedTextVariableEntity(ref parameter);
            UpdateClonedParameterEntities(ref parameter);
            return parameter;
        }

        public override string Serialize()
        {
            // Passing typeof(TextParameter) lets the shared base routine handle this concrete type
            // rather than the base type.
            return base.Serialize(typeof(TextParameter));
        }

        public override object DeSerialize(string genericParameters)
        {
            return base.DeSerialize(genericParameters, typeof(TextParameter));
        }

        /// <summary>
        /// Clone any needed resources such as the background image.
        /// </summary>
        public override List<string> CloneResources()
        {
            // Only the background entity contributes a resource here, so the list always holds
            // exactly one entry.
            return new List<string>() { BackgroundMappingEntity.CloneResources() };
        }

        [JsonProperty(PropertyName = "border")]
        [System.Xml.Serialization.XmlElement("border")]
        public BorderMappingEntity BorderMappingEntity
        {
            get { return _borderMappingEntity; }
            set
            {
                // The value is stored before Notify, so anything reacting to BORDER_TAG reads the
                // new entity; null is not rejected.
                _borderMappingEntity = value;
                base.Notify(Constants.BORDER_TAG);
            }
        }

        [JsonProperty(PropertyName = "background")]
        [System.Xml.Serialization.XmlElement("background")]
        public BackgroundMappingEntity BackgroundMappingEntity
        {
            get { return _backgroundMappingEntity; }
            set
            {
                // The value is stored first, then BACKGROUND_TAG is raised.
                _backgroundMappingEntity = value;
                base.Notify(Constants.BACKGROUND_TAG);
            }
        }

        [JsonProperty(PropertyName = "font")]
        [System.Xml.Serialization.XmlElement("font")]
        public FontMappingEntity FontMappingEntity
        {
            get { return _fontMappingEntity; }
            set
            {
                // The value is stored first, then FONT_TAG is raised.
                _fontMappingEntity = value;
                base.Notify(Constants.FONT_TAG);
            }
        }

        private void UpdateClonedParameterEntities(ref TextParameter parameter)
        {
            // Each entity is cloned separately, so later edits to the copy's border, background or
            // font go to the cloned objects.
            parameter.BorderMappingEntity = BorderMappingEntity.Clone() as BorderMappingEntity;
            parameter.BackgroundMappingEntity = BackgroundMappingEntity.Clone() as BackgroundMappingEntity;
            parameter.FontMappingEntity = FontMappingEntity.Clone() as FontMappingEntity;
        }

        public override void UpdateDeserializedParameters()
        {
            // Overwrites the deserialized BgText with the label in the current localization; this
            // goes through the field, not the BackgroundMappingEntity setter, so no BACKGROUND_TAG
            // notification is raised.
            _backgroundMappingEntity.BgText = LocalizationManager.GetString(LocalizationString.LBL_BACKGROUND);
        }

        protected override void UpdateUniqueIdentifiers(bool shouldCloneResources)
        {
            // Only the background entity is moved onto this parameter's ProjectID and ScreenID,
            // and shouldCloneResources is passed straight through.
            BackgroundMappingEntity.UpdateUniqueIdentifiers(base.ProjectID, base.ScreenID, shouldCloneResources);
        }

        public override void SubscribeEvents()
        {
            // Border and background entities get their subscriptions; the font and text-variable
            // entities are not subscribed here.
            _borderMappingEntity.SubscribeEvents();
            _backgroundMappingEntity.SubscribeEvents();
        }

        [JsonProperty(PropertyName = "variable")]
        [System.Xml.Serialization.XmlElement("variable")]
        public TextVariableMappingEntity TextVariableMappingEntity
        {
            get { return _textVariableMappingEntity; }
            set
            {
                // The value is stored before TEXTVARIABLE_TAG is raised.
                _textVariableMappingEntity = value;
                base.Notify(Constants.TEXTVARIABLE_TAG);
            }
        }

        /// <summary>
        /// The TextVariableMappingEntity of the control.
        /// </summary>
        private TextVariableMappingEntity _textVariableMappingEntity = new TextVariableMappingEntity();

        private void UpdateClonedTextVariableEntity(ref TextParameter parameter)
        {
            // Goes through the setter, so TEXTVARIABLE_TAG is raised on the copy.
            parameter.TextVariableMappingEntity = this.TextVariableMappingEntity.Clone() as TextVariableMappingEntity;
        }
    }
}
