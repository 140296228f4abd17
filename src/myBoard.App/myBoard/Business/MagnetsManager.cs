/*
 * Discovers, loads and saves plug-in magnets that are stored as assemblies under the user's
 * AppData\myBoard folder. Each loading path opens an assembly with Assembly.LoadFile and looks
 * through its types for one that implements an interface named IMagnet. It creates that type
 * through its public parameterless constructor and wraps it in a MagnetEx whose FullyQualifiedName
 * records the file path. LoadMagnets pairs the entries that SaveMagnets wrote to magnets.xml with
 * fresh instances, so nothing is restored until a save has happened. Failures are caught and
 * logged through ExceptionsManager, and an operation that fails as a whole returns null to its
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using myBoard.Framework;
using System.IO;
using System.Globalization;


namespace myBoard.Business
{
    public class MagnetsManager
    {

        /// <summary>
        /// Returns the first type in the file that can be created as an IMagnet. It returns null
        /// when the file does not exist or no type qualifies. It also returns null when anything
        /// throws, because an exception on one type ends the scan instead of moving on to the next
        /// type.
        /// </summary>
        public static MagnetEx CreateMagnetInstance(string magnetPath)
        {
            try
            {
                if (!File.Exists(magnetPath))
                {
                    return null;
                }
                Assembly asm = Assembly.LoadFile(magnetPath);
                Type[] types = asm.GetTypes();

                foreach (Type type in types)
                {
                    // Types are matched by the simple interface name, so an IMagnet from any
                    // namespace qualifies here. The as cast below then keeps only instances of the
                    // referenced IMagnet. GetTypes throws if any type in the assembly fails to
                    // load, and that exception lands in the catch.
                    if (type.GetInterface("IMagnet") != null)
                    {
                        // With args null, the public parameterless constructor is used. A type
                        // without one, or an abstract type, throws into the catch.
                        IMagnet magnet = asm.CreateInstance(type.FullName, false, BindingFlags.CreateInstance, null, null, CultureInfo.InstalledUICulture, null) as IMagnet;
                        if (magnet != null)
                        {
                            MagnetEx thisMagnet = new MagnetEx(magnet);
                            // FullyQualifiedName holds the file path, which LoadMagnets later
                            // reads back to reload the assembly.
                            thisMagnet.FullyQualifiedName = magnetPath;
                            return thisMagnet;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionsManager.LogException("myBoard", ex, true);
            }
            return null;
        }

        /// <summary>
        /// Scans AppData\myBoard\Magnets for *.dll. Every creatable IMagnet type adds an entry, so
        /// one file can yield several magnets. A file that fails to load is logged and skipped. Any
        /// other failure, such as a missing folder, discards the whole list and returns null, not
        /// an empty list.
        /// </summary>
        public static List<MagnetEx> GetInstalledMagnets()
        {
            try
            {
                DirectoryInfo dir = new DirectoryInfo(Path.Combine(
                          Path.Combine(Environment.GetEnvironmentVariable("AppData"), "myBoard"), "Magnets"));
                // GetFiles searches only the top folder, not its subfolders.
                FileInfo[] files = dir.GetFiles("*.dll");
                List<MagnetEx> magnets = new List<MagnetEx>();
                foreach (FileInfo file in files)
                {
                    try
                    {
                        Assembly asm = Assembly.LoadFile(file.FullName);
                        Type[] types = asm.GetTypes();

                        foreach (Type type in types)
                        {
                            if (type.GetInterface("IMagnet") != null)
                            {
                                IMagnet magnet = asm.CreateInstance(type.FullName, false, BindingFlags.CreateInstance, null, null, CultureInfo.InstalledUICulture, null) as IMagnet;
                                if (magnet != null)
                                {
                                    MagnetEx thisMagnet = new MagnetEx(magnet);
                                    // All magnets from one file share the same path, so
                                    // LoadMagnets would rebuild each of them as the first
                                    // creatable type in that file.
                                    thisMagnet.FullyQualifiedName = file.FullName;
                                    magnets.Add(thisMagnet);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionsManager.LogException("myBoard", ex, true);
                    }
                }
                return magnets;
            }
            catch (Exception ex)
            {
                ExceptionsManager.LogException("myBoard", ex, true);
                return null;
            }
        }

        /// <summary>
        /// Returns null if magnets.xml does not exist or if an outer step throws. For example, an
        /// unset AppData variable makes Path.Combine throw. Otherwise it returns the saved list
        /// rebuilt with live instances.
        /// </summary>
        public static List<MagnetEx> LoadMagnets()
        {
            try
            {
                string magnetsPath = Path.Combine(Path.Combine(Environment.GetEnvironmentVariable("AppData"), "myBoard"), "magnets.xml");
                string directory = Path.Combine(Path.Combine(Environment.GetEnvironmentVariable("AppData"), "myBoard"), "Magnets");
                if (!File.Exists(magnetsPath))
                    return null;
                // Each deserialized entry supplies both the assembly path and the saved info for
                // its rebuilt MagnetEx.
                List<MagnetEx> magnetsInfos = new MagnetsSerializer().DeSerialize(magnetsPath);
                // Each saved entry is replaced by a live MagnetEx built from the new instance and
                // the saved info. The break keeps only the first creatable type per file. An entry
                // left with no instance (Magnets folder missing, no creatable type, or an assembly
                // that fails to load, which is logged) is dropped, and the others still load.
                for (int i = 0; i < magnetsInfos.Count; i++)
                {
                    MagnetEx magnetInfo = magnetsInfos[i];
                    // The folder check only gates loading. LoadFile uses the saved path as it
                    // stands, so the file need not lie inside this folder.
                    if (Directory.Exists(directory))
                    {
                        try
                        {
                            // LoadFile needs an absolute path; a relative or missing path throws,
                            // is logged, and leaves the entry unchanged.
                            Assembly asm = Assembly.LoadFile(magnetInfo.FullyQualifiedName);
                            Type[] types = asm.GetTypes();

                            foreach (Type type in types)
                            {
                                if (type.GetInterface("IMagnet") != null)
                                {
                                    IMagnet magnet = asm.CreateInstance(type.FullName, false, BindingFlags.CreateInstance, null, null, CultureInfo.InstalledUICulture, null) as IMagnet;
                                    if (magnet != null)
                                    {
                                        MagnetEx thisMagnet = new MagnetEx(magnet, magnetInfo);
                                        thisMagnet.FullyQualifiedName = magnetInfo.FullyQualifiedName;
                                        magnetsInfos[i] = thisMagnet;
                                        break;
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ExceptionsManager.LogException("myBoard", ex, true);
                        }
                    }
                }
                // Entries are removed in one pass after the loop, so the indexes the loop writes
                // to stay valid while it runs.
                magnetsInfos.RemoveAll(m => m.Magnet == null);
                return magnetsInfos;
            }
            catch (Exception ex)
            {
                ExceptionsManager.LogException("myBoard", ex, true);
                return null;
            }
            

        }

        /// <summary>
        /// The folder is created even when magnets is null, but a null list writes nothing and
        /// leaves any existing magnets.xml as it was. An empty list is still passed to the
        /// serializer.
        /// </summary>
        public static void SaveMagnets(List<MagnetEx> magnets)
        {
            try
            {
                string directory = Path.Combine(Environment.GetEnvironmentVariable("AppData"), "myBoard");
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }
                if (magnets != null)
                {
                    MagnetsSerializer serializer = new MagnetsSerializer();
                    serializer.Serialize(magnets, Path.Combine(directory, "magnets.xml"));
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged, so the caller gets no signal that saving did not
                // happen.
                ExceptionsManager.LogException("myBoard", ex, true);
            }

        }
    }
}
