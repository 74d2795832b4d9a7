/*
 * Provides the edit-mode form of the image element. CloneGalnera builds a fresh instance whose one
 * cloned parameter object serves as both its image and base parameter. GetCompiledStyleMapping
 * converts the pixel size and position in _ImageParameter into fractions of the project size and
 * serializes them to JSON with angle, border and background. Every other member satisfies
 * IEditGalnera by forwarding to the base class, so selection, cut and tab state all live there.
 */
using Newtonsoft.Json;
using EVRELIO.PLVisualIcons.ImageControl.Common;
using EVRELIO.PLVisualIcons.ImageControl.Common.ConfigurationEntities;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase.ConfigurationEntities;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNorBase;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.UIDataStructures;
using System.Windows;
using System.Windows.Controls;

namespace EVRELIO.PLVisualIcons.ImageControl.FendeTec.EditMode
{
    /// <summary>
    /// The public members adapt base members to the shapes IEditGalnera expects: IsCut wraps a base
    /// property as a method, and MoveGalnera fills in two extra arguments. The explicit
    /// implementations below are reachable only through an IEditGalnera reference.
    /// </summary>
    public class ImageEditGalnera : ImageUserControl, IEditGalnera
    {
        public ImageEditGalnera()
        {
            // The template is looked up by key in this control's own Resources. If the key is
            // missing or holds something other than a ControlTemplate, the as cast yields null.
            this.Template = this.Resources["ImageGalneraTemplate"] as ControlTemplate;
        }

        public IEditGalnera CloneGalnera()
        {
            ImageEditGalnera imageEditGalneraClone = new ImageEditGalnera();
            // The as cast gives null if Clone returns a type other than ImageParameter.
            imageEditGalneraClone._ImageParameter = this._ImageParameter.Clone() as ImageParameter;
            // Pointing the base-class parameter at the same cloned object keeps both of the
            // clone's parameter fields on one instance.
            imageEditGalneraClone._GalneraParameter = imageEditGalneraClone._ImageParameter;
            //Clones all GalneraControlBase contents 
            this.CloneGalneraContents(imageEditGalneraClone);
            return imageEditGalneraClone;
        }

        public bool IsCut()
        {
            return base.IsCut;
        }

        public void MoveGalnera(IfPoint movement)
        {
            base.MoveGalnera(movement, double.PositiveInfinity, double.PositiveInfinity);
        }

        public void SetGalneraParameterString(string parameterString)
        {
            base.SetGalneraParameterString(parameterString);
        }


        /// <summary>
        /// Heights and tops are divided by the project height, and widths and lefts by the project
        /// width. With an 800 x 600 project, an image 200 wide and 150 high at left 400 and top 300
        /// gives width 0.25, height 0.25, left 0.5 and top 0.5. The angle is stored unscaled.
        /// </summary>
        public string GetCompiledStyleMapping()
        {
            //get height, width, top, left relative to the project size
            ImageSerializableStyle imageSerializableStyleForEdit = new ImageSerializableStyle();
            //BACKGROUND
            imageSerializableStyleForEdit.BackgroundCommonEntities = null;
            imageSerializableStyleForEdit.BorderMappingEntity = null;

            imageSerializableStyleForEdit.ImageParamHeight = (this._ImageParameter.Height / this.GalneraBaseHelper.ProjectHeightInPixels);
            imageSerializableStyleForEdit.ImageParamWidth = (this._ImageParameter.Width / this.GalneraBaseHelper.ProjectWidthInPixels);
            imageSerializableStyleForEdit.ImageParamTop = (this._ImageParameter.Top / this.GalneraBaseHelper.ProjectHeightInPixels);
            imageSerializableStyleForEdit.ImageParamLeft = (this._ImageParameter.Left / this.GalneraBaseHelper.ProjectWidthInPixels);
            imageSerializableStyleForEdit.ImageParamAngle = (this._ImageParameter.Angle);

            // If Clone returns another type, the as cast leaves that entity null in the serialized
            // object.
            imageSerializableStyleForEdit.BackgroundCommonEntities = this._ImageParameter.BackgroundCommonEntities.Clone() as BackgroundMappingEntity;
            imageSerializableStyleForEdit.BorderMappingEntity = this._ImageParameter.BorderMappingEntity.Clone() as BorderMappingEntity;

            string resultAsJson = JsonConvert.SerializeObject(imageSerializableStyleForEdit);
            return resultAsJson;
        }

        public string GetCompiledVariableMapping()
        {
            // This always returns null, so callers must accept a null variable mapping.
            return null;
        }

        #region "Interface Implementation"
        /// <summary>
        /// Each explicit member forwards unchanged to the base method of the same name.
        /// </summary>
        bool IEditGalnera.Compile(object compilerContext, bool showErrors, bool isPLGeneration)
        {
            return base.Compile(compilerContext, showErrors, isPLGeneration);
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

        void IEditGalnera.UpdateUniqueIdentifiers(long GalneraUniqueID, long UniqueControlIdentifier, long ScreenID, bool defaultColorRegistered)
        {
            base.UpdateUniqueIdentifiers(GalneraUniqueID, UniqueControlIdentifier, ScreenID, defaultColorRegistered);
        }

        long IEditGalnera.GetScreenID()
        {
            return base.GetScreenID();
        }

        void IEditGalnera.SetGalneraPosition(IfPoint location)
        {
            base.SetGalneraPosition(location);
        }

        void IEditGalnera.UpdateGalneraParametersAsString()
        {
            base.UpdateGalneraParametersAsString();
        }

        bool IEditGalnera.IsVisonSelected()
        {
            return base.IsVisonSelected();
        }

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
