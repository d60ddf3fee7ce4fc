using System;
using QUADATIA.Register.DataValueObj;
using QUADATIA.HSurvey.DataProcess;
using QUADATIA.Common;
using QUADATIA.CoordSysTran;
using QUADATIA.Garmin;
using QUADATIA.HTGCollector.Globals;
using QUADATIA.PublicClass.FieldData;
using QUADATIA.Fieldata;
namespace TelveVik.FunctionClass
{
    public class PointNED
    {
        public int Code;
        public double North;
        public double East;
        public double Depth;
        public double X;
        public double Y;
        public DateTime Time;
        public PointNED() { }
    }

}
