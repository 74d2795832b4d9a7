using System;
using EVRELIO.PLVisualIcons.RectangleShapeControl.Common.ConfigurationEntities;

namespace EVRELIO.PLVisualIcons.ImageControl.Common.ConfigurationEntities
{
	/// <summary>
	/// Serializable configuration parameter of the image: the rectangle shape's background and border, under the image's name
	/// </summary>
	public class ImageParameter : RectangleShapeParameter, ICloneable
	{
		/// <summary>Clones this instance.</summary>
		/// <returns>Cloned instance</returns>
		public new object Clone()
		{
			ImageParameter cloneObj = new ImageParameter();
			cloneObj = base.Clone(cloneObj) as ImageParameter;
			cloneObj.BackgroundCommonEntities = this.BackgroundCommonEntities.Clone() as EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background.BackgroundMappingEntity;
			cloneObj.BorderMappingEntity = this.BorderMappingEntity.Clone() as EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders.BorderMappingEntity;
			return cloneObj;
		}

		/// <summary>
		/// Deserializes the specified generic parameters.
		/// </summary>
		/// <param name="genericParameters">The generic parameters.</param>
		/// <returns>Deserialized generic parameter object.</returns>
		public override object DeSerialize(string genericParameters)
		{
			return base.DeSerialize(genericParameters, typeof(ImageParameter));
		}
		/// <summary>
		/// Serializes this instance.
		/// </summary>
		/// <returns>Serialized parameter string</returns>
		public override string Serialize()
		{
			return base.Serialize(typeof(ImageParameter));
		}
	}
}
