using System.Windows.Controls;

using EVRELIO.FENDETEC.PLVisualIcons.BellaNorBase;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using EVRELIO.PLVisualIcons.ImageControl.Common.ConfigurationEntities;

namespace EVRELIO.PLVisualIcons.ImageControl.FendeTec
{
    /// <summary>
    /// Interaction logic for ImageUserControl.xaml
    /// </summary>
    public partial class ImageUserControl : GalneraControlIfFaceBase
    {
        // The parameters required for Galnera functionality
        protected ImageParameter _ImageParameter = null;


        public ImageUserControl()
            : this(new ImageParameter())
        {
        }

        public ImageUserControl(ImageParameter parameter)
        {
            _ImageParameter = parameter;
            _GalneraParameter = _ImageParameter;

            InitializeComponent();

            this.DataContext = _ImageParameter;
        }

        public override void CloneResources()
        {
            _ImageParameter.CloneResources();
        }

        public override bool Compile(bool generateErrorLog)
        {
            _ImageParameter = this.DataContext as ImageParameter;
            bool bCompileSuccess = this.IsValid();
            if (bCompileSuccess)
            {
                _ImageParameter.BackgroundCommonEntities.Compile();
                _ImageParameter.BorderMappingEntity.Compile();
            }
            _ImageParameter.GalneraEditState = bCompileSuccess ? GalneraEditStates.Compiled : GalneraEditStates.CompilationError;
            return bCompileSuccess;
        }

        public override bool IsValid()
        {
            return _ImageParameter.BackgroundCommonEntities.IsValid;
        }

        public override void DeserializeAndUpdateParameters(bool shouldCloneResources)
        {
            IGalneraParameter galnera = this.DataContext as ImageParameter;

            _ImageParameter = galnera.DeSerialize(this.GalneraBaseHelper.GalneraParameterString) as ImageParameter;
            _ImageParameter.UpdateUniqueIdentifiers(this.GalneraBaseHelper.ProjectId,
                                                    this.GalneraBaseHelper.ScreenId,
                                                    this.GalneraBaseHelper.ScreenElementId,
                                                    shouldCloneResources);
            _ImageParameter.SubscribeEvents();
            _GalneraParameter = _ImageParameter;
            this.DataContext = _ImageParameter;
        }

        public override string GetSerializedGalneraParameters()
        {
            return (this.DataContext as ImageParameter).Serialize();
        }

        public override string GetGalneraThemeParameters()
        {
            ImageParameter themeparameter = (this.DataContext as ImageParameter).Clone() as ImageParameter;
            themeparameter.GalneraEditState = GalneraEditStates.New;
            return themeparameter.Serialize();
        }

        public override string RestoreBackUpResourceParameters()
        {
            RestoreBackUpResourceParametersForChildGalnera();
            return (this.DataContext as ImageParameter).Serialize();
        }

        public override IGalneraParameter GetGalneraParameters()
        {
            return (this.DataContext as ImageParameter);
        }

        /// <summary>
        /// Opens the modal ImageConfigWindow on a copy of the parameter; OK keeps the copy.
        /// </summary>
        public override bool ShowGalneraConfigurationWindow(Grid grid)
        {
            ImageParameter editedParameter = (this.DataContext as ImageParameter).Clone() as ImageParameter;
            ImageConfigWindow configWindow = new ImageConfigWindow(editedParameter);
            bool result = configWindow.ShowDialog() == true;
            if (result)
            {
                _ImageParameter = editedParameter;
                _GalneraParameter = _ImageParameter;
                this.DataContext = _ImageParameter;
            }
            return result;
        }

        public override void DeleteResources()
        {
            DeleteResourcesForChildGalnera();
            _ImageParameter.BackgroundCommonEntities.DeleteResources();
        }

        public override void PerformPostInitActivities()
        {
        }

        public override object Clone()
        {
            ImageUserControl clone = new ImageUserControl(this._ImageParameter.Clone() as ImageParameter);
            this.CloneGalneraContents(clone);
            return clone;
        }

        public override void ScaleGalneraParam(double scalingFactorWidth, double scalingFactorHeight)
        {
            this.ScaleGalneraCommonParam(scalingFactorWidth, scalingFactorHeight);
        }
    }
}
