/*
 * Checks the night and day theme factories: the night GDI background is the Win32 colour of
 * RGB(30, 30, 30), with NightMode as its type, while the day theme uses white for both its GDI and
 * form backgrounds.
 */
using System.Drawing;
using TelveVik.Controls;
using Xunit;

namespace TelveVik.Tests
{
    public class ThemeStyleTests
    {
        [Fact]
        public void NightAndDayThemesGiveTheirColours()
        {
            var night = ThemeStyle.GetNightThemeStyle();
            Assert.Equal(ColorTranslator.ToWin32(Color.FromArgb(30, 30, 30)), night.GDI_Backgoundcolor);
            Assert.Equal(ThemeStyle.ThemeStyleMode.NightMode, night.Type);
            var day = ThemeStyle.GetDayThemeStyle();
            Assert.Equal(ColorTranslator.ToWin32(Color.White), day.GDI_Backgoundcolor);
            Assert.Equal(Color.White, day.FormBackgroundcolor);
        }
    }
}
