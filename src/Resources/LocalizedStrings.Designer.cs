namespace NationalInstruments.Sync.SystemDesign.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class LocalizedStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LocalizedStrings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("NationalInstruments.Sync.SystemDesign.Resources.LocalizedStrings", typeof(LocalizedStrings).Assembly);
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
        
        internal static string NamespaceFeatureSetName {
            get {
                return ResourceManager.GetString("NamespaceFeatureSetName", resourceCulture);
            }
        }
        
        internal static string NIPxi6683 {
            get {
                return ResourceManager.GetString("NIPxi6683", resourceCulture);
            }
        }
        
        internal static string NIPxi6683H {
            get {
                return ResourceManager.GetString("NIPxi6683H", resourceCulture);
            }
        }
        
        internal static string NIPxie6672 {
            get {
                return ResourceManager.GetString("NIPxie6672", resourceCulture);
            }
        }
        
        internal static string NIPxie6674 {
            get {
                return ResourceManager.GetString("NIPxie6674", resourceCulture);
            }
        }
        
        internal static string NIPxie6674T {
            get {
                return ResourceManager.GetString("NIPxie6674T", resourceCulture);
            }
        }

        internal static string niSyncPackageDisplayName {
            get {
                return ResourceManager.GetString("niSyncPackageDisplayName", resourceCulture);
            }
        }
        
        internal static string ResourceNameTitle {
            get {
                return ResourceManager.GetString("ResourceNameTitle", resourceCulture);
            }
        }
        
        internal static string SoftFrontPanel {
            get {
                return ResourceManager.GetString("SoftFrontPanel", resourceCulture);
            }
        }
        
        internal static string SyncConfiguration {
            get {
                return ResourceManager.GetString("SyncConfiguration", resourceCulture);
            }
        }
        
        internal static string TimingAndSyncAliasName {
            get {
                return ResourceManager.GetString("TimingAndSyncAliasName", resourceCulture);
            }
        }
        
        internal static string TimingAndSyncModules {
            get {
                return ResourceManager.GetString("TimingAndSyncModules", resourceCulture);
            }
        }
    }
}
