namespace CameraDiscoveryTool.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CameraDiscoveryTool.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての Resource Lookup
        ///   操作の現在のスレッドの CurrentUICulture プロパティを
        ///   オーバーライドします。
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
        
        /// <summary>
        ///   アプリケーションのバージョン情報 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string aboutApplication {
            get {
                return ResourceManager.GetString("aboutApplication", resourceCulture);
            }
        }
        
        public static string allRightsReserved {
            get {
                return ResourceManager.GetString("allRightsReserved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Camera Search Tool に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string applicationName {
            get {
                return ResourceManager.GetString("applicationName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   IP アドレス (自動 IP 割り当て) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string autoIpAddress {
            get {
                return ResourceManager.GetString("autoIpAddress", resourceCulture);
            }
        }
        
        public static string copyright2021 {
            get {
                return ResourceManager.GetString("copyright2021", resourceCulture);
            }
        }
        
        /// <summary>
        ///   アプリケーションを終了 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string exitApplication {
            get {
                return ResourceManager.GetString("exitApplication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ファイル に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string file {
            get {
                return ResourceManager.GetString("file", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ヘルプ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string help {
            get {
                return ResourceManager.GetString("help", resourceCulture);
            }
        }
        
        /// <summary>
        ///   IP アドレス (IPv4) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string ipv4Address {
            get {
                return ResourceManager.GetString("ipv4Address", resourceCulture);
            }
        }
        
        /// <summary>
        ///   IP アドレス (IPv6) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string ipv6Address {
            get {
                return ResourceManager.GetString("ipv6Address", resourceCulture);
            }
        }
        
        /// <summary>
        ///   MAC アドレス に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string macAddress {
            get {
                return ResourceManager.GetString("macAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   モデル名 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string modelName {
            get {
                return ResourceManager.GetString("modelName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   OK に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string ok {
            get {
                return ResourceManager.GetString("ok", resourceCulture);
            }
        }
        
        /// <summary>
        ///   カメラを探索 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string searchCamera {
            get {
                return ResourceManager.GetString("searchCamera", resourceCulture);
            }
        }
        
        public static string serialNo {
            get {
                return ResourceManager.GetString("serialNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   バージョン情報 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string version {
            get {
                return ResourceManager.GetString("version", resourceCulture);
            }
        }
    }
}
