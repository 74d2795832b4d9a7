using EVRELIO.PLVisualIcons.RectangleShapeControl.Common;

namespace EVRELIO.PLVisualIcons.ImageControl.Common
{
	/// <summary>
	/// ImageSerializableStyle: the rectangle shape's style (size, position, angle, border and background) under the image's name
	/// </summary>
	public class ImageSerializableStyle : RectangleShapeSerializableStyle
	{
	}
}
