namespace JKPLC_Programmer.Properties {
    /// <summary>
    ///   一個強類型的資源類別，用於查詢當地語系化的字串等等。
    /// </summary>
    // 這個類別是由 StronglyTypedResourceBuilder
    // 類別透過像是 ResGen 或 Visual Studio 的工具自動產生的。
    // 若要加入或移除成員，請編輯 .ResX 檔，然後重新執行 ResGen
    // (以 /str 作為命令選項)，或重建 VS 專案。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   傳回這個類別使用的快取 ResourceManager 執行個體。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JKPLC_Programmer.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   覆寫目前執行緒的 CurrentUICulture 屬性，對象是所有
        ///   使用這個強類型資源類別的資源查詢。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   查詢類似 (圖示) 的 System.Drawing.Icon 類型當地語系化資源。
        /// </summary>
        internal static global::System.Drawing.Icon _32x32 {
            get {
                object obj = ResourceManager.GetObject("_32x32", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似 System.Drawing.Bitmap 類型的當地語系化資源。
        /// </summary>
        internal static global::System.Drawing.Bitmap welvotro_logo {
            get {
                object obj = ResourceManager.GetObject("welvotro_logo", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
