/*
 * Edit-mode date/time galnera that copies itself and turns its designer parameter into JSON
 * strings. The style output stores position and size as fractions of the project's pixel size,
 * together with cloned border, background and font entities. The variable output carries the
 * caption and, only when access is applied, the access variable and flag.
 */
using EVRELIO.PLVisualIcons.DateTime.Common;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Font;
using Newtonsoft.Json;

namespace EVRELIO.PLVisualIcons.DateTime.FendeTec.EditMode
{
    /// <summary>
    /// Edit mode date/time galnera: compiles the designer parameter to the style and variable JSON.
    /// </summary>
    public class DateTimeEditGalnera : DateTimeUserControl, IEditGalnera, IGalnera
    {
        public DateTimeEditGalnera()
        {
            // Replaces the host's template with the designer item template from this control's
            // resources. The as cast yields null if that resource is missing or is not a
            // ControlTemplate.
            contentHost.Template = Resources["DesignerItemTemplate"] as System.Windows.Controls.ControlTemplate;
        }

        #region IEditGalnera Members

        public IEditGalnera CloneGalnera()
        {
            DateTimeEditGalnera cloneGalnera = new DateTimeEditGalnera();
            // The parameter is cloned, and both the base parameter field and the DataContext point
            // at that same clone, so bindings and base code work on one object rather than on this
            // galnera's parameter.
            cloneGalnera._DateTimeGalneraParameter = this._DateTimeGalneraParameter.Clone() as EVRELIO.PLVisualIcons.DateTime.Common.ConfigurationEntities.DateTimeParameter;
            cloneGalnera._GalneraParameter = cloneGalnera._DateTimeGalneraParameter;
            cloneGalnera.DataContext = cloneGalnera._DateTimeGalneraParameter;

            // Copies the rest of this galnera's contents into the clone once its parameter is in
            // place.
            this.CloneGalneraContents(cloneGalnera);
            return cloneGalnera;
        }

        public string GetCompiledStyleMapping()
        {
            DateTimeSerializableStyle dateTimeSerializableStyle = new DateTimeSerializableStyle();
            // Heights and tops are divided by the project height, and widths and lefts by the
            // project width: a 270-pixel height in a 1080-pixel project gives 0.25. A project size
            // of zero gives infinity or NaN.
            dateTimeSerializableStyle.DateTimeParamHeight = this._DateTimeGalneraParameter.Height / this.GalneraBaseHelper.ProjectHeightInPixels;
            dateTimeSerializableStyle.DateTimeParamWidth = this._DateTimeGalneraParameter.Width / this.GalneraBaseHelper.ProjectWidthInPixels;
            dateTimeSerializableStyle.DateTimeParreamTop = this._DateTimeGalneraParameter.Top / this.GalneraBaseHelper.ProjectHeightInPixels;
            dateTimeSerializableStyle.DateTimeParamLeft = this._DateTimeGalneraParameter.Left / this.GalneraBaseHelper.ProjectWidthInPixels;
            // The angle is copied unscaled.
            dateTimeSerializableStyle.DateTimeParamAngle = this._DateTimeGalneraParameter.Angle;
            // Clones go into the serialized object, so serializing reads copies instead of the
            // live entities.
            dateTimeSerializableStyle.BorderMappingEntity = this._DateTimeGalneraParameter.BorderMappingEntity.Clone() as BorderMappingEntity;
            dateTimeSerializableStyle.BackgroundMappingEntity = this._DateTimeGalneraParameter.BackgroundMappingEntity.Clone() as BackgroundMappingEntity;
            dateTimeSerializableStyle.FontMappingEntity = this._DateTimeGalneraParameter.FontMappingEntity.Clone() as FontMappingEntity;
            return JsonConvert.SerializeObject(dateTimeSerializableStyle);
        }

        public string GetCompiledVariableMapping()
        {
            DateTimeSerializableVariable dateTimeSerializableVariable = new DateTimeSerializableVariable();
            // A null caption is written as an empty string.
            dateTimeSerializableVariable.Caption = this._DateTimeGalneraParameter.DateTimeDefinitionMapping.Caption ?? string.Empty;
            // Without applied access, the access fields keep whatever defaults the serializable
            // object gives them.
            if (this._DateTimeGalneraParameter.AccessMappingEntity.IsAccessApplied)
            {
                dateTimeSerializableVariable.DateTimeSerializableAccess.AccessClassType = this._DateTimeGalneraParameter.AccessMappingEntity.VariableMappingEntity.VariableClassType;
                dateTimeSerializableVariable.DateTimeSerializableAccess.AccessIndex = this._DateTimeGalneraParameter.AccessMappingEntity.VariableMappingEntity.Index;
                dateTimeSerializableVariable.DateTimeSerializableAccess.AccessOnFlagType = this._DateTimeGalneraParameter.AccessMappingEntity.AllowAccessFlagType;
            }
            return JsonConvert.SerializeObject(dateTimeSerializableVariable);
        }

        public bool IsCut()
        {
            // Exposes the base IsCut property through the interface method of the same name.
            return base.IsCut;
        }

        // The other IEditGalnera members are GalneraControlIfFaceBase's public ones.

        #endregion
    }
}
