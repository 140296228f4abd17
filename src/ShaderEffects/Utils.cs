/*
 * Builds pack URIs that point at resource files compiled into this assembly, such as the pixel
 * shader file ScaleEffect loads, computing the assembly's short name once and caching it.
 */
namespace ShaderEffects
{
    #region Using directives

    using System;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Media.Effects;

    #endregion

    internal static class Utils
    {
        private static string _assemblyShortName;

        public static Uri MakePackUri(string relativeFile)
        {
            // The text between the slash and ";component/" names the assembly whose resources hold
            // relativeFile.
            string s = "pack://application:,,,/" + AssemblyShortName + ";component/" + relativeFile;
            return new Uri(s);
        }

        #region Private properties

        private static string AssemblyShortName
        {
            get
            {
                // An assembly's full name starts with its simple name followed by a comma, so the
                // first comma-separated part is the short name.
                if (_assemblyShortName == null)
                {
                    Assembly a = typeof (Utils).Assembly;
                    // Pull out the short name.
                    _assemblyShortName = a.ToString().Split(',')[0];
                }

                return _assemblyShortName;
            }
        }

        #endregion
    }
}
