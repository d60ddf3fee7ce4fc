/*
 * String accessors on the generated Resources class. Each property does a fresh ResourceManager
 * lookup with resourceCulture on every read, so the text follows that field at the moment of the
 * call, and a null culture means the current UI culture. A key that is not present in the
 * resources gives null rather than an exception, so callers must be ready for null text.
 */
namespace TelveVik.Properties
{
    internal partial class Resources
    {
        internal static string XML_RTK => ResourceManager.GetString("XML_RTK", resourceCulture);
        internal static string XML_BLIND => ResourceManager.GetString("XML_BLIND", resourceCulture);
        internal static string XML_SHOTGUN => ResourceManager.GetString("XML_SHOTGUN", resourceCulture);
        internal static string XML_NIC => ResourceManager.GetString("XML_NIC", resourceCulture);
        internal static string XML_MULTIFUNCTION => ResourceManager.GetString("XML_MULTIFUNCTION", resourceCulture);
        internal static string XML_FIX => ResourceManager.GetString("XML_FIX", resourceCulture);
        internal static string XML_PPS => ResourceManager.GetString("XML_PPS", resourceCulture);
        internal static string XML_RTKNET => ResourceManager.GetString("XML_RTKNET", resourceCulture);
        internal static string MRK1 => ResourceManager.GetString("MRK1", resourceCulture);
        internal static string NoDogWarning => ResourceManager.GetString("NoDogWarning", resourceCulture);
        internal static string NoChartMapUsePermission => ResourceManager.GetString("NoChartMapUsePermission", resourceCulture);
        internal static string DateOverload => ResourceManager.GetString("DateOverload", resourceCulture);
        internal static string SpeedUnitKnots => ResourceManager.GetString("SpeedUnitKnots", resourceCulture);
        internal static string SpeedUnitKmh => ResourceManager.GetString("SpeedUnitKmh", resourceCulture);
        internal static string SpeedUnitMetresPerSecond => ResourceManager.GetString("SpeedUnitMetresPerSecond", resourceCulture);
    }
}
