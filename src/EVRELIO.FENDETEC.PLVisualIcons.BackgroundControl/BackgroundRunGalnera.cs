/*
 * Shows a background at run time. SetCompiledStyleParamString only stores the style JSON and
 * screen size; SetDeserializedParameterToRunGalnera must run afterwards to deserialize that JSON,
 * copy its values onto the inherited _BackgroundParameter and bind it as DataContext. The trigger,
 * variable and text setters do nothing. ApplyDefaultStyleToGalnera binds the parameter object
 * without reading any style string.
 */
using EVRELIO.PLVisualIcons.BackgroundControl.Common;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using Newtonsoft.Json;
using EVRELIO.PLVisualIcons.ExecutorMediator.FENDETEC;


namespace EVRELIO.FENDETEC.PLVisualIcons.BackgroundControl.RunMode
{
    public class BackgroundRunGalnera : BackgroundUserControl, IRunGalnera, IGalnera
    {


        #region " Constructor "

        public BackgroundRunGalnera()
        {
        }

        #endregion

        #region " ISNETRunGalnera Members "

        /// <summary>
        /// Stores the values without parsing them, so a malformed style string only fails later, in
        /// SetDeserializedParameterToRunGalnera.
        /// </summary>
        public void SetCompiledStyleParamString(string styleMappingParamStr, double screenHeight, double screenWidth)
        {
            this.StyleMappingString = styleMappingParamStr;
            this.ScreenHeightInUserControl = screenHeight;
            this.ScreenWidthInUserControl = screenWidth;
        }

        public void SetCompiledTriggerParamString(string triggerMappingParamStr)
        {
            //No Trigger mapping for this galnera.
        }

        public void SetCompiledVariableParamString(string variableMappingParamStr)
        {
            //No variable mapping for this galnera.
        }

        public void SetDeserializedParameterToRunGalnera()
        {
            // Reads whatever StyleMappingString holds at this moment, so
            // SetCompiledStyleParamString has to be called first.
            BackgroundSerializableStyle backgroundStyle = (BackgroundSerializableStyle)JsonConvert.DeserializeObject(this.StyleMappingString, typeof(BackgroundSerializableStyle));
            // Height and width come from the values passed to SetCompiledStyleParamString, not
            // from the JSON.
            _BackgroundParameter.Height = this.ScreenHeightInUserControl;
            _BackgroundParameter.Width = this.ScreenWidthInUserControl;

            AssignStyles(backgroundStyle);

            // DataContext is assigned only after the size and styles have been written onto the
            // parameter object.
            this.DataContext = _BackgroundParameter;

        }

        /// <summary>
        /// Assign parameters from Galnera tags to designer.
        /// </summary>
        /// <param name="backgroundStyle">Parameters from galnera.</param>
        private void AssignStyles(BackgroundSerializableStyle backgroundStyle)
        {
            _BackgroundParameter.BackgroundCommonEntities.BackgroundColor = backgroundStyle.BackgroundCommonEntities.BackgroundColor;
            _BackgroundParameter.BackgroundCommonEntities.ImageSizeType = backgroundStyle.BackgroundCommonEntities.ImageSizeType;
            _BackgroundParameter.BackgroundCommonEntities.FillType = backgroundStyle.BackgroundCommonEntities.FillType;
            _BackgroundParameter.BackgroundCommonEntities.ThumbType = backgroundStyle.BackgroundCommonEntities.ThumbType;
            _BackgroundParameter.BackgroundCommonEntities.Opacity = backgroundStyle.BackgroundCommonEntities.Opacity;

            // The image path is passed through the executor helper rather than copied as it is.
            _BackgroundParameter.BackgroundCommonEntities.BackgroundImageFullPath = FendeTecExecutorHelper
                .GetCompiledScrPathForExecutor(backgroundStyle.BackgroundCommonEntities.CompiledBackgroundImageFullPath);

            _BackgroundParameter.BackgroundCommonEntities.ImageAngle = backgroundStyle.BackgroundCommonEntities.ImageAngle;
            // Only an exact zero is replaced: a deserialized Opacity of 0 becomes 0.01, while
            // 0.005 stays 0.005.
            if (_BackgroundParameter.BackgroundCommonEntities.Opacity == 0)
            {
                _BackgroundParameter.BackgroundCommonEntities.Opacity = 0.01;
            }
        }

        /// <summary>
        /// Binds _BackgroundParameter as it already stands, with no deserialization or size update.
        /// </summary>
        public void ApplyDefaultStyleToGalnera()
        {
            this.DataContext = _BackgroundParameter;
        }

        #region IText Members

        public void ApplyDefaultTextToGalnera()
        {
            //No text as such in the galnera.
        }

        #endregion
        #endregion

        #region "IRunGalnera Members"

        /// <summary>
        /// Explicit interface implementation that just forwards to the base class GetScreenID.
        /// </summary>
        long IRunGalnera.GetScreenID()
        {
            return base.GetScreenID();
        }

        #endregion
    }
}
