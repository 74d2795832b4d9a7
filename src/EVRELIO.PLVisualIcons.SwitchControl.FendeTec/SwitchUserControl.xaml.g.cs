#pragma warning disable 1591

namespace EVRELIO.PLVisualIcons.SwitchControl.FendeTec {
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Effects;
    using System.Windows.Media.Media3D;
    using System.Windows.Media.TextFormatting;
    
    
    /// <summary>
    /// SwitchUserControl
    /// </summary>
    public partial class SwitchUserControl : EVRELIO.FENDETEC.PLVisualIcons.BellaNorBase.GalneraControlIfFaceBase, System.Windows.Markup.IComponentConnector {
        
        
        #line 445 "..\..\..\..\..\..\..\PLVisualIcons\Switch\FendeTec\SwitchUserControl.xaml"
        internal System.Windows.Controls.ContentControl ContentHost;
        
        #line default
        #line hidden
        
        
        #line 448 "..\..\..\..\..\..\..\PLVisualIcons\Switch\FendeTec\SwitchUserControl.xaml"
        internal System.Windows.Controls.Canvas SwitchCanvas;
        
        #line default
        #line hidden
        
        
        #line 451 "..\..\..\..\..\..\..\PLVisualIcons\Switch\FendeTec\SwitchUserControl.xaml"
        internal System.Windows.Controls.TextBlock StatusLabel;
        
        #line default
        #line hidden
        
        private bool _contentLoaded;
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/EVRELIO.PLVisualIcons.SwitchControl.FendeTec;component/switch/fendetec/switchusercon" +
                    "trol.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\..\..\..\PLVisualIcons\Switch\FendeTec\SwitchUserControl.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.ContentHost = ((System.Windows.Controls.ContentControl)(target));
            return;
            case 2:
            this.SwitchCanvas = ((System.Windows.Controls.Canvas)(target));
            return;
            case 3:
            this.StatusLabel = ((System.Windows.Controls.TextBlock)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
