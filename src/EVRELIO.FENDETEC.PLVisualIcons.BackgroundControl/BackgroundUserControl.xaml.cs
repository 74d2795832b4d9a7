/*
 * Base of the background galnera: a WPF user control bound to a BackgroundParameter, which is
 * stored in the base class's _GalneraParameter. Compile, validity, error lists, resource deletion
 * and the configuration editor all go to that parameter's BackgroundCommonEntities. Compile and
 * ShowGalneraConfigurationWindow first read the parameter back from DataContext, so they work on
 * whatever object the view is bound to at that moment.
 */
using System.Collections.Generic;
using System.Windows.Controls;

using EVRELIO.FENDETEC.PLVisualIcons.BellaNorBase;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.GalneraConfiguration;
using EVRELIO.PLVisualIcons.BackgroundControl.Common.ConfigurationEntities;

namespace EVRELIO.FENDETEC.PLVisualIcons.BackgroundControl
{
    /// <summary>
    /// Interaction logic for BackgroundUserControl.xaml
    /// </summary>
    public partial class BackgroundUserControl : GalneraControlIfFaceBase
    {
        // The parameters required for Galnera functionality
        protected BackgroundParameter _BackgroundParameter
        {
            // The getter's as cast returns null when the base slot holds something other than a
            // BackgroundParameter.
            get { return _GalneraParameter as BackgroundParameter; }
            set { _GalneraParameter = value; }
        }

        public string StyleMappingString;
        public double ScreenHeightInUserControl;
        public double ScreenWidthInUserControl;

        public BackgroundUserControl()
            : this(new BackgroundParameter())
        {
        }

        public BackgroundUserControl(BackgroundParameter parameter)
        {
            // The parameter is stored before InitializeComponent and bound as DataContext after
            // it, so the XAML bindings resolve against this parameter.
            _BackgroundParameter = parameter;

            InitializeComponent();

            this.DataContext = _BackgroundParameter;
        }

        public override bool Compile(bool generateErrorLog)
        {
            // The parameter is reread from DataContext, so a DataContext that is not a
            // BackgroundParameter leaves it null.
            _BackgroundParameter = this.DataContext as BackgroundParameter;
            bool bCompileSuccess = base.Compile(generateErrorLog);
            // The common entities are compiled only when the base compile succeeds. A failed base
            // compile returns false without touching them.
            if (bCompileSuccess)
            {
                _BackgroundParameter.BackgroundCommonEntities.Compile();
            }
            return bCompileSuccess;
        }

        public override bool IsValid()
        {
            return _BackgroundParameter.BackgroundCommonEntities.IsValid;
        }

        protected override IEnumerable<Dictionary<string, List<string>>> GetErrorCollections()
        {
            yield return _BackgroundParameter.BackgroundCommonEntities.BackgroundErroCollection;
        }

        public override bool ShowGalneraConfigurationWindow(Grid grid)
        {
            // The editor gets the parameter currently bound as DataContext, is added to the given
            // grid, and the method returns false.
            _BackgroundParameter = this.DataContext as BackgroundParameter;

            ConfigGalneraUserControl configGalneraUserControl = new ConfigGalneraUserControl(_BackgroundParameter, this.GalneraBaseHelper);
            grid.Children.Add(configGalneraUserControl);
            return false;
        }

        public override void DeleteResources()
        {
            // Child galneras' resources are deleted first, then this galnera's own background
            // resources.
            DeleteResourcesForChildGalnera();
            _BackgroundParameter.BackgroundCommonEntities.DeleteResources();
        }

        public override object Clone()
        {
            // The clone goes through the parameter constructor, so it runs InitializeComponent and
            // is bound to the cloned parameter before its contents are copied.
            BackgroundUserControl clone = new BackgroundUserControl(this._BackgroundParameter.Clone() as BackgroundParameter);
            this.CloneGalneraContents(clone);
            return clone;
        }
    }
}
