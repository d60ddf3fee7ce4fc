/*
 * Holds auto-online settings, defaulting Gate to 0.9 and auto-online to off.
 */
namespace TelveVik.DataSturct
{
    public class AutoOnLineParams
    {
        public double Gate;
        public bool IsAutoOnLine;
        public AutoOnLineParams()
        {
            this.Gate = 0.9;
            this.IsAutoOnLine = false;
        }
    }
}
