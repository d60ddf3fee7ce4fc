// Stand-in for the maker's winmm wrapper (System.Runtime.InteropServices.APIs.APIsWinmm):
// the system volume is remembered per device; nothing native is called.
using System.Collections.Generic;

namespace System.Runtime.InteropServices.APIs
{
    public static class APIsWinmm
    {
        private static readonly Dictionary<int, int> volumes = new Dictionary<int, int>();

        public static void SetVolume(int device, int volume)
        {
            lock (volumes) volumes[device] = volume;
        }
    }
}
