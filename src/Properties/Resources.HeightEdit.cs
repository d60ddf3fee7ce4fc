namespace TelveVik.Properties
{
    internal partial class Resources
    {
        // 高度编辑（HeightEdit）的图例文字（混淆后的取值方法）
        internal static string tg6M7K3HK1() { return ResourceManager.GetString("tg6M7K3HK1", resourceCulture); }
        internal static string hQpMtHdN2B() { return ResourceManager.GetString("hQpMtHdN2B", resourceCulture); }
        internal static string uxal8KvcL() { return ResourceManager.GetString("uxal8KvcL", resourceCulture); }
        internal static string eZQMx0UScW() { return ResourceManager.GetString("eZQMx0UScW", resourceCulture); }
    }
}
