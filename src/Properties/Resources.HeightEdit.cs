/*
 * Four legend texts for height editing, each looked up by key on every read with resourceCulture;
 * a key that is not present gives null.
 */
namespace TelveVik.Properties
{
    internal partial class Resources
    {
        // 高度编辑（HeightEdit）的图例文字
        internal static string LegendHeight => ResourceManager.GetString("LegendHeight", resourceCulture);
        internal static string LegendCorrectedHeight => ResourceManager.GetString("LegendCorrectedHeight", resourceCulture);
        internal static string LegendDepth => ResourceManager.GetString("LegendDepth", resourceCulture);
        internal static string LegendOffset => ResourceManager.GetString("LegendOffset", resourceCulture);
    }
}
