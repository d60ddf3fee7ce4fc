/*
 * Supplies messages for choosing, exporting and importing layouts. Each property name doubles as
 * its resource key, read from ResourceManager in resourceCulture, so renaming a property also
 * needs the resource renamed.
 */
namespace TelveVik.Properties
{
    // 界面布局设置（LayoutSetting）使用的提示文字
    internal partial class Resources
    {
        internal static string 请选择布局 => ResourceManager.GetString("请选择布局", resourceCulture);
        internal static string 操作成功 => ResourceManager.GetString("操作成功", resourceCulture);
        internal static string 导出布局失败 => ResourceManager.GetString("导出布局失败", resourceCulture);
        internal static string 导入布局成功 => ResourceManager.GetString("导入布局成功", resourceCulture);
        internal static string 导入布局失败 => ResourceManager.GetString("导入布局失败", resourceCulture);
    }
}
