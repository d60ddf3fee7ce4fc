/*
 * Exposes four message texts for coordinate work, each fetched by its own key from ResourceManager
 * in resourceCulture; a key missing from the resources yields null.
 */
namespace TelveVik.Properties
{
    internal partial class Resources
    {
        internal static string MsgNoSelectCoord => ResourceManager.GetString("MsgNoSelectCoord", resourceCulture);
        internal static string MsgException => ResourceManager.GetString("MsgException", resourceCulture);
        internal static string MsgNoFileLoaded => ResourceManager.GetString("MsgNoFileLoaded", resourceCulture);
        internal static string MsgSaveSuccess => ResourceManager.GetString("MsgSaveSuccess", resourceCulture);
    }
}
