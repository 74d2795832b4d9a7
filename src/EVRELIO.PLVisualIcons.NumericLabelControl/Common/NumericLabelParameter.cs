/*
 * Holds the numeric label's editable settings: shown variable, background, font, border, layout
 * and caption/unit option. The base serializer round-trips them as one StyleMapping object. The
 * constructor fills every part with defaults, and Clone replaces each part of a fresh instance
 * with that part's own Clone after the base fields are copied. After deserialization,
 * UpdateDeserializedParameters puts the shared class-type list back on the variable entity. Event
 * subscription covers the variable, background and font parts, while unique identifiers and
 * resource cloning involve only the background.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;
using EVRELIO.WELDATEC.Common;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase.ConfigurationEntities;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.InputboxStyleEntities;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.VariableMapping;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Font;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.Layout;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.OptionMapping;
using Localization = EVRELIO.WELDATEC.Localization;

namespace EVRELIO.PLVisualIcons.NumericLabelControl.Common.ConfigurationEntities
{
    /// <summary>
    /// Parameter of the numeric label: the shown variable, caption/unit option, layout and style.
    /// </summary>
    [JsonObject("StyleMapping")]
    [XmlRoot("StyleMapping")]
    public class NumericLabelParameter : GalneraParameterBase, ICloneable
    {
        /// <summary>
        /// Class types the label may show: int, decimal, barcode and time/date. This single static
        /// list is shared by every instance, so changing it affects all labels.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public static readonly List<ClassType> ClassTypeList = new List<ClassType>
        {
            ClassType.TP_INT,
            ClassType.TP_DECIMAL,
            ClassType.TP_BARCODE,
            ClassType.TP_TIME_DATE
        };

        public NumericLabelParameter()
        {
            // Default size in pixels. The edit galnera divides these values by the project size
            // when compiling; for example, a width of 275 in an 1100-pixel-wide project gives
            // 0.25.
            base.Height = 40;
            base.Width = 275;
            // By default a numeric label is not a tab stop.
            _ShouldTabStop = false;
            // The first entry of the list, TP_INT, becomes the default class type.
            VariableMappingEntity = new VariableMappingEntity(Localization.LocalizationManager.GetString("VARIABLE"))
            {
                VariableClassTypeList = ClassTypeList,
                VariableClassType = ClassTypeList[0]
            };
            // Every background option is NONE except the image source, and the background text is
            // the localized "BG_TEXT" string.
            BackgroundEntities = new BackgroundMappingEntity(bgBtnImgRotate: ImageRotateValue.NONE,
                                                      bgGroupBx: BgGroupBoxStatus.NONE,
                                                      resetBtn: ResetButtonStatus.NONE,
                                                      bgText: Localization.LocalizationManager.GetString("BG_TEXT"),
                                                      fillBx: FillBoxStatus.NONE,
                                                      imgSizeType: ImageSizeType.NONE,
                                                      bgImageSource: BackgroundImageSource.AICS_SERVER);
            FontMappingEntity = new FontMappingEntity(true);
            InputboxStyleMapping = new InputboxStyleMapping();
            LayoutMapping = new LayoutMapping();
            OptionMapping = new OptionMapping();
        }

        [JsonProperty("VariableMappingEntity")]
        [XmlElement("VariableMappingEntity")]
        public VariableMappingEntity VariableMappingEntity { get; set; }

        [JsonProperty("background")]
        [XmlElement("background")]
        public BackgroundMappingEntity BackgroundEntities { get; set; }

        [JsonProperty("font")]
        [XmlElement("font")]
        public FontMappingEntity FontMappingEntity { get; set; }

        [JsonProperty("border")]
        [XmlElement("border")]
        public InputboxStyleMapping InputboxStyleMapping { get; set; }

        [JsonProperty("LayoutMapping")]
        [XmlElement("LayoutMapping")]
        public LayoutMapping LayoutMapping { get; set; }

        [JsonProperty("OptionMapping")]
        [XmlElement("OptionMapping")]
        public OptionMapping OptionMapping { get; set; }

        public object Clone()
        {
            var numericLabelParameter = new NumericLabelParameter();
            // base.Clone fills the fresh instance with the base fields and returns it. The cast
            // result replaces the local, and each mapping part below is then replaced with that
            // part's own Clone, so the copy does not reuse this instance's part objects.
            numericLabelParameter = base.Clone(numericLabelParameter) as NumericLabelParameter;
            numericLabelParameter.VariableMappingEntity = VariableMappingEntity.Clone() as VariableMappingEntity;
            numericLabelParameter.BackgroundEntities = BackgroundEntities.Clone() as BackgroundMappingEntity;
            numericLabelParameter.FontMappingEntity = FontMappingEntity.Clone() as FontMappingEntity;
            numericLabelParameter.InputboxStyleMapping = InputboxStyleMapping.Clone() as InputboxStyleMapping;
            numericLabelParameter.LayoutMapping = LayoutMapping.Clone() as LayoutMapping;
            numericLabelParameter.OptionMapping = OptionMapping.Clone() as OptionMapping;
            return numericLabelParameter;
        }

        public override object DeSerialize(string genericParameters)
        {
            // Passes the concrete type so the base deserializer produces a NumericLabelParameter.
            return base.DeSerialize(genericParameters, typeof(NumericLabelParameter));
        }

        public override string Serialize()
        {
            // Serializes as NumericLabelParameter, so every mapping part goes through the base
            // serializer together with the base fields.
            return base.Serialize(typeof(NumericLabelParameter));
        }

        /// <summary>
        /// Only the variable, background and font entities have their events subscribed here; the
        /// border, layout and option parts are not.
        /// </summary>
        public override void SubscribeEvents()
        {
            ((GalneraParamterEntityBase)VariableMappingEntity).SubscribeEvents();
            ((GalneraParamterEntityBase)BackgroundEntities).SubscribeEvents();
            ((GalneraParamterEntityBase)FontMappingEntity).SubscribeEvents();
        }

        public override void UpdateDeserializedParameters()
        {
            // Reattaches the static class-type list after deserialization, so the variable entity
            // again offers the four allowed types.
            VariableMappingEntity.VariableClassTypeList = ClassTypeList;
        }

        /// <summary>
        /// Only the background receives new identifiers from ProjectID and ScreenID;
        /// shouldCloneResources is passed through unchanged.
        /// </summary>
        protected override void UpdateUniqueIdentifiers(bool shouldCloneResources)
        {
            ((GalneraParamterEntityBase)BackgroundEntities).UpdateUniqueIdentifiers(ProjectID, ScreenID, shouldCloneResources);
        }

        public override List<string> CloneResources()
        {
            // The returned list always holds exactly one entry: the result of the background's
            // CloneResources.
            return new List<string> { BackgroundEntities.CloneResources() };
        }
    }
}
