/*
 * Holds a date control's saved configuration: default size and tab-stop setting, border,
 * background and font style entities, and a date variable mapping, each stored under a short name
 * for both XML and JSON. Serialization goes through the base class with this type passed in, and
 * UpdateDeserializedParameters then refreshes the background text. Clone lets the base copy its
 * part into a fresh instance, then replaces the variable mapping and the three style entities with
 * what each one's Clone returns.
 */
using EVRELIO.PLVisualIcons.DateControl.Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.DateVariableEntities;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Font;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase;

namespace EVRELIO.PLVisualIcons.DateControl.Common.ConfigurationEntities
{
    public class DateParameter : GalneraParameterBase, ICloneable
    {
        private BorderMappingEntity _BorderMappingEntity = new BorderMappingEntity();
        private BackgroundMappingEntity _BackgroundMappingEntity = new BackgroundMappingEntity(ImageRotateValue.Rotate0, default(BgGroupBoxStatus), default(ResetButtonStatus), Strings.Text, default(FillBoxStatus), default(ImageSizeType), default(BackgroundImageSource));
        /// <summary>
        /// Built with true, while DateSerializableStyle builds its font entity with false.
        /// </summary>
        private FontMappingEntity _FontMappingEntity = new FontMappingEntity(true);
        private DateVariableMappingEntity _DateVariableMappingEntity = new DateVariableMappingEntity();

        /// <summary>
        /// A new control starts 150 wide and 50 high with tab stops off; base() runs first, so
        /// these values replace any the base constructor set.
        /// </summary>
        public DateParameter() : base()
        {
            Height = 50.0;
            Width = 150.0;
            _ShouldTabStop = false;
        }

        public object Clone()
        {
            DateParameter datecontrol = new DateParameter();
            // The variable mapping and style entities are assigned after the base copy, so they
            // end up holding their own Clone results whatever the base step left in them.
            datecontrol = base.Clone(datecontrol) as DateParameter;

            CloneVariableMapping(ref datecontrol);
            CloneSelf(ref datecontrol);

            return datecontrol;
        }

        public override object DeSerialize(string genericParameters)
        {
            // Passing typeof(DateParameter) lets the base build this concrete type; the as cast
            // turns any other result into null.
            return base.DeSerialize(genericParameters, typeof(DateParameter)) as DateParameter;
        }

        public override string Serialize()
        {
            return base.Serialize(typeof(DateParameter));
        }

        public override List<string> CloneResources()
        {

            // The list holds a single entry, produced by the background entity; border, font and
            // variable mapping add nothing.
            return new List<string>{
            BackgroundMappingEntity.CloneResources()
            };

        }

        #region JSON
        [XmlElement("border")]
        [JsonProperty("border")]
        public BorderMappingEntity BorderMappingEntity
        {
            get
            {
                return _BorderMappingEntity;
            }
            set
            {
                _BorderMappingEntity = value;
                Notify(Strings.BorderMappingEntityNotification);
            }
        }

        [XmlElement("background")]
        [JsonProperty("background")]
        public BackgroundMappingEntity BackgroundMappingEntity
        {
            get
            {
                return _BackgroundMappingEntity;
            }
            set
            {
                _BackgroundMappingEntity = value;
                Notify(Strings.BackgroundMappingEntityNotification);
            }
        }

        [XmlElement("font")]
        [JsonProperty("font")]
        public FontMappingEntity FontMappingEntity
        {
            get
            {
                return _FontMappingEntity;
            }
            set
            {
                _FontMappingEntity = value;
                Notify(Strings.FontMappingEntityNotification);
            }
        }

        private void CloneSelf(ref DateParameter datecontrol)
        {
            // Assigning through the properties rather than the fields also raises each setter's
            // notification on the copy.
            datecontrol.BorderMappingEntity = BorderMappingEntity.Clone() as BorderMappingEntity;
            datecontrol.BackgroundMappingEntity = BackgroundMappingEntity.Clone() as BackgroundMappingEntity;
            datecontrol.FontMappingEntity = FontMappingEntity.Clone() as FontMappingEntity;
        }
        #endregion

        #region Common Methods

        public override void UpdateDeserializedParameters()
        {
            // Replaces the background text with what LocalizationManager returns for Strings.Text,
            // the same value the field initializer passed directly to the background constructor.
            _BackgroundMappingEntity.BgText = LocalizationManager.GetString(Strings.Text);
        }

        protected override void UpdateUniqueIdentifiers(bool shouldCloneResources)
        {
            // Only the background entity receives the project and screen IDs and the
            // resource-cloning flag.
            BackgroundMappingEntity.UpdateUniqueIdentifiers(ProjectID, ScreenID, shouldCloneResources);
        }

        public override void SubscribeEvents()
        {
            // Only border and background are subscribed; the font and date variable entities are
            // not.
            _BorderMappingEntity.SubscribeEvents();
            _BackgroundMappingEntity.SubscribeEvents();
        }

        #endregion
        #region DateVariableMapping
        [XmlElement("variable")]
        [JsonProperty("variable")]
        public DateVariableMappingEntity DateVariableMappingEntity
        {
            get
            {
                return _DateVariableMappingEntity;
            }
            set
            {
                _DateVariableMappingEntity = value;
                Notify(Strings.DateVariableMapping);
            }
        }

        private void CloneVariableMapping(ref DateParameter datecontrol)
        {
            datecontrol.DateVariableMappingEntity = DateVariableMappingEntity.Clone() as DateVariableMappingEntity;
        }
        #endregion

    }
}
