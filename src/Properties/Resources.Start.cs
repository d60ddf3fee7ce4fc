/*
 * Startup resources split into images and strings. Each accessor looks up its key again on every
 * read, with resourceCulture.
 */
namespace TelveVik.Properties
{
    // 启动用的资源：启动画面图片、启动与加密狗提示、BaseMainFrm 的文字
    internal partial class Resources
    {
        /// <summary>
        /// GetObject gives null for a key that is not present, and the cast lets null through. A
        /// stored object that is not a Bitmap throws InvalidCastException.
        /// </summary>
        internal static System.Drawing.Bitmap jcDogWarn => (System.Drawing.Bitmap)ResourceManager.GetObject("jcDogWarn", resourceCulture);
        internal static System.Drawing.Bitmap dogwaiting => (System.Drawing.Bitmap)ResourceManager.GetObject("dogwaiting", resourceCulture);
        internal static System.Drawing.Bitmap uges_loaing_page => (System.Drawing.Bitmap)ResourceManager.GetObject("uges_loaing_page", resourceCulture);

        internal static string StartLoadConfig => ResourceManager.GetString("StartLoadConfig", resourceCulture);
        internal static string StartLoadDone => ResourceManager.GetString("StartLoadDone", resourceCulture);
        internal static string DogOfSoft1Found => ResourceManager.GetString("DogOfSoft1Found", resourceCulture);
        internal static string DogOfSoft2Found => ResourceManager.GetString("DogOfSoft2Found", resourceCulture);
        internal static string DogNotFound => ResourceManager.GetString("DogNotFound", resourceCulture);
        internal static string DogTimeout => ResourceManager.GetString("DogTimeout", resourceCulture);

        internal static string OpenLastProjectFailed => ResourceManager.GetString("OpenLastProjectFailed", resourceCulture);
        internal static string CreateProjectFailed => ResourceManager.GetString("CreateProjectFailed", resourceCulture);
        /// <summary>
        /// These two are methods rather than properties, so callers use parentheses, but the lookup
        /// is the same and a key that is not present gives null.
        /// </summary>
        internal static string SlsMLLiLCf() => ResourceManager.GetString("SlsMLLiLCf", resourceCulture);
        internal static string KlMMI3FVfb() => ResourceManager.GetString("KlMMI3FVfb", resourceCulture);
        internal static string ScreenResolutionTooLow => ResourceManager.GetString("ScreenResolutionTooLow", resourceCulture);
        internal static string WarningCaption => ResourceManager.GetString("WarningCaption", resourceCulture);
    }
}
