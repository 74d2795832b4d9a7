/*
 * Edit-mode rectangle shape that meets IEditGalnera mostly by forwarding: each explicit interface
 * method calls the base member of the same name with unchanged arguments. CloneGalnera,
 * MoveGalnera and the two compile methods add their own behavior. The style compile stores
 * position and size as fractions of the project size, together with cloned background and border
 * entities. The shape has no variable, so the variable compile returns null.
 */
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;
using EVRELIO.PLVisualIcons.RectangleShapeControl.Common;
using EVRELIO.PLVisualIcons.RectangleShapeControl.Common.ConfigurationEntities;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.UIDataStructures;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Platform.Common;

namespace EVRELIO.PLVisualIcons.RectangleShapeControl.FendeTec.EditMode
{
    /// <summary>
    /// Keeps its parameter in _RectangleShapeParameter, which CloneGalnera also places in the base
    /// _GalneraParameter slot.
    /// </summary>
    public class RectangleShapeEditGalnera : RectangleShapeUserControl, IEditGalnera, IGalnera
    {
        #region Constructor
        public RectangleShapeEditGalnera()
        {
            // Applies the edit-mode template found under the constant key; if the key is missing,
            // the template becomes null.
            this.GalneraTemplate.Template = this.Resources[RectangleShapeGalneraConstants.EditModeGalneraTemplateName] as ControlTemplate;
        }
        #endregion

        #region IEditGalnera Function

        public EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces.IEditGalnera CloneGalnera()
        {
            RectangleShapeEditGalnera clonedItem = new RectangleShapeEditGalnera();
            // The parameter is cloned and set on both the typed field and the base slot, so
            // editing the copy cannot change this shape's parameter.
            clonedItem._RectangleShapeParameter = _RectangleShapeParameter.Clone() as RectangleShapeParameter;
            clonedItem._GalneraParameter = clonedItem._RectangleShapeParameter as GalneraParameterBase;
            // Copies this galnera's base state onto the clone once the clone's parameter is in
            // place.
            this.CloneGalneraContents((EVRELIO.FENDETEC.PLVisualIcons.BellaNorBase.GalneraControlIfFaceBase)clonedItem);
            return (EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces.IEditGalnera)clonedItem;
        }

        public bool IsCut()
        {
            return base.IsCut;
        }

        public void MoveGalnera(IfPoint movement)
        {
            // Adapts the one-argument interface call to the three-argument base overload, passing
            // positive infinity for both added arguments.
            base.MoveGalnera(movement, double.PositiveInfinity, double.PositiveInfinity);
        }

    

        public void SetGalneraParameterString(string parameterString)
        {
            // A public method with the same name that forwards to the base, so the interface call
            // reaches the base implementation.
            base.SetGalneraParameterString(parameterString);
        }

        public string GetCompiledStyleMapping()
        {
            // The style starts with default values for every field; all fields used below are then
            // assigned.
            RectangleShapeSerializableStyle styleClass = new RectangleShapeSerializableStyle();

            styleClass.BackgroundCommonEntities = null;
            styleClass.BorderMappingEntity = null;
            // Fractions of the project size; for example, a 200-pixel width in a 1000-pixel
            // project gives 0.2, and top is divided by height. A zero project size gives infinity
            // or NaN.
            styleClass.ImageParamHeight = _RectangleShapeParameter.Height / this.GalneraBaseHelper.ProjectHeightInPixels;
            styleClass.ImageParamWidth = _RectangleShapeParameter.Width / this.GalneraBaseHelper.ProjectWidthInPixels;
            styleClass.ImageParamTop = _RectangleShapeParameter.Top / this.GalneraBaseHelper.ProjectHeightInPixels;
            styleClass.ImageParamLeft = _RectangleShapeParameter.Left / this.GalneraBaseHelper.ProjectWidthInPixels;
            // The angle is copied unchanged, not scaled.
            styleClass.ImageParamAngle = _RectangleShapeParameter.Angle;

            // Clones are stored, so the style holds no reference to the parameter's background or
            // border entities.
            styleClass.BackgroundCommonEntities = _RectangleShapeParameter.BackgroundCommonEntities.Clone() as BackgroundMappingEntity;
            styleClass.BorderMappingEntity = _RectangleShapeParameter.BorderMappingEntity.Clone() as BorderMappingEntity;

            return JsonConvert.SerializeObject(styleClass);
        }

