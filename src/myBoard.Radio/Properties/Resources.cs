/*
 * Gives lazy access to the assembly's resource table under the name
 * myBoard.Radio.Properties.Resources, plus a settable culture. The manager is built on the first
 * read of ResourceManager and kept in a static field. No member here reads the culture except its
 * own getter.
 */
namespace myBoard.Radio.Properties {
    
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Built only on first access, then reused by every later read.
                if ((resourceMan == null)) {
                    // The base name and this assembly tell the manager where the embedded resource
                    // table lives.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("myBoard.Radio.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
    }
}
