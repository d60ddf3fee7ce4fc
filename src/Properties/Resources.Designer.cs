namespace TelveVik.Properties {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    internal partial class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TelveVik.Properties.Resources", typeof(Resources).Assembly);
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
        
        internal static global::System.Drawing.Bitmap button_point {
            get {
                object obj = ResourceManager.GetObject("button_point", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap collect_200x80 {
            get {
                object obj = ResourceManager.GetObject("collect_200x80", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap collect_cir64x64 {
            get {
                object obj = ResourceManager.GetObject("collect_cir64x64", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap collect_ic_256 {
            get {
                object obj = ResourceManager.GetObject("collect_ic_256", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap img_156 {
            get {
                object obj = ResourceManager.GetObject("img_156", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap img_156_old {
            get {
                object obj = ResourceManager.GetObject("img_156_old", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string license {
            get {
                return ResourceManager.GetString("license", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap MemfreeTool {
            get {
                object obj = ResourceManager.GetObject("MemfreeTool", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap modify_200x80 {
            get {
                object obj = ResourceManager.GetObject("modify_200x80", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap modify_cir64x64 {
            get {
                object obj = ResourceManager.GetObject("modify_cir64x64", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap modify_ic_256 {
            get {
                object obj = ResourceManager.GetObject("modify_ic_256", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap modifyGroup {
            get {
                object obj = ResourceManager.GetObject("modifyGroup", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap image_13 {
            get {
                object obj = ResourceManager.GetObject("image_13", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static byte[] real_path_project_cpg {
            get {
                object obj = ResourceManager.GetObject("real_path_project_cpg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static string real_path_project_cpx {
            get {
                return ResourceManager.GetString("real_path_project_cpx", resourceCulture);
            }
        }
        
        internal static string real_path_project_dbf {
            get {
                return ResourceManager.GetString("real_path_project_dbf", resourceCulture);
            }
        }
        
        internal static string real_path_project_prj {
            get {
                return ResourceManager.GetString("real_path_project_prj", resourceCulture);
            }
        }
        
        internal static string real_path_project_sbn {
            get {
                return ResourceManager.GetString("real_path_project_sbn", resourceCulture);
            }
        }
        
        internal static string real_path_project_sbx {
            get {
                return ResourceManager.GetString("real_path_project_sbx", resourceCulture);
            }
        }
        
        internal static string real_path_project_shp {
            get {
                return ResourceManager.GetString("real_path_project_shp", resourceCulture);
            }
        }
        
        internal static string real_path_project_shx {
            get {
                return ResourceManager.GetString("real_path_project_shx", resourceCulture);
            }
        }
        
        internal static string redo_18x17 {
            get {
                return ResourceManager.GetString("redo_18x17", resourceCulture);
            }
        }
        
        internal static string redo_disable_18x18 {
            get {
                return ResourceManager.GetString("redo_disable_18x18", resourceCulture);
            }
        }
        
        internal static string redoSymbol {
            get {
                return ResourceManager.GetString("redoSymbol", resourceCulture);
            }
        }
        
        internal static string temporaryPoint {
            get {
                return ResourceManager.GetString("temporaryPoint", resourceCulture);
            }
        }
        
        internal static string toHCollect {
            get {
                return ResourceManager.GetString("toHCollect", resourceCulture);
            }
        }
        
        internal static string update {
            get {
                return ResourceManager.GetString("update", resourceCulture);
            }
        }
        
        internal static string updateUrl {
            get {
                return ResourceManager.GetString("updateUrl", resourceCulture);
            }
        }
        
        internal static string updateUrlVersionMax {
            get {
                return ResourceManager.GetString("updateUrlVersionMax", resourceCulture);
            }
        }
        
        internal static string updateUrlVersionMin {
            get {
                return ResourceManager.GetString("updateUrlVersionMin", resourceCulture);
            }
        }
        
        internal static string valueString {
            get {
                return ResourceManager.GetString("valueString", resourceCulture);
            }
        }
        
        internal static string version {
            get {
                return ResourceManager.GetString("version", resourceCulture);
            }
        }
        
        internal static string versionDescribeMax {
            get {
                return ResourceManager.GetString("versionDescribeMax", resourceCulture);
            }
        }
        
        internal static string versionDescribeMin {
            get {
                return ResourceManager.GetString("versionDescribeMin", resourceCulture);
            }
        }
        
        internal static string versionMac {
            get {
                return ResourceManager.GetString("versionMac", resourceCulture);
            }
        }
        
        internal static string versionMax {
            get {
                return ResourceManager.GetString("versionMax", resourceCulture);
            }
        }
        
        internal static string versionMin {
            get {
                return ResourceManager.GetString("versionMin", resourceCulture);
            }
        }
        
        internal static string versionMs {
            get {
                return ResourceManager.GetString("versionMs", resourceCulture);
            }
        }
        
        internal static string versionWs {
            get {
                return ResourceManager.GetString("versionWs", resourceCulture);
            }
        }
        
        internal static string text_1 {
            get {
                return ResourceManager.GetString("text_1", resourceCulture);
            }
        }
        
        internal static string text_2 {
            get {
                return ResourceManager.GetString("text_2", resourceCulture);
            }
        }
        
        internal static string text_3 {
            get {
                return ResourceManager.GetString("text_3", resourceCulture);
            }
        }
        
        internal static string text_4 {
            get {
                return ResourceManager.GetString("text_4", resourceCulture);
            }
        }
        
        internal static string text_5 {
            get {
                return ResourceManager.GetString("text_5", resourceCulture);
            }
        }
        
        internal static string text_6 {
            get {
                return ResourceManager.GetString("text_6", resourceCulture);
            }
        }
        
        internal static string text_7 {
            get {
                return ResourceManager.GetString("text_7", resourceCulture);
            }
        }
        
        internal static string text_8 {
            get {
                return ResourceManager.GetString("text_8", resourceCulture);
            }
        }
        
        internal static string text_9 {
            get {
                return ResourceManager.GetString("text_9", resourceCulture);
            }
        }
        
        internal static string text_10 {
            get {
                return ResourceManager.GetString("text_10", resourceCulture);
            }
        }
        
        internal static string text_11 {
            get {
                return ResourceManager.GetString("text_11", resourceCulture);
            }
        }
        
        internal static string text_12 {
            get {
                return ResourceManager.GetString("text_12", resourceCulture);
            }
        }
        
        internal static string text_13 {
            get {
                return ResourceManager.GetString("text_13", resourceCulture);
            }
        }
        
        internal static string text_14 {
            get {
                return ResourceManager.GetString("text_14", resourceCulture);
            }
        }
        
        internal static string text_15 {
            get {
                return ResourceManager.GetString("text_15", resourceCulture);
            }
        }
        
        internal static string text_16 {
            get {
                return ResourceManager.GetString("text_16", resourceCulture);
            }
        }
        
        internal static string text_17 {
            get {
                return ResourceManager.GetString("text_17", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap viewDemo_1 {
            get {
                object obj = ResourceManager.GetObject("viewDemo_1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap viewDemo_2 {
            get {
                object obj = ResourceManager.GetObject("viewDemo_2", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap viewDemo_3 {
            get {
                object obj = ResourceManager.GetObject("viewDemo_3", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
