using System;
using System.Collections.Generic;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase;

namespace EVRELIO.PLVisualIcons.RectangleShapeControl.Common.ConfigurationEntities
{
	/// <summary>
	/// Serializable configuration parameter of the rectangle shape
	/// </summary>
	public class RectangleShapeParameter : GalneraParameterBase, ICloneable
	{
		#region Properties
		/// <summary>Initializes a new instance of the <see cref="RectangleShapeParameter" /> class.</summary>
		public RectangleShapeParameter()
		{
			this.Height = 200.0;
			this.Width = 300.0;

			this._ShouldTabStop = false;
			_GalneraEditState = EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums.GalneraEditStates.Commit;
		}

		/// <summary>Clones this instance.</summary>
		/// <returns>Cloned instance</returns>
		public object Clone()
		{
			RectangleShapeParameter cloneObj = new RectangleShapeParameter();
			cloneObj = base.Clone(cloneObj) as RectangleShapeParameter;
			this.CommonProperties(ref cloneObj);
			return cloneObj;
		}

		#region Serialization

		/// <summary>
		/// Deserializes the specified generic parameters.
		/// </summary>
		/// <param name="genericParameters">The generic parameters.</param>
		/// <returns>Deserialized generic parameter object.</returns>
		public override object DeSerialize(string genericParameters)
		{
			return base.DeSerialize(genericParameters, typeof(RectangleShapeParameter));
		}
		/// <summary>
		/// Serializes this instance.
		/// </summary>
		/// <returns>Serialized parameter string</returns>
		public override string Serialize()
		{
			return base.Serialize(typeof(RectangleShapeParameter));
		}
		#endregion Serialization

		/// <summary>
		/// Updates the unique identifiers of graphic object after import operation
		/// </summary>
		/// <param name="shouldCloneResources"></param>
		protected override void UpdateUniqueIdentifiers(bool shouldCloneResources)
		{
			this.BackgroundCommonEntities.UpdateUniqueIdentifiers(base.ProjectID, base.ScreenID, shouldCloneResources);
		}
		/// <summary>
		/// Subscribes the events.
		/// </summary>
		public override void SubscribeEvents()
		{
			this._BackgroundCommonEntities.SubscribeEvents();
			this._BorderMappingEntity.SubscribeEvents();
		}

		/// <summary>
		/// Updates the deserialized parameters.
		/// </summary>
		public override void UpdateDeserializedParameters()
		{
		}

		/// <summary>
		/// Clone resources of all sub mapping entities - like background entity,border entity etc
		/// </summary>
		/// <returns>List of cloned resource names</returns>
		public override System.Collections.Generic.List<string> CloneResources()
		{
			return new System.Collections.Generic.List<string>()
			{
				this.BackgroundCommonEntities.CloneResources()
			};
		}
		#endregion
		#region Private Variables
		EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background.BackgroundMappingEntity _BackgroundCommonEntities = new EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background.BackgroundMappingEntity(EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background.ImageRotateValue.RotateNoneFlipNone, EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background.BgGroupBoxStatus.Normal, EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background.ResetButtonStatus.Normal, "", EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background.FillBoxStatus.FillwithColor, EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background.ImageSizeType.Absolute, EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background.BackgroundImageSource.None);

		/// <summary>
		/// The border mapping entity
		/// </summary>
		EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders.BorderMappingEntity _BorderMappingEntity = new EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders.BorderMappingEntity();
		#endregion Private Variables
		#region Properties
		/// <summary>
		/// Gets or sets the border mapping entity.
		/// </summary>
		/// <value>The border mapping entity.</value>
		[Newtonsoft.Json.JsonPropertyAttribute("border")]
		[System.Xml.Serialization.XmlElement("border")]
		public EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders.BorderMappingEntity BorderMappingEntity
		{
			get
			{
				return this._BorderMappingEntity;
			}
			set
			{
				this._BorderMappingEntity = value;
				this.Notify("BorderMappingEntity");
			}
		}
		/// <summary>
		/// Gets or sets the background common entities.
		/// </summary>
		/// <value>The background common entities.</value>
		[Newtonsoft.Json.JsonPropertyAttribute("background")]
		[System.Xml.Serialization.XmlElement("background")]
		public EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background.BackgroundMappingEntity BackgroundCommonEntities
		{
			get
			{
				return this._BackgroundCommonEntities;
			}
			set
			{
				this._BackgroundCommonEntities = value;
				this.Notify("BackgroundCommonEntities");
			}
		}
		/// <summary>
		/// Commons the properties.
		/// </summary>
		/// <param name="cloneObj">The clone object.</param>
		void CommonProperties(ref RectangleShapeParameter cloneObj)
		{
			cloneObj.BackgroundCommonEntities = this.BackgroundCommonEntities.Clone() as EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background.BackgroundMappingEntity;
			cloneObj.BorderMappingEntity = this.BorderMappingEntity.Clone() as EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders.BorderMappingEntity;
		}
		#endregion Properties
	}
}
