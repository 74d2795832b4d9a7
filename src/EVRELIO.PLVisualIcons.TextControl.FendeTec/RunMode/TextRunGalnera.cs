namespace EVRELIO.PLVisualIcons.TextControl.FendeTec.RunMode
{
    #region using...

    using Newtonsoft.Json;
    using EVRELIO.PLVisualIcons.TextControl.Common;
    using EVRELIO.PLVisualIcons.TextControl.Common.ConfigurationEntities;
    using EVRELIO.PLVisualIcons.ExecutorMediator.FENDETEC;
    #endregion

    /// <summary>
    /// This class implements all members of IRunGalnera.
    /// </summary>
    public class TextRunGalnera : TextUserControl, FENDETEC.FendeTecFramework.Entities.PL.Interfaces.IRunGalnera
    {
        #region Decalration...

        /// <summary>
        /// Style map param string.
        /// </summary>
        private TextSerializableStyle _TextSerializableStyle;

        /// <summary>
        /// Variable map param string.
        /// </summary>
        private TextSerializableVariable _TextSerializableVariable;
        #endregion

        #region Constructor(s)...

        /// <summary>
        /// Initializes a new instance of <see cref="TextRunGalnera"/>.
        /// </summary>
        public TextRunGalnera()
        {
        }
        #endregion

        #region Method(s)...

        /// <summary>  
        /// This method is used to set the trigger parameter of the Text galnera.
        /// </summary>
        /// <param name="triggerMappingParamStr">Trigger Mapping Param string</param>
        public void SetCompiledTriggerParamString(string triggerMappingParamStr)
        {
        }

        /// <summary>
        /// This method is used to set the variable parameter of the Text galnera.
        /// </summary>
        /// <param name="variableMappingParamStr">Variable Mapping Param string.</param>
        public void SetCompiledVariableParamString(string variableMappingParamStr)
        {
            this.VariableMappingString = variableMappingParamStr;
        }

        /// <summary>
        /// This method is used to set the style parameter of the Text galnera.
        /// </summary>
        /// <param name="styleMappingParamStr">Style Mapping Param string</param>
        /// <param name="screenHeight">Screen height</param>
        /// <param name="screenWidth">Screen width</param>
        public void SetCompiledStyleParamString(string styleMappingParamStr, double screenHeight, double screenWidth)
        {
            this.StyleMappingString = styleMappingParamStr;
            this.ScreenHeightInUserControl = screenHeight;
            this.ScreenWidthInUserControl = screenWidth;
        }

        /// <summary>
        /// Set Deserialzed parametet to IRun galnera.
        /// </summary>
        public void SetDeserializedParameterToRunGalnera()
        {
            this._TextSerializableStyle = (TextSerializableStyle)JsonConvert.DeserializeObject(this.StyleMappingString, typeof(TextSerializableStyle));
            this._TextSerializableVariable = (TextSerializableVariable)JsonConvert.DeserializeObject(this.VariableMappingString, typeof(TextSerializableVariable));

            this._TextParameter.BackgroundMappingEntity.SetHeightWidthLeftTopAngleToGalnera(this.ScreenHeightInUserControl, this.ScreenWidthInUserControl, this._TextSerializableStyle.TextParamHeight, this._TextSerializableStyle.TextParamWidth, this._TextSerializableStyle.TextParamLeft, this._TextSerializableStyle.TextParamTop, this._TextSerializableStyle.TextParamAngle, (TextParameter)this._GalneraParameter);

            this._TextParameter.GalneraEditState = FENDETEC.FendeTecFramework.Entities.PL.Enums.GalneraEditStates.Compiled;
            this.CopyDeserializedParamToGalnera();

            this.DataContext = this._TextParameter;
        }

        /// <summary>
        /// Made a copy.
        /// </summary>
        private void CopyDeserializedParamToGalnera()
        {
            this._TextParameter.BorderMappingEntity.LineColor = this._TextSerializableStyle.BorderMappingEntity.LineColor;
            this._TextParameter.BorderMappingEntity.LineWidth = this._TextSerializableStyle.BorderMappingEntity.LineWidth;
            this._TextParameter.BorderMappingEntity.LineType = this._TextSerializableStyle.BorderMappingEntity.LineType;

            this._TextParameter.TextVariableMappingEntity.Caption = this._TextSerializableVariable.Caption;

            this._TextParameter.BackgroundMappingEntity.FillType = this._TextSerializableStyle.BackgroundMappingEntity.FillType;
            this._TextParameter.BackgroundMappingEntity.ImageSizeType = this._TextSerializableStyle.BackgroundMappingEntity.ImageSizeType;
            this._TextParameter.BackgroundMappingEntity.BackgroundColor = this._TextSerializableStyle.BackgroundMappingEntity.BackgroundColor;
            this._TextParameter.BackgroundMappingEntity.ThumbType = this._TextSerializableStyle.BackgroundMappingEntity.ThumbType;
            this._TextParameter.BackgroundMappingEntity.Opacity = this._TextSerializableStyle.BackgroundMappingEntity.Opacity;
            this._TextParameter.BackgroundMappingEntity.BackgroundImageFullPath = FendeTecExecutorHelper.GetCompiledScrPathForExecutor(this._TextSerializableStyle.BackgroundMappingEntity.CompiledBackgroundImageFullPath);
            this._TextParameter.BackgroundMappingEntity.ImageAngle = this._TextSerializableStyle.BackgroundMappingEntity.ImageAngle;
            this._TextParameter.FontMappingEntity.HAlignment = this._TextSerializableStyle.FontMappingEntity.HAlignment;
            this._TextParameter.FontMappingEntity.VAlignment = this._TextSerializableStyle.FontMappingEntity.VAlignment;
            this._TextParameter.FontMappingEntity.TextFontSize = this._TextSerializableStyle.FontMappingEntity.TextFontSize;
            this._TextParameter.FontMappingEntity.TextFontStyle = this._TextSerializableStyle.FontMappingEntity.TextFontStyle;
            this._TextParameter.FontMappingEntity.TextFontType = this._TextSerializableStyle.FontMappingEntity.TextFontType;
            this._TextParameter.FontMappingEntity.TextFontColor = this._TextSerializableStyle.FontMappingEntity.TextFontColor;

            if (this._TextParameter.BackgroundMappingEntity.Opacity == 0.0)
            {
                this._TextParameter.BackgroundMappingEntity.Opacity = 0.01;
            }
        }

        /// <summary>
        /// This is used to apply the default style to galnera.
        /// </summary>
        public void ApplyDefaultStyleToGalnera()
        {
            this.DataContext = _TextParameter;
        }

        /// <summary>
        /// This is used to apply the default text to galnera.
        /// </summary>
        public void ApplyDefaultTextToGalnera()
        {
        }

        /// <summary>
        /// Gets the screenID of the face project
        /// </summary>
        /// <returns>long value for the Screen ID</returns>
        long FENDETEC.FendeTecFramework.Entities.PL.Interfaces.IRunGalnera.GetScreenID()
        {
            return base.GetScreenID();
        }
        #endregion
    }
}
