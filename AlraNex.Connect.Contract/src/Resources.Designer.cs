namespace AlraNex.Connect.Contract
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AlraNex.Connect.Contract.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string ErrorMsg_ExternalDataIntegrity0
        {
            get
            {
                return ResourceManager.GetString("ErrorMsg_ExternalDataIntegrity0", resourceCulture);
            }
        }

        internal static string ErrorMsg_ExternalDataIntegrity1A
        {
            get
            {
                return ResourceManager.GetString("ErrorMsg_ExternalDataIntegrity1A", resourceCulture);
            }
        }

        internal static string ErrorMsg_ExternalDataIntegrity1B
        {
            get
            {
                return ResourceManager.GetString("ErrorMsg_ExternalDataIntegrity1B", resourceCulture);
            }
        }

        internal static string ErrorMsg_ExternalDataIntegrity2
        {
            get
            {
                return ResourceManager.GetString("ErrorMsg_ExternalDataIntegrity2", resourceCulture);
            }
        }

        internal static string ErrorMsg_ExternalDataIntegrity3
        {
            get
            {
                return ResourceManager.GetString("ErrorMsg_ExternalDataIntegrity3", resourceCulture);
            }
        }

        internal static string ErrorMsg_ExternalDataIntegrity4
        {
            get
            {
                return ResourceManager.GetString("ErrorMsg_ExternalDataIntegrity4", resourceCulture);
            }
        }

        internal static string ErrorMsgTitle_ExternalDataIntegrity
        {
            get
            {
                return ResourceManager.GetString("ErrorMsgTitle_ExternalDataIntegrity", resourceCulture);
            }
        }

        internal static string ErrorMsgTitle_ModelErrors
        {
            get
            {
                return ResourceManager.GetString("ErrorMsgTitle_ModelErrors", resourceCulture);
            }
        }
    }
}
