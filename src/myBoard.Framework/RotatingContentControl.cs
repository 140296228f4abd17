using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace myBoard.Framework
{
    /// <summary>
    /// Turns its content by EulerAngles: Left, Top and Right are degrees about X, Y and Z. Flat,
    /// the turn is drawn with a render transform about the centre; with ViewIn3D the content is
    /// shown on a plane under a perspective camera.
    /// </summary>
    public class RotatingContentControl : ContentControl
    {
        public static readonly DependencyProperty EulerAnglesProperty =
            DependencyProperty.Register("EulerAngles", typeof(Thickness), typeof(RotatingContentControl),
                new PropertyMetadata(new Thickness(), OnRotationChanged));

        public static readonly DependencyProperty ViewIn3DProperty =
            DependencyProperty.Register("ViewIn3D", typeof(bool), typeof(RotatingContentControl),
                new PropertyMetadata(false, OnViewIn3DChanged));

        private Viewport2DVisual3D _plane;
        private AxisAngleRotation3D _xRotation = new AxisAngleRotation3D(new Vector3D(1, 0, 0), 0);
        private AxisAngleRotation3D _yRotation = new AxisAngleRotation3D(new Vector3D(0, 1, 0), 0);
        private AxisAngleRotation3D _zRotation = new AxisAngleRotation3D(new Vector3D(0, 0, 1), 0);

        public Thickness EulerAngles
        {
            get { return (Thickness)GetValue(EulerAnglesProperty); }
            set { SetValue(EulerAnglesProperty, value); }
        }

        public bool ViewIn3D
        {
            get { return (bool)GetValue(ViewIn3DProperty); }
            set { SetValue(ViewIn3DProperty, value); }
        }

        public RotatingContentControl()
        {
            RenderTransformOrigin = new Point(0.5, 0.5);
        }

        private static void OnRotationChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ((RotatingContentControl)sender).ApplyRotation();
        }

        private static void OnViewIn3DChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            RotatingContentControl control = (RotatingContentControl)sender;
            if (control.ViewIn3D)
                control.ShowIn3D();
            else
                control.ShowFlat();
            control.ApplyRotation();
        }

        private void ApplyRotation()
        {
            Thickness angles = EulerAngles;
            if (ViewIn3D)
            {
                RenderTransform = Transform.Identity;
                _xRotation.Angle = angles.Left;
                _yRotation.Angle = angles.Top;
                _zRotation.Angle = angles.Right;
                return;
            }
            TransformGroup transform = new TransformGroup();
            transform.Children.Add(new ScaleTransform(Math.Cos(angles.Top * Math.PI / 180), Math.Cos(angles.Left * Math.PI / 180)));
            transform.Children.Add(new RotateTransform(angles.Right));
            RenderTransform = transform;
        }

        /// <summary>
        /// Moves the content onto a plane of its own size, seen whole by the camera.
        /// </summary>
        private void ShowIn3D()
        {
            FrameworkElement content = Content as FrameworkElement;
            if (content == null || _plane != null)
                return;
            double w = content.ActualWidth / 2;
            double h = content.ActualHeight / 2;
            Content = null;

            MeshGeometry3D mesh = new MeshGeometry3D();
            mesh.Positions = new Point3DCollection(new[] { new Point3D(-w, h, 0), new Point3D(-w, -h, 0), new Point3D(w, -h, 0), new Point3D(w, h, 0) });
            mesh.TextureCoordinates = new PointCollection(new[] { new Point(0, 0), new Point(0, 1), new Point(1, 1), new Point(1, 0) });
            mesh.TriangleIndices = new Int32Collection(new[] { 0, 1, 2, 0, 2, 3 });

            DiffuseMaterial material = new DiffuseMaterial(Brushes.White);
            Viewport2DVisual3D.SetIsVisualHostMaterial(material, true);

            Transform3DGroup rotation = new Transform3DGroup();
            rotation.Children.Add(new RotateTransform3D(_xRotation));
            rotation.Children.Add(new RotateTransform3D(_yRotation));
            rotation.Children.Add(new RotateTransform3D(_zRotation));

            _plane = new Viewport2DVisual3D { Geometry = mesh, Material = material, Visual = content, Transform = rotation };

            Viewport3D viewport = new Viewport3D { Width = 2 * w, Height = 2 * h };
            // A 45 degree field of view shows the whole height from this distance.
            viewport.Camera = new PerspectiveCamera(new Point3D(0, 0, h / Math.Tan(22.5 * Math.PI / 180)), new Vector3D(0, 0, -1), new Vector3D(0, 1, 0), 45);
            viewport.Children.Add(_plane);
            viewport.Children.Add(new ModelVisual3D { Content = new AmbientLight(Colors.White) });
            Content = viewport;
        }

        private void ShowFlat()
        {
            if (_plane == null)
                return;
            Visual content = _plane.Visual;
            _plane.Visual = null;
            _plane = null;
            Content = content;
        }
    }
}
