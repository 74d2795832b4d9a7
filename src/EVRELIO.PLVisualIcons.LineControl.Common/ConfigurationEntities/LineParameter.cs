/*
 * Holds a line icon's configuration: its start and end coordinates from GalneraParameterBase, plus
 * a border and a background style entity. Serialize and DeSerialize pass the concrete type to the
 * base class. The JSON and XML attributes name the two style properties "border" and "background".
 * Clone lets the base fill a fresh instance, then CloneEntity copies the border and the four
 * coordinates onto it. SubscribeEvents forwards to the border entity.
 */
using Newtonsoft.Json;

using EVRELIO.WELDATEC.Localization;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums;

using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace EVRELIO.PLVisualIcons.LineControl.Common.ConfigurationEntities;

public class LineParameter : GalneraParameterBase, ICloneable
{
    #region Private Fields

    /// <summary>
    /// Built for each instance, so the display text comes from LocalizationManager at construction
    /// time. The image is rotated 90 degrees, and the group box, reset button and fill box are
    /// hidden.
    /// </summary>
    private BackgroundMappingEntity backgroundCommonEntities = new BackgroundMappingEntity(ImageRotateValue.Rotate90,
        BgGroupBoxStatus.Hide, ResetButtonStatus.Hide, LocalizationManager.GetString("doNotShowImageText"), FillBoxStatus.Hide);

    private BorderMappingEntity borderMappingEntity = new BorderMappingEntity();

    #endregion

    /// <summary>
    /// New lines start in design edit state, are skipped by tab navigation and get a default end x
    /// of 300; the other coordinates are left to the base class.
    /// </summary>
    public LineParameter()
    {
        Endx = 300;
        _ShouldTabStop = false;
        _GalneraEditState = GalneraEditStates.Design;
    }

    #region ICloneable implementation

    /// <summary>
    /// Method called to clone <see cref="LineParameter"/> entity.
    /// </summary>
    /// <returns> Cloned object of <see cref="LineParameter"/>.</returns>
    public object Clone()
    {
        var linerender = new LineParameter();

        // The base copies its own state into the new instance. If its result is not a
        // LineParameter, the as cast yields null and CloneEntity then throws a
        // NullReferenceException.
        linerender = base.Clone(linerender) as LineParameter;

        CloneEntity(ref linerender);

        return linerender;
    }

    #endregion

    #region Serialization Methods

    /// <summary>
    /// It de-serializes Generic parameters as <see cref="LineParameter"/>
    /// </summary>
    /// <param name="genericParameters">Generic parameters that needs to be de-serialize as <see cref="LineParameter"/></param>
    /// <returns>De-serialized object of <see cref="LineParameter"/></returns>
    public override object DeSerialize(string genericParameters)
    {
        return base.DeSerialize(genericParameters, typeof(LineParameter));
    }

    /// <summary>
    /// It serializes <see cref="LineParameter"/> to string
    /// </summary>
    /// <returns>Serialized string</returns>
    public override string Serialize()
    {
        return base.Serialize(typeof(LineParameter));
    }
    protected override void UpdateUniqueIdentifiers(bool shouldCloneResources)
    {
    }

    #endregion Serialization Methods

    #region IGalneraParameter Implementation

    public override void SubscribeEvents()
    {
        // Only the border entity held at call time is subscribed; an entity assigned later through
        // the setter is not subscribed by this call.
        borderMappingEntity.SubscribeEvents();
    }

    public override void UpdateDeserializedParameters()
    {
    }

    public override List<string> CloneResources()
    {
        var clonedResources = new List<string>();

        return clonedResources;
    }

    #region Normal properties

    [JsonProperty(PropertyName = "border")]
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
            Notify(nameof(BorderMappingEntity));
        }
    }

    [JsonProperty(PropertyName = "background")]
    [XmlElement("background")]
    public BackgroundMappingEntity BackgroundCommonEntities
    {
        get
        {
            return backgroundCommonEntities;
        }
        set
        {
            backgroundCommonEntities = value;
            Notify(nameof(BackgroundCommonEntities));
        }
    }

    #endregion Normal properties
    #endregion
    #region Private Non-Static methods

    /// <summary>
    /// It clones <see cref="LineParameter"/>'s parameter 
    /// </summary>
    /// <param name="line"> Cloned instance of <see cref="LineParameter"/></param>
    private void CloneEntity(ref LineParameter line)
    {
        // The copy receives the result of BorderMappingEntity.Clone instead of this instance's
        // reference, while the coordinates are copied as plain values.
        line.BorderMappingEntity = BorderMappingEntity.Clone() as BorderMappingEntity;
        line.Startx = Startx;
        line.Starty = Starty;
        line.Endx = Endx;
        line.Endy = Endy;
    }
    #endregion

}
