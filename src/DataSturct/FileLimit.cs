/*
 * Holds three on/off limits for recorded files (point count, file size and recording time) and two
 * numeric values. The size and time values are private and reachable only through properties that
 * coerce out-of-range input. The size starts at zero until first set.
 */
namespace TelveVik.DataSturct
{
    public class FileLimit
    {
        public bool IsMarkNum;          //测点数限制
        public bool IsFileSize;         //文件大小限制      
        public bool IsTimeLength;       //记录时长限制 
        private int LimitVal;           //文件大小(单位：KB）
        private double LimitTime;       //记录时长（单位小时）
        public FileLimit()
        {
            IsMarkNum = false;
            IsFileSize = false;
            IsTimeLength = false;
            // Starts at the same 1-hour value the setter falls back to for non-positive input.
            LimitTime = 1;

        }
        #region 文件大小限制数值
        public int LimitValue
        {
            get { return LimitVal; }
            // Clamps to 100..10000 KB: 50 stores 100, 20000 stores 10000 and 500 stores 500.
            set
            {
                if (value < 100)
                {
                    LimitVal = 100;
                }
                else
                {
                    if (value > 10000)
                    {
                        LimitVal = 10000;

                    }
                    else
                    {
                        LimitVal = value;
                    }
                }
            }
        }
        #endregion

        #region 记录时长（单位：小时0.5f）
        public double LimitTimeLength
        {
            get { return LimitTime; }
            // Zero or negative input resets to the 1-hour default rather than a minimum, so -2
            // stores 1 while 0.5 stores 0.5; anything above 1000 is capped at 1000.
            set
            {
                if (value <= 0)
                {
                    LimitTime = 1;
                }
                else
                {
                    if (value > 1000)
                    {
                        LimitTime = 1000;
                    }
                    else
                    {
                        LimitTime = value;
                    }

                }
            }

        }
        #endregion

    }
}