        public string GetCompiledVariableMapping()
        {
            // The rectangle shows no variable, so callers get null rather than a JSON string.
            return null;
        }

        /// <summary>
        /// The explicit implementations from here down route interface calls to the base members of
        /// the same name, passing arguments and results through unchanged.
        /// </summary>
        bool IEditGalnera.Compile(object objectToUse, bool ShouldGenerateDetailCode, bool isObjectModifiable)
        {
            return base.Compile(objectToUse, ShouldGenerateDetailCode, isObjectModifiable);
        }

        void IEditGalnera.CutGalnera()
        {
            base.CutGalnera();
        }

        void IEditGalnera.DeselectAsSelectionReference()
        {
            base.DeselectAsSelectionReference();
        }

        void IEditGalnera.DeSelectGalnera()
        {
            base.DeSelectGalnera();
        }

        /// <summary>
        /// Returns the base edit state as it stands; this class keeps no state of its own.
        /// </summary>
        GalneraEditStates IEditGalnera.GetGalneraEditState()
        {
            return base.GetGalneraEditState();
        }

        void IEditGalnera.ResetCutGalnera()
        {
            base.ResetCutGalnera();
        }

        void IEditGalnera.SelectGalnera()
        {
            base.SelectGalnera();
        }

        void IEditGalnera.SetAsSelectionReference()
        {
            base.SetAsSelectionReference();
        }

        void IEditGalnera.SetShouldShowTabIndex(bool shouldShowTabIndex)
        {
            base.SetShouldShowTabIndex(shouldShowTabIndex);
        }

        void IEditGalnera.SetGalneraTabIndex(int tabIndex)
        {
            base.SetGalneraTabIndex(tabIndex);
        }

        void IEditGalnera.ToggleSelection()
        {
            base.ToggleSelection();
        }

        /// <summary>
        /// IDs and the update flag go to the base unchanged, so the base decides what is
        /// renumbered.
        /// </summary>
        void IEditGalnera.UpdateUniqueIdentifiers(long visiID, long hmiID, long idDeviceStructurID, bool updateIDStructur)
        {
            base.UpdateUniqueIdentifiers(visiID, hmiID, idDeviceStructurID, updateIDStructur);
        }

        long IEditGalnera.GetScreenID()
        {
            return base.GetScreenID();
        }

        /// <summary>
        /// The point is passed straight to the base, without the division by project size that the
        /// style compile applies.
        /// </summary>
        void IEditGalnera.SetGalneraPosition(IfPoint currPoint)
        {
            base.SetGalneraPosition(currPoint);
        }

        void IEditGalnera.UpdateGalneraParametersAsString()
        {
            base.UpdateGalneraParametersAsString();
        }

        bool IEditGalnera.IsVisonSelected()
        {
            return base.IsVisonSelected();
        }

        /// <summary>
        /// Project height and width are read from the base members; this class does not compute
        /// them.
        /// </summary>
        double IEditGalnera.GetProjectHeight()
        {
            return base.GetProjectHeight();
        }

        double IEditGalnera.GetProjectWidth()
        {
            return base.GetProjectWidth();
        }

        int IEditGalnera.GetGalneraTabIndex()
        {
            return base.GetGalneraTabIndex();
        }

        bool IEditGalnera.ShouldTabStop()
        {
            return base.ShouldTabStop();
        }

        #endregion
    }
}
