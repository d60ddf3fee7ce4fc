/*
 * Looks up interface text by number: id 12 reads the resource key "Language_12" in
 * resourceCulture.
 */
namespace TelveVik.Properties
{
    internal partial class Resources
    {
        /// <summary>
        /// 按编号取的界面文字
        /// </summary>
        internal static class Language
        {
            internal static string Translate(int id)
            {
                return ResourceManager.GetString("Language_" + id, resourceCulture);
            }
        }
    }
}
