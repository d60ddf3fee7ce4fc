/*
 * Loads the wire_line image resource and casts it to Bitmap.
 */
namespace TelveVik.Properties
{
    internal partial class Resources
    {
        internal static global::System.Drawing.Bitmap wire_line => (global::System.Drawing.Bitmap)ResourceManager.GetObject("wire_line", resourceCulture);
    }
}
