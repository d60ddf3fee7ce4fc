/*
 * Holds alarm switches and thresholds for shallow water, ship speed, sound velocity, record and
 * device errors, low memory, roll, pitch and heave, each as a public on/off flag beside a limit
 * value. Only the sound level property checks its input and acts on the system when set.
 */
using System.Runtime.InteropServices.APIs;

namespace TelveVik.DataSturct
{
    public class Alarms
    {
        #region 浅水警报

        public bool ShallowAlarm;
        public double ShallowLimit;

        #endregion


        #region 船速警报
        public bool SpeedAlarm;
        public double SpeedLimit;

        #endregion


        #region 声速警报
        public bool SVDAlarm;
        public double SVD;

        #endregion


        #region 记录错误警报和测量中设备错误警报
        public bool RecordErrorAlarm;
        public bool DeviceErrorAlarm;

        #endregion


        #region 内存不足警报
        public bool RAMAlarm;
        public int RAMLimit;
        #endregion


        #region 横摆角
        public bool RollAlarm;      //横摆角报警
        public float RollLimit;     //横摆角限制
        #endregion


        #region 纵摇角
        public bool PitchAlarm;     //纵摇角报警
        public float PitchLimit;    //纵摇角限制
        #endregion


        #region 升沉
        public bool HeaveAlarm;     //升沉角报警
        public float HeaveLimit;    //升沉角限制
        #endregion


        #region 声速最大值
        public bool SVMaxAlarm;     //声速最大值报警
        public float SVMaxLimit;    //声速最大值限制
        #endregion


        #region 声速最小值
        public bool SVMinAlarm;     //声速最小值报警
        public float SVMinLimit;    //声速最小值限制
        #endregion


        #region 控制报警声音
        public bool AlarmSound;     //是否取消声音报警
        /// <summary>
        /// Stays 0 until SoundSize is first assigned, because that setter is its only writer.
        /// </summary>
        private int Level;
        public int SoundSize
        {
            get { return Level; }
            // Clamps the input to 0..10 before storing it: -3 stores 0, 15 stores 10 and 7 stores
            // 7.
            set {
                if (value < 0)
                {
                    Level = 0;
                }
                else
                {
                    if (value > 10)
                    {
                        Level = 10;
                    }
                    else
                    {
                        Level = value;
                    }
                }
                // Runs on every assignment, even when the value was clamped or did not change; the
                // level is scaled by ten, so 10 passes 100 and 4 passes 40.
                APIsWinmm.SetVolume(0, Level * 10);
            }
        }
        #endregion
    }

}
