/*
 * Holds roll, pitch and heave values and combines them with a sensor's head, starboard and height
 * offsets into a corrected heave.
 */
using System;

namespace TelveVik.FunctionClass
{
    public class HeaveCorrect
    {
        #region 自定义姿态参数

        #region 横浪值

        public double Roll;

        #endregion

        #region 纵摇值

        public double Pitch;

        #endregion

        #region 升沉值

        public double Heave;

        #endregion

        #endregion

        #region 实时矫正值

        /// <summary>
        /// Adds an offset-dependent term to Heave. Math.Sin and Math.Cos take radians, so Roll and
        /// Pitch must be in radians. With both at 0 every term vanishes and the result is Heave.
        /// </summary>
        public double Correct(double HeadOffset, double StarboardOffset, double HeightOffset)
        {
            double RTCorrect = HeadOffset*Math.Sin(Pitch) - StarboardOffset*Math.Sin(Roll)*Math.Cos(Pitch)
                             - HeightOffset*(Math.Cos(Pitch)*Math.Cos(Roll) - 1);
            return Heave + RTCorrect;
        }

        #endregion
    }
}
