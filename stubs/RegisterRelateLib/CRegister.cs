// Stand-in for the licence dongle library (RegisterRelateLib.CRegister).
// No dongle is ever present: every check answers false, whatever the key, setting or date.
using System;

namespace RegisterRelateLib
{
    public static class CRegister
    {
        /// <summary>Edition number asked for (1 network, 2 standalone).</summary>
        public static int SoftNum = 2;

        public static bool CheckDog()
        {
            return false;
        }

        public static bool CheckDog(int module)
        {
            return false;
        }

        public static bool CheckDog(DateTime date)
        {
            return false;
        }

        public static bool IsNoLimit()
        {
            return false;
        }

        public static void ReduceTrialNum()
        {
        }

        public static int GetTrialNum()
        {
            return 0;
        }

        public static bool GetDogNumber(ref uint num)
        {
            num = 0;
            return false;
        }
    }
}
