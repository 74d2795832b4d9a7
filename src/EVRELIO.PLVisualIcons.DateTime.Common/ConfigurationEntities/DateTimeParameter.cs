/*
 * Holds the configuration of a date-time item: the default size, the date-time definition, the
 * access mapping and the border, background and font style entities, stored as JSON or XML under
 * the names given on each property. Each entity setter calls Notify with the property name. Clone
 * builds a fresh instance, lets the base Clone fill in the inherited state, then deep-copies the
 * access and style entities over it. UpdateDeserializedParameters refreshes the access variable
 * class types and the localized background text, and SubscribeEvents hooks border, background and
 * access events.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.AccessMapping;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.DateTimeDefinitionEntities;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Font;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase.ConfigurationEntities;
using EVRELIO.WELDATEC.Localization;

namespace EVRELIO.PLVisualIcons.DateTime.Common.ConfigurationEntities
{
    /// <summary>
    /// 配置数据的读取类，同时需要定义系统组中的类定义。
    /// </summary>
    public class DateTimeParameter : GalneraParameterBase, System.ICloneable
	{
		private BorderMappingEntity borderMappingEntity = new BorderMappingEntity();
		/// <summary>
		/// The fourth argument here is the raw resource key, whereas DateTimeSerializableStyle
		/// passes the localized string in the same place. UpdateDeserializedParameters later sets
		/// BgText from the localized string.
		/// </summary>
		private BackgroundMappingEntity backgroundMappingEntity = new BackgroundMappingEntity((ImageRotateValue)1, (BgGroupBoxStatus)0, (ResetButtonStatus)0,
			"Precision_GroupBox_BG_Text", (FillBoxStatus)0, (ImageSizeType)0, (BackgroundImageSource)0);
		private FontMappingEntity fontMappingEntity = new FontMappingEntity(isShowFont: true);
		private AccessMappingEntity accessMappingEntity;
		private DateTimeDefinitionMapping dateTimeDefinitionMapping;

		/// <summary>
		/// A new instance is 200 wide and 150 high, can take tab focus, and has non-null definition
		/// and access entities. The setters can still replace those entities with null.
		/// </summary>
		public DateTimeParameter()
		{
			base.Height = 150.0;
			base.Width = 200.0;
			_ShouldTabStop = true;
			dateTimeDefinitionMapping = new DateTimeDefinitionMapping();
			accessMappingEntity = new AccessMappingEntity();
		}
		[JsonProperty("DateTimeDefinitionMapping")]
		[XmlElement("DateTimeDefinitionMapping")]
		public DateTimeDefinitionMapping DateTimeDefinitionMapping
		{
			get
			{
				return dateTimeDefinitionMapping;
			}
			set
			{
				dateTimeDefinitionMapping = value;
				Notify("DateTimeDefinitionMapping");
			}
		}

		[JsonProperty("AccessMappingEntity")]
		[XmlElement("AccessMappingEntity")]
		public AccessMappingEntity AccessMappingEntity
		{
			get
			{
				return accessMappingEntity;
			}
			set
			{
				accessMappingEntity = value;
				Notify("AccessMappingEntity");
			}
		}

		/// <summary>
		/// Returns true unconditionally; no field is checked.
		/// </summary>
		[XmlIgnore]
		public bool IsValid
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// The definition is copied before base.Clone, which receives the new object and returns
		/// it. The access entity and the styles are copied afterwards, so they replace whatever
		/// base.Clone left there.
		/// </summary>
		public object Clone()
		{
			DateTimeParameter dateTimeParameter = new DateTimeParameter();
			dateTimeParameter.DateTimeDefinitionMapping = DateTimeDefinitionMapping.Clone() as DateTimeDefinitionMapping;
			dateTimeParameter = base.Clone(dateTimeParameter) as DateTimeParameter;
			dateTimeParameter.AccessMappingEntity = AccessMappingEntity.Clone() as AccessMappingEntity;
			CloneStyles(ref dateTimeParameter);
			return dateTimeParameter;
		}

		public override string Serialize()
		{
			return Serialize(typeof(DateTimeParameter));
		}

		public override object DeSerialize(string genericParameters)
		{
			return base.DeSerialize(genericParameters, typeof(DateTimeParameter));
		}

		/// <summary>
		/// Returns a one-element list holding the background entity's cloned resource.
		/// </summary>
		public override List<string> CloneResources()
		{
			return new List<string> { BackgroundMappingEntity.CloneResources() };
		}

		[JsonProperty("border")]
		[XmlElement("border")]
		public BorderMappingEntity BorderMappingEntity
		{
			get
			{
				return borderMappingEntity;
			}
			set
			{
				borderMappingEntity = value;
				Notify("BorderMappingEntity");
			}
		}

		[JsonProperty("background")]
		[XmlElement("background")]
		public BackgroundMappingEntity BackgroundMappingEntity
		{
			get
			{
				return backgroundMappingEntity;
			}
			set
			{
				backgroundMappingEntity = value;
				Notify("BackgroundMappingEntity");
			}
		}
		[JsonProperty("font")]
		[XmlElement("font")]
		public FontMappingEntity FontMappingEntity
		{
			get
			{
				return fontMappingEntity;
			}
			set
			{
				fontMappingEntity = value;
				Notify("FontMappingEntity");
			}
		}

		/// <summary>
		/// Each style is cast to GalneraParamterEntityBase to reach that base Clone, and the result
		/// is cast back. The ref parameter is only written through, never reassigned.
		/// </summary>
		private void CloneStyles(ref DateTimeParameter dateTimeParameter)
		{
			dateTimeParameter.BorderMappingEntity = (BorderMappingEntity as GalneraParamterEntityBase).Clone() as BorderMappingEntity;
			dateTimeParameter.BackgroundMappingEntity = (BackgroundMappingEntity as GalneraParamterEntityBase).Clone() as BackgroundMappingEntity;
			dateTimeParameter.FontMappingEntity = (FontMappingEntity as GalneraParamterEntityBase).Clone() as FontMappingEntity;
		}

		/// <summary>
		/// Overwrites two deserialized values. The variable class type list is replaced by the
		/// static GalneraVariableAccessClassTypes, but only when a variable mapping exists. BgText
		/// is replaced by the string for the current language.
		/// </summary>
		public override void UpdateDeserializedParameters()
		{
			if (accessMappingEntity.VariableMappingEntity != null)
			{
				accessMappingEntity.VariableMappingEntity.VariableClassTypeList = AccessMappingEntity.GalneraVariableAccessClassTypes;
			}
			backgroundMappingEntity.BgText = LocalizationManager.GetString("Precision_GroupBox_BG_Text");//重置背景，确保资源语言正确。
		}
		/// <summary>
		/// Only the background entity receives the project and screen IDs, along with the flag for
		/// cloning resources.
		/// </summary>
		protected override void UpdateUniqueIdentifiers(bool shouldCloneResources)
		{
			(BackgroundMappingEntity as GalneraParamterEntityBase).UpdateUniqueIdentifiers(base.ProjectID, base.ScreenID, shouldCloneResources);
		}

		/// <summary>
		/// Each call goes through the field, so the fields must be non-null when this runs.
		/// </summary>
		public override void SubscribeEvents()
		{
			(borderMappingEntity as GalneraParamterEntityBase).SubscribeEvents();
			(backgroundMappingEntity as GalneraParamterEntityBase).SubscribeEvents();
			accessMappingEntity.SubscribeEvents();
		}
	}
}
