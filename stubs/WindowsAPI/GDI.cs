// Stand-in for the maker's Win32 wrapper (WindowsAPI): GDI colour helper.
namespace WindowsAPI
{
    public static class GDI
    {
        /// <summary>COLORREF of a colour: r | g &lt;&lt; 8 | b &lt;&lt; 16.</summary>
        public static int RGB(int r, int g, int b)
        {
            return r | (g << 8) | (b << 16);
        }
    }
}
