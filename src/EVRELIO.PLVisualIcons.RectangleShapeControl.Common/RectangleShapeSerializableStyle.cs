using Newtonsoft.Json;
using System.ComponentModel;

namespace EVRELIO.PLVisualIcons.RectangleShapeControl.Common
{
	/// <summary>
	/// RectangleShapeSerializableStyle
	/// </summary>
	public class RectangleShapeSerializableStyle : EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.SerializableStyleMappingBase
	{

		#region private memebers
		private double _ImageParamHeight;

		private double _ImageParamWidth;

		private double _ImageParamTop;

		private double _ImageParamLeft;

		private double _ImageParamAngle;

		private EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background.BackgroundMappingEntity _BackgroundCommonEntities = new EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background.BackgroundMappingEntity(EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background.ImageRotateValue.RotateNoneFlipNone, EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background.BgGroupBoxStatus.Normal, EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background.ResetButtonStatus.Normal, "", EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background.FillBoxStatus.Normal, EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background.ImageSizeType.Absolute, EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background.BackgroundImageSource.None);

		EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders.BorderMappingEntity _BorderMappingEntity = new EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders.BorderMappingEntity();

		#endregion

		#region Public Mehtods & properties
		/// <summary>Initializes a new instance of the <see cref="RectangleShapeSerializableStyle" /> class.</summary>
		public RectangleShapeSerializableStyle()
		{
		}



		/// <summary>
		/// Gets or sets the height of the image param.
		/// </summary>
		/// <value>The height of the image param.</value>
		[JsonProperty("height")]
		public double ImageParamHeight { get => _ImageParamHeight; set => _ImageParamHeight = value; }

		/// <summary>Gets or sets the width of the image param.</summary>
		/// <value>The width of the image param.</value>
		[JsonProperty("width")]
		public double ImageParamWidth { get => _ImageParamWidth; set => _ImageParamWidth = value; }

		/// <summary>Gets or sets the top of the image param.</summary>
		/// <value>The top of the image param.</value>
		[JsonProperty("top")]
		public double ImageParamTop { get => _ImageParamTop; set => _ImageParamTop = value; }

		/// <summary>Gets or sets the left of the image param.</summary>
		/// <value>The left of the image param.</value>
		[JsonProperty("left")]
		public double ImageParamLeft { get => _ImageParamLeft; set => _ImageParamLeft = value; }

		/// <summary>Gets or sets the angle of the image param.</summary>
		/// <value>The angle of the image param.</value>
		[JsonProperty("angle")]
		public double ImageParamAngle { get => _ImageParamAngle; set => _ImageParamAngle = value; }

		/// <summary>
		/// Gets or sets the border mapping entity.
		/// </summary>
		/// <value>The border mapping entity.</value>
		[JsonProperty("border")]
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
		[JsonProperty("background")]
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
		/// Occurs when a property value changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Notifies the specified property name.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		private void Notify(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion

	}
}
