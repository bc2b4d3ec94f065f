namespace AlraNex.Connect.Common.Controls {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class CustomMessageBoxResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CustomMessageBoxResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AlraNex.Connect.Common.Controls.CustomMessageBoxResources", typeof(CustomMessageBoxResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string ButtonTextCancel {
            get {
                return ResourceManager.GetString("ButtonTextCancel", resourceCulture);
            }
        }
        
        public static string ButtonTextConfirm {
            get {
                return ResourceManager.GetString("ButtonTextConfirm", resourceCulture);
            }
        }
        
        public static string ButtonTextNo {
            get {
                return ResourceManager.GetString("ButtonTextNo", resourceCulture);
            }
        }

        public static string ButtonTextOk {
            get {
                return ResourceManager.GetString("ButtonTextOk", resourceCulture);
            }
        }

        public static string ButtonTextYes {
            get {
                return ResourceManager.GetString("ButtonTextYes", resourceCulture);
            }
        }
    }
}
