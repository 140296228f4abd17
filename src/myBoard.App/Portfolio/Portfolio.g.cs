#pragma warning disable 1591

namespace myBoard.App.Portfolio {
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    using System.Windows.Resources;
    using System.Windows.Shapes;
    using System.Windows.Media.Effects;
    
    
    /// <summary>
    /// Portfolio
    /// </summary>
    public partial class Portfolio : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        
        internal myBoard.App.Portfolio.Portfolio Window;
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.Button _homeLink;
        
        internal System.Windows.Controls.Button _projectsLink;
        
        internal System.Windows.Controls.Button _contactLink;
        
        internal System.Windows.Controls.Canvas _sectionsHost;
        
        internal System.Windows.Controls.Canvas _real;
        
        internal System.Windows.Controls.ListBox _lastestProjects;
        
        internal System.Windows.Controls.Canvas _transitionLayer;
        
        internal System.Windows.Shapes.Path first;
        
        internal System.Windows.Shapes.Path second;
        
        internal System.Windows.Shapes.Path last;
        
        internal System.Windows.Shapes.Rectangle separation;
        
        internal System.Windows.Controls.Button _closeBut;
        
        private bool _contentLoaded;
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/myBoard.App;component/portfolio/portfolio.xaml", System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }
        
        /// <summary>
        /// Connect
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
                this.Window = ((myBoard.App.Portfolio.Portfolio)(target));
                return;
            case 2:
                this.LayoutRoot = ((System.Windows.Controls.Grid)(target));
                return;
            case 3:
                this._homeLink = ((System.Windows.Controls.Button)(target));
                return;
            case 4:
                this._projectsLink = ((System.Windows.Controls.Button)(target));
                return;
            case 5:
                this._contactLink = ((System.Windows.Controls.Button)(target));
                return;
            case 6:
                this._sectionsHost = ((System.Windows.Controls.Canvas)(target));
                return;
            case 7:
                this._real = ((System.Windows.Controls.Canvas)(target));
                return;
            case 8:
                this._lastestProjects = ((System.Windows.Controls.ListBox)(target));
                return;
            case 9:
                this._transitionLayer = ((System.Windows.Controls.Canvas)(target));
                return;
            case 10:
                this.first = ((System.Windows.Shapes.Path)(target));
                return;
            case 11:
                this.second = ((System.Windows.Shapes.Path)(target));
                return;
            case 12:
                this.last = ((System.Windows.Shapes.Path)(target));
                return;
            case 13:
                this.separation = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 14:
                this._closeBut = ((System.Windows.Controls.Button)(target));
                return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
