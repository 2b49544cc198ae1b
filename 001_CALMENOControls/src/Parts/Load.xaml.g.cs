#pragma warning disable 1591

namespace CALMENO.Controls.Parts {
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
    using System.Windows.Shapes;
    
    
    /// <summary>
    /// Load
    /// </summary>
    public partial class Load : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        
        #line 28 "..\..\..\..\Controls\Parts\Load.xaml"
        internal System.Windows.Controls.Canvas MainCanvas;
        
        #line default
        #line hidden
        
        
        #line 33 "..\..\..\..\Controls\Parts\Load.xaml"
        internal System.Windows.Shapes.Path House;
        
        #line default
        #line hidden
        
        
        #line 67 "..\..\..\..\Controls\Parts\Load.xaml"
        internal System.Windows.Shapes.Path Mask;
        
        #line default
        #line hidden
        
        
        #line 92 "..\..\..\..\Controls\Parts\Load.xaml"
        internal System.Windows.Shapes.Rectangle Line;
        
        #line default
        #line hidden
        
        
        #line 102 "..\..\..\..\Controls\Parts\Load.xaml"
        internal System.Windows.Controls.Image DisableImg;
        
        #line default
        #line hidden
        
        
        #line 118 "..\..\..\..\Controls\Parts\Load.xaml"
        internal System.Windows.Shapes.Path Charger;
        
        #line default
        #line hidden
        
        
        #line 129 "..\..\..\..\Controls\Parts\Load.xaml"
        internal System.Windows.Shapes.Path DisCharger;
        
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
            System.Uri resourceLocater = new System.Uri("/CALMENO;component/controls/parts/load.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\Controls\Parts\Load.xaml"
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
            this.MainCanvas = ((System.Windows.Controls.Canvas)(target));
            return;
            case 2:
            this.House = ((System.Windows.Shapes.Path)(target));
            return;
            case 3:
            this.Mask = ((System.Windows.Shapes.Path)(target));
            return;
            case 4:
            this.Line = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 5:
            this.DisableImg = ((System.Windows.Controls.Image)(target));
            return;
            case 6:
            this.Charger = ((System.Windows.Shapes.Path)(target));
            return;
            case 7:
            this.DisCharger = ((System.Windows.Shapes.Path)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
