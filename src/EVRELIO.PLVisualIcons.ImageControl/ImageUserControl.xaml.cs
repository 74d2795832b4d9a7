/*
 * Image galnera control in edit mode, holding an ImageParameter both as its DataContext and as the
 * base class's galnera parameter. Compilation covers background and border, while validation and
 * error reporting look at the background only. Configuration edits a clone in a modal window and
 * adopts it only on OK.
 */
using System.Collections.Generic;
using System.Windows.Controls;

using EVRELIO.FENDETEC.PLVisualIcons.BellaNorBase;
using EVRELIO.PLVisualIcons.ImageControl.Common.ConfigurationEntities;

namespace EVRELIO.PLVisualIcons.ImageControl.FendeTec
{
    /// <summary>
    /// Interaction logic for ImageUserControl.xaml
    /// </summary>
    public partial class ImageUserControl : GalneraControlIfFaceBase
    {
        // The parameters required for Galnera functionality
        protected ImageParameter _ImageParameter
        {
            get { return _GalneraParameter as ImageParameter; }
            set { _GalneraParameter = value; }
        }

        public ImageUserControl()
            : this(new ImageParameter())
        {
        }

        public ImageUserControl(ImageParameter parameter)
        {
            _ImageParameter = parameter;

            InitializeComponent();

            this.DataContext = _ImageParameter;
        }

        public override bool Compile(bool generateErrorLog)
        {
            // The parameter is taken back from the DataContext first, so the bound object is the
            // one compiled. Background and border compile only after the base compile succeeds.
            _ImageParameter = this.DataContext as ImageParameter;
            bool bCompileSuccess = base.Compile(generateErrorLog);
            if (bCompileSuccess)
            {
                _ImageParameter.BackgroundCommonEntities.Compile();
                _ImageParameter.BorderMappingEntity.Compile();
            }
            return bCompileSuccess;
        }

        public override bool IsValid()
        {
            // Validity and the error collections come from the background alone; the border is not
            // checked.
            return _ImageParameter.BackgroundCommonEntities.IsValid;
        }

        protected override IEnumerable<Dictionary<string, List<string>>> GetErrorCollections()
        {
            yield return _ImageParameter.BackgroundCommonEntities.BackgroundErroCollection;
        }

        /// <summary>
        /// Opens the modal ImageConfigWindow on a copy of the parameter; OK keeps the copy.
        /// </summary>
        public override bool ShowGalneraConfigurationWindow(Grid grid)
        {
            ImageParameter editedParameter = (this.DataContext as ImageParameter).Clone() as ImageParameter;
            ImageConfigWindow configWindow = new ImageConfigWindow(editedParameter);
            // Edits go to the clone, so cancelling leaves the shown parameter untouched. Returns
            // true when OK was pressed.
            bool result = configWindow.ShowDialog() == true;
            if (result)
            {
                _ImageParameter = editedParameter;
                this.DataContext = _ImageParameter;
            }
            return result;
        }

        public override void DeleteResources()
        {
            DeleteResourcesForChildGalnera();
            _ImageParameter.BackgroundCommonEntities.DeleteResources();
        }

        public override object Clone()
        {
            // The parameter is cloned first, so the copy gets its own background and border
            // objects; base code then copies the remaining galnera contents.
            ImageUserControl clone = new ImageUserControl(this._ImageParameter.Clone() as ImageParameter);
            this.CloneGalneraContents(clone);
            return clone;
        }
    }
}
