namespace ShaderEffects
{
    #region Using Directives

    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Effects;

    #endregion

    /// <summary>
    /// Scales the rgb values of the bound texture by some scaling factor.
    /// </summary>
    public class ScaleEffect : ShaderEffect
    {
        /// <summary>
        /// Shared by all instances so the shader bytecode is loaded once, not per effect.
        /// </summary>
        private static readonly PixelShader _pixelShader
            = new PixelShader() { UriSource = Utils.MakePackUri("ScaleEffect.ps") };

        /// <summary>
        /// DependencyProperty for the Texture property.
        /// </summary>
        public static readonly DependencyProperty TextureProperty =
            RegisterPixelShaderSamplerProperty("Texture", typeof (ScaleEffect), 0);

        /// <summary>
        /// DependencyProperty for the ScaleFactor property.
        /// </summary>
        public static readonly DependencyProperty ScaleFactorProperty = DependencyProperty.Register
            (
                "ScaleFactor",
                typeof (double),
                typeof (ScaleEffect),
                new UIPropertyMetadata(1.0, PixelShaderConstantCallback(0))
            );

        public ScaleEffect()
        {
            PixelShader = _pixelShader;

            // Pushes the default values to the shader now, since the change callbacks only fire
            // when a value is set.
            UpdateShaderValue(TextureProperty);
            UpdateShaderValue(ScaleFactorProperty);
        }

        /// <summary>
        /// The input texture.
        /// </summary>
        public Brush Texture
        {
            get { return (Brush)GetValue(TextureProperty); }
            set { SetValue(TextureProperty, value); }
        }

        /// <summary>
        /// The scaling factor, as a double.
        /// </summary>
        public double ScaleFactor
        {
            get { return (double)GetValue(ScaleFactorProperty); }
            set { SetValue(ScaleFactorProperty, value); }
        }
    }
}
