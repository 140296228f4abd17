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
    using System.Windows.Media.Effects;
    
    
    /// <summary>
    /// WelcomeSection
    /// </summary>
    public partial class WelcomeSection : System.Windows.Controls.UserControl, myBoard.App.Portfolio.ISection, System.Windows.Markup.IComponentConnector {
        
        internal WelcomeSection UserControl;
        
        internal System.Windows.Controls.Canvas _real;
        
        internal System.Windows.Controls.TextBlock _description;
        
        internal System.Windows.Controls.ListBox _lastestProjects;
        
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
            System.Uri resourceLocater = new System.Uri("/myBoard.App;component/portfolio/welcomesection.xaml", System.UriKind.Relative);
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
                this.UserControl = ((myBoard.App.Portfolio.WelcomeSection)(target));
                return;
            case 2:
                this._real = ((System.Windows.Controls.Canvas)(target));
                return;
            case 3:
                this._description = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 4:
                this._lastestProjects = ((System.Windows.Controls.ListBox)(target));
                return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
