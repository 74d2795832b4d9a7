/*
 * Carries a line's style as a flat set of JSON-named values: start and end coordinates, an angle,
 * and border and background style entities. Only the two entity setters raise PropertyChanged
 * through SendNotification. The coordinate and angle setters assign silently, so listeners hear of
 * no geometry change. Coordinates and angle that are never set stay at 0.
 */
using Newtonsoft.Json;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL;
using System.ComponentModel;
using System.Xml.Serialization;

namespace EVRELIO.PLVisualIcons.LineControl.Common;

public class LineSerializableStyle : SerializableStyleMappingBase
{
    #region Properties

    [JsonProperty(PropertyName = "Startx")]
    public double LineParamStartx
    {
        get { return linestartx; }
        set { linestartx = value; }
    }

    [JsonProperty(PropertyName = "Starty")]
    public double LineParamStarty
    {
        get { return linestarty; }
        set { linestarty = value; }
    }

    [JsonProperty(PropertyName = "Endx")]
    public double LineParamEndx
    {
        get { return lineendx; }
        set { lineendx = value; }
    }

    [JsonProperty(PropertyName = "Endy")]
    public double LineParamEndy
    {
        get { return lineendy; }
        set { lineendy = value; }
    }

    /// <summary>
    /// Serialized as "angle"; no code in this class keeps it consistent with the start and end
    /// points.
    /// </summary>
    [JsonProperty(PropertyName = "angle")]
    public double LineParamAngle
    {
        get { return lineangle; }
        set { lineangle = value; }
    }

    [JsonProperty(PropertyName = "border")]
    public BorderMappingEntity BorderMappingEntity
    {
        get { return borderMappingEntity; }
        set
        {
            borderMappingEntity = value;
            SendNotification(nameof(BorderMappingEntity));
        }
    }

    [JsonProperty(PropertyName = "background")]
    public BackgroundMappingEntity BackgroundCommonEntities
    {
        get
        { return backgroundCommonEntities; }
        set
        { backgroundCommonEntities = value;
            SendNotification(nameof(BackgroundCommonEntities));
        }
    }

    #endregion

    #region Events

    public event PropertyChangedEventHandler PropertyChanged;

    #endregion

    #region Private Fields

    private double lineangle;
    private double linestartx;
    private double linestarty;
    private double lineendx;
    private double lineendy;

    /// <summary>
    /// Differs from the LineParameter default: no rotation, every section shown, and the text
    /// passed as a literal string rather than looked up through LocalizationManager.
    /// </summary>
    private BackgroundMappingEntity backgroundCommonEntities = new BackgroundMappingEntity(ImageRotateValue.Rotate0,
        BgGroupBoxStatus.Show, ResetButtonStatus.Show, "doNotShowImageText", FillBoxStatus.Show);

    private BorderMappingEntity borderMappingEntity = new BorderMappingEntity();

    #endregion

    #region Private Methods

    private void SendNotification(string propertyName)
    {
        // The null-conditional call lets a notification be sent with no subscribers without
        // throwing.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    #endregion
}
