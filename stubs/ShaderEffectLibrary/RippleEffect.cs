// Stand-in for the outside ShaderEffectLibrary's RippleEffect, which no package registry serves.
// It carries the properties the board animates (Center, Amplitude, Frequency, Phase on shader
// constants c0..c3) over a pass-through pixel shader: the drop shows no ripple.
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace ShaderEffectLibrary
{
    public class RippleEffect : ShaderEffect
    {
        private static readonly PixelShader _pixelShader = new PixelShader()
        {
            UriSource = new Uri("pack://application:,,,/ShaderEffectLibrary;component/PassThrough.ps")
        };

        public static readonly DependencyProperty InputProperty =
            RegisterPixelShaderSamplerProperty("Input", typeof(RippleEffect), 0);

        public static readonly DependencyProperty CenterProperty = DependencyProperty.Register("Center", typeof(Point),
            typeof(RippleEffect), new UIPropertyMetadata(new Point(0.5, 0.5), PixelShaderConstantCallback(0)));

        public static readonly DependencyProperty AmplitudeProperty = DependencyProperty.Register("Amplitude", typeof(double),
            typeof(RippleEffect), new UIPropertyMetadata(0.0, PixelShaderConstantCallback(1)));

        public static readonly DependencyProperty FrequencyProperty = DependencyProperty.Register("Frequency", typeof(double),
            typeof(RippleEffect), new UIPropertyMetadata(0.0, PixelShaderConstantCallback(2)));

        public static readonly DependencyProperty PhaseProperty = DependencyProperty.Register("Phase", typeof(double),
            typeof(RippleEffect), new UIPropertyMetadata(0.0, PixelShaderConstantCallback(3)));

        public RippleEffect()
        {
            PixelShader = _pixelShader;
            UpdateShaderValue(InputProperty);
            UpdateShaderValue(CenterProperty);
            UpdateShaderValue(AmplitudeProperty);
            UpdateShaderValue(FrequencyProperty);
            UpdateShaderValue(PhaseProperty);
        }

        public Point Center
        {
            get { return (Point)GetValue(CenterProperty); }
            set { SetValue(CenterProperty, value); }
        }

        public double Amplitude
        {
            get { return (double)GetValue(AmplitudeProperty); }
            set { SetValue(AmplitudeProperty, value); }
        }

        public double Frequency
        {
            get { return (double)GetValue(FrequencyProperty); }
            set { SetValue(FrequencyProperty, value); }
        }

        public double Phase
        {
            get { return (double)GetValue(PhaseProperty); }
            set { SetValue(PhaseProperty, value); }
        }
    }
}
