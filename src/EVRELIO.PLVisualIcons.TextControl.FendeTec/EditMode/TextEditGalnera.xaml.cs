namespace EVRELIO.PLVisualIcons.TextControl.FendeTec.EditMode
{
    #region Using...

    using System.Windows;
    using EVRELIO.PLVisualIcons.TextControl.Common;
    using EVRELIO.PLVisualIcons.TextControl.Common.ConfigurationEntities;
    using Newtonsoft.Json;

    #endregion

    /// <summary>
    /// This User Control implements IEditGalnera and will be used in EditMode.
    /// </summary>
    public class TextEditGalnera : TextUserControl, EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces.IEditGalnera
    {
        #region Constructor(s)...
        /// <summary>
        /// Initializes a new instance of <see cref="TextEditGalnera"/>.
        /// </summary>
        public TextEditGalnera()
        {
            this.LayoutRoot.Template = Resources["TextUserControl"] as System.Windows.Controls.ControlTemplate;
        }
        #endregion

        #region Method(s)...

        /// <summary>
        /// This is for copy the galnera and returns the copied galnera.
        /// </summary>
        /// <returns>The copied TextEditGalnera instance</returns>
        public FENDETEC.FendeTecFramework.Entities.PL.Interfaces.IEditGalnera CloneGalnera()
        {
            TextEditGalnera CopiedTextEditGalnera = new TextEditGalnera();
            
            CopiedTextEditGalnera._TextParameter = this._TextParameter.Clone() as TextParameter;
            CopiedTextEditGalnera._GalneraParameter = CopiedTextEditGalnera._TextParameter;

            this.CloneGalneraContents(CopiedTextEditGalnera);

            return CopiedTextEditGalnera;
        }

        /// <summary>
        /// Check if galnera is cut.
        /// </summary>
        /// <returns>The bool value that indicates the galnera is cut</returns>
        public bool IsCut()
        {
            return base.IsCut;
        }

        /// <summary>
        /// This is for moving the canvas otherwise this galnera moves along with canvas when the canvas is clicked and moved. 
        /// Called when moving this galnera individually.
        /// </summary>
        /// <param name="movement">movement in the form of x and y. Represents how much quantities it should move along the X and Y direction</param>
        public void MoveGalnera(FENDETEC.FendeTecFramework.Entities.PL.UIDataStructures.IfPoint movement)
        {
            this.MoveGalnera(movement, double.PositiveInfinity, double.PositiveInfinity);
        }

        /// <summary>
        /// This is for setting the galnera parameter
        /// </summary>
        /// <param name="parameterString">parameter string</param>
        public void SetGalneraParameterString(string parameterString)
        {
            base.SetGalneraParameterString(parameterString);
        }

        /// <summary>
        /// Gets the compile trigger map string.
        /// </summary>
        /// <returns>Compiled trigger map string.</returns>
        public string GetCompiledTriggerMapping()
        {
            return null;
        }

        /// <summary>
        /// Gets the compile style map string.
        /// </summary>
        /// <returns>Compiled style map string/.</returns>
        public string GetCompiledStyleMapping()
        {
            TextSerializableStyle textConfigWindowSerializableStyle = new TextSerializableStyle();

            textConfigWindowSerializableStyle.BorderMappingEntity = null;
            textConfigWindowSerializableStyle.BackgroundMappingEntity = null;
            textConfigWindowSerializableStyle.FontMappingEntity = null;

            textConfigWindowSerializableStyle.TextParamHeight = (this._TextParameter.Height) / this.GalneraBaseHelper.ProjectHeightInPixels;
            textConfigWindowSerializableStyle.TextParamWidth = (this._TextParameter.Width) / this.GalneraBaseHelper.ProjectWidthInPixels;
            textConfigWindowSerializableStyle.TextParamTop = (this._TextParameter.Top) / this.GalneraBaseHelper.ProjectHeightInPixels;
            textConfigWindowSerializableStyle.TextParamLeft = (this._TextParameter.Left) / this.GalneraBaseHelper.ProjectWidthInPixels;
            textConfigWindowSerializableStyle.TextParamAngle = this._TextParameter.Angle;
            textConfigWindowSerializableStyle.BorderMappingEntity = this._TextParameter.BorderMappingEntity.Clone() as FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders.BorderMappingEntity;
            textConfigWindowSerializableStyle.BackgroundMappingEntity = this._TextParameter.BackgroundMappingEntity.Clone() as FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background.BackgroundMappingEntity;
            textConfigWindowSerializableStyle.FontMappingEntity = this._TextParameter.FontMappingEntity.Clone() as FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Font.FontMappingEntity;
            return JsonConvert.SerializeObject(textConfigWindowSerializableStyle);
        }

        /// <summary>
        /// Gets the compiled Variable mapping param string.
        /// </summary>
        /// <returns>Compiled Variable mapping param string.</returns>
        public string GetCompiledVariableMapping()
        {
            TextSerializableVariable textConfigWindowSerializableVariable = new TextSerializableVariable();
            textConfigWindowSerializableVariable.Caption = null;
            textConfigWindowSerializableVariable.Caption = this._TextParameter.TextVariableMappingEntity.Caption;
            return JsonConvert.SerializeObject(textConfigWindowSerializableVariable);
        }
        #endregion

        #region IEditGalnera Implementation Method(s)...

        /// <summary>  
        /// This function is used to Compile the Galnera.
        /// </summary>
        /// <param name="parentAdapter">Parent Adapter of galnera</param>
        /// <param name="isOutsideScreen">Is galnera outside screen</param>
        /// <param name="isOnlyPreCompile">If it is PreCompile?</param>
        /// <returns>The bool value that indicates the galnera is Compile</returns>
        bool FENDETEC.FendeTecFramework.Entities.PL.Interfaces.IEditGalnera.Compile(object parentAdapter, bool isOutsideScreen, bool isOnlyPreCompile)
        {
            return base.Compile(parentAdapter, isOutsideScreen, isOnlyPreCompile);
        }

        /// <summary>  
        /// This function is used to CutGalnera the Galnera 
        /// </summary>
        void FENDETEC.FendeTecFramework.Entities.PL.Interfaces.IEditGalnera.CutGalnera()
        {
            base.CutGalnera();
        }

        /// <summary>  
        /// This function is used to reset the galnera's parameter.
        /// </summary>
        void FENDETEC.FendeTecFramework.Entities.PL.Interfaces.IEditGalnera.DeselectAsSelectionReference()
        {
            base.DeselectAsSelectionReference();
        }

        /// <summary>  
        /// This function is used to reset the galnera's parameter.
        /// </summary>
        void FENDETEC.FendeTecFramework.Entities.PL.Interfaces.IEditGalnera.DeSelectGalnera()
        {
            base.DeSelectGalnera();
        }

        /// <summary>  
        /// This function is used to get the Galnera's EditState.
        /// </summary>
        /// <returns>GalneraEditStates</returns>
        FENDETEC.FendeTecFramework.Entities.PL.Enums.GalneraEditStates FENDETEC.FendeTecFramework.Entities.PL.Interfaces.IEditGalnera.GetGalneraEditState()
        {
            return base.GetGalneraEditState();
        }

        /// <summary>  
        /// This function is to Reset CutGalnera.
        /// </summary>
        void FENDETEC.FendeTecFramework.Entities.PL.Interfaces.IEditGalnera.ResetCutGalnera()
        {
            base.ResetCutGalnera();
        }

        /// <summary>
        /// This function is to select galnera.
        /// </summary>
        void FENDETEC.FendeTecFramework.Entities.PL.Interfaces.IEditGalnera.SelectGalnera()
        {
            base.SelectGalnera();
        }

        /// <summary>
        /// This function is to SelectAsSelectionReference.
        /// </summary>
        void FENDETEC.FendeTecFramework.Entities.PL.Interfaces.IEditGalnera.SetAsSelectionReference()
        {
            base.SetAsSelectionReference();
        }

        /// <summary>
        /// This method is used to set ShouldShowTabIndex.
        /// </summary>
        /// <param name="shouldShowTabIndex">parameter to decide showing of tabs</param>
        void FENDETEC.FendeTecFramework.Entities.PL.Interfaces.IEditGalnera.SetShouldShowTabIndex(bool shouldShowTabIndex)
        {
            base.SetShouldShowTabIndex(shouldShowTabIndex);
        }

        /// <summary>
        /// Sets the tabindex of galnera with the passed tabindex.
        /// </summary>
        /// <param name="tabIndex">Tab index to be set.</param>
        void FENDETEC.FendeTecFramework.Entities.PL.Interfaces.IEditGalnera.SetGalneraTabIndex(int tabIndex)
        {
            base.SetGalneraTabIndex(tabIndex);
        }

        /// <summary>  
        /// This function is to ToggleSelection.
        /// </summary>
        void FENDETEC.FendeTecFramework.Entities.PL.Interfaces.IEditGalnera.ToggleSelection()
        {
            base.ToggleSelection();
        }

        /// <summary>
        /// This function is used to update all the Unique Iddentifiers for all the Viscons.
        /// </summary>
        /// <param name="GalneraID">Galnera ID</param>
        /// <param name="GalneraTagID">Galnera Tag ID</param>
        /// <param name="ObjectID">Object ID</param>
        /// <param name="isUpdateSessionID">If Update SessionID ?</param>
        void FENDETEC.FendeTecFramework.Entities.PL.Interfaces.IEditGalnera.UpdateUniqueIdentifiers(long GalneraID, long GalneraTagID, long ObjectID, bool isUpdateSessionID)
        {
            base.UpdateUniqueIdentifiers(GalneraID, GalneraTagID, ObjectID, isUpdateSessionID);
        }

        /// <summary>
        /// Gets the screenID of the face project
        /// </summary>
        /// <returns>long value for the Screen ID</returns>
        long FENDETEC.FendeTecFramework.Entities.PL.Interfaces.IEditGalnera.GetScreenID()
        {
            return base.GetScreenID();
        }

        /// <summary>  
        /// This is used to Set Visocn Position.
        /// </summary>
        /// <param name="galneraPoint">Position of the Galnera</param>
        void FENDETEC.FendeTecFramework.Entities.PL.Interfaces.IEditGalnera.SetGalneraPosition(FENDETEC.FendeTecFramework.Entities.PL.UIDataStructures.IfPoint galneraPoint)
        {
            base.SetGalneraPosition(galneraPoint);
        }

        /// <summary>  
        /// This function is used to update the Galnera Parameter as String
        /// </summary>
        void FENDETEC.FendeTecFramework.Entities.PL.Interfaces.IEditGalnera.UpdateGalneraParametersAsString()
        {
            base.UpdateGalneraParametersAsString();
        }

        /// <summary>  
        /// This function is used to check wether Vison selected or not. 
        /// </summary>
        /// <returns>The bool value indicates the galnera is selected or not</returns>
        bool FENDETEC.FendeTecFramework.Entities.PL.Interfaces.IEditGalnera.IsVisonSelected()
        {
            return base.IsVisonSelected();
        }

        /// <summary>
        /// Gets height of selected project.
        /// </summary>
        /// <returns>double value, for the project screen height</returns>
        double FENDETEC.FendeTecFramework.Entities.PL.Interfaces.IEditGalnera.GetProjectHeight()
        {
            return base.GetProjectHeight();
        }

        /// <summary>
        /// Gets width of selected project.
        /// </summary>
        /// <returns>double value for the project screen width</returns>
        double FENDETEC.FendeTecFramework.Entities.PL.Interfaces.IEditGalnera.GetProjectWidth()
        {
            return base.GetProjectWidth();
        }

        /// <summary>
        /// Gets tabIndex of galnera
        /// </summary>
        /// <returns>Tab Index of the Galnera</returns>
        int FENDETEC.FendeTecFramework.Entities.PL.Interfaces.IEditGalnera.GetGalneraTabIndex()
        {
            return base.GetGalneraTabIndex();
        }

        /// <summary>
        /// Gets value for "should tabStop".
        /// </summary>
        /// <returns>Boolean value, indicating tabStop</returns>
        bool FENDETEC.FendeTecFramework.Entities.PL.Interfaces.IEditGalnera.ShouldTabStop()
        {
            return base.ShouldTabStop();
        }

        #endregion
    }
}
