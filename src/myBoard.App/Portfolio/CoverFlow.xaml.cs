using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
namespace myBoard.App.Portfolio
{
    public partial class CoverFlow : UserControl
    {

        public ObservableCollection<Project> Projects
        {
            set { base.SetValue(ProjectsProperty, value); }
            get { return base.GetValue(ProjectsProperty) as ObservableCollection<Project>; }
        }

        /// <summary>
        /// Registered with a null default. The callback runs only when a new collection is
        /// assigned, not when items are added to or removed from an existing one.
        /// </summary>
        public static readonly DependencyProperty ProjectsProperty =
            DependencyProperty.Register("Projects", 
                typeof(ObservableCollection<Project>), 
                typeof(CoverFlow), 
                new PropertyMetadata(null, OnSourceChanged));

        static void OnSourceChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            CoverFlow cf = sender as CoverFlow;
            // A null or empty collection adds nothing. Otherwise every project goes on the
            // canvas.
            if (cf == null || cf.Projects == null || cf.Projects.Count == 0)
                return;
            foreach (Project project in cf.Projects)
                cf.AddProject(project);
        }

        public CoverFlow()
        {
            InitializeComponent();
        }
        public void AddProject(Project project)
        {
            var cfProject = new CoverFlowProject ();
            cfProject.DataContext = project;
            // Each 200 wide cover is put 180 to the right of the one before, so four fit the
            // section, slightly overlapping.
            Canvas.SetLeft(cfProject, _itemsContainer.Children.Count * 180);
            _itemsContainer.Children.Add (cfProject);
        }
    }
}
