namespace QvLoc.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    ///   This part holds the ResourceManager of the partial class Resources7 and the keys that callers use
    ///   but no other part declares. Their values are not in the first commit: they stay out of Resources7.resx,
    ///   so a key reads as its own name.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public partial class Resources7 {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources7() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new KeyNamedResourceManager("QvLoc.Resources.Resources7", typeof(Resources7).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string r0862 {
            get {
                return ResourceManager.GetString("r0862", resourceCulture);
            }
        }
        
        public static string r0986 {
            get {
                return ResourceManager.GetString("r0986", resourceCulture);
            }
        }
        
        public static string r0987 {
            get {
                return ResourceManager.GetString("r0987", resourceCulture);
            }
        }
        
        public static string r0988 {
            get {
                return ResourceManager.GetString("r0988", resourceCulture);
            }
        }
        
        public static string r0989 {
            get {
                return ResourceManager.GetString("r0989", resourceCulture);
            }
        }
        
        public static string r0990 {
            get {
                return ResourceManager.GetString("r0990", resourceCulture);
            }
        }
        
        public static string r1413 {
            get {
                return ResourceManager.GetString("r1413", resourceCulture);
            }
        }
        
        public static string gpsbabelinfo1 {
            get {
                return ResourceManager.GetString("gpsbabelinfo1", resourceCulture);
            }
        }
    }

    /// <summary>
    ///   The resources of Resources7: a key that has no value reads as its own name.
    /// </summary>
    internal class KeyNamedResourceManager : global::System.Resources.ResourceManager {
        
        internal KeyNamedResourceManager(string baseName, global::System.Reflection.Assembly assembly) : base(baseName, assembly) {
        }
        
        public override string GetString(string name, global::System.Globalization.CultureInfo culture) {
            return base.GetString(name, culture) ?? name;
        }
    }
}
