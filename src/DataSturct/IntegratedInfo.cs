using System;

namespace TelveVik.DataSturct
{
    /// <summary>
    /// 船姿信息类
    /// </summary>
    public class IntegratedInfo : ICloneable
    {
        /// <summary>
        /// The constructor always sets this, and Clone depends on it being non-null.
        /// </summary>
        public CompassInfo CompassData;
        /// <summary>
        /// 对准状态
        /// </summary>
        public enum AlignStatus
        {
            /// <summary>
            /// 无效
            /// </summary>
            Invalid=0,
            /// <summary>
            /// 位置有效
            /// </summary>
            PositionValid=1,
            /// <summary>
            /// 速度有效
            /// </summary>
            VelocityValid=2,
            /// <summary>
            /// 姿态有效
            /// </summary>
            AttitudeValid=3,
            /// <summary>
            /// 航向有效
            /// </summary>
            HeadingValid=4
        }
        public AlignStatus AlignStatusQuality;
        /// <summary>
        /// 警告代码
        /// </summary>
        public enum WarningStatus
        {
            /// <summary>
            /// 无效
            /// </summary>
            Invalid = 0,
            /// <summary>
            /// GPS有效
            /// </summary>
            GPSValid=1,
            /// <summary>
            /// 车速有效
            /// </summary>
            CarValid=2,
            /// <summary>
            /// 陀螺仪有效
            /// </summary>
            GyroValid=3,
            /// <summary>
            /// 增强有效
            /// </summary>
            PlusValid=4
        }
        public WarningStatus Warning;
        /// <summary>
        /// 时间
        /// </summary>
        public DateTime Time;
        /// <summary>
        /// GPS周
        /// </summary>
        public int GpsWeek;
        /// <summary>
        /// GPS秒
        /// </summary>
        public double GpsTime;
        /// <summary>
        /// 纬度
        /// </summary>
        public double Latitude;
        /// <summary>
        /// 经度
        /// </summary>
        public double Longitude;
        /// <summary>
        /// 大地高 原始仪器的高程  高程值是正常高，还是大地高,在ellipsetype这里指定
        /// </summary>
        public double Heigh;
        /// <summary>
        /// 速度E
        /// </summary>
        public double Ve;
        /// <summary>
        /// 速度N
        /// </summary>
        public double Vn;
        /// <summary>
        /// 速度U
        /// </summary>
        public double Vu;
        /// <summary>
        /// 横摇
        /// </summary>
        public double Roll;
        /// <summary>
        /// 纵摇
        /// </summary>
        public double Pitch;
        /// <summary>
        /// 航向
        /// </summary>
        public double Heading;
        public int Nsv;
        /// <summary>
        /// 升沉
        /// </summary>
        public double Heave;
        /// <summary>
        /// 组合状态
        /// </summary>
        public enum IntegratedQuality
        {
            /// <summary>
            /// This numbering differs from GPSInfo.GPSQuality: Float is 2 here but 5 there, and
            /// OnlyIMU is 1 here but 7 there. Convert between the two by meaning, not by casting
            /// the number.
            /// </summary>
            Init=0,
            OnlyIMU=1,
            IntegratedFloat=2,
            IntegratedDGPS=3,
            IntegratedRTK=4,
            IntegratedSingle=5
        }
        /// <summary>
        /// 组合状态
        /// </summary>
        public IntegratedQuality GINSStatus;
        /// <summary>
        /// 里程计是否使用
        /// </summary>
        public enum OdoStatus
        {
            None,
            Normal
        }
        public OdoStatus VodoStatus;
        public enum GPSHeadingStatus
        {
            /// <summary>
            /// RTK is 3 and Float is 4 here, unlike GPSQuality (4 and 5). A numeric cast between
            /// the two would mislabel the fix.
            /// </summary>
            Invalid = 0,
            AutonomousPosition = 1,
            DGPS=2,
            RTK=3,
            Float=4
        }
        public GPSHeadingStatus GpsHeadingStatus;
        /// <summary>
        /// 速度置信度
        /// </summary>
        public enum VQuality
        {
            Invalid = 0,
            Doppler=1,
            DGPS=2,
            RTK=3,
            Float=4
        }
        public VQuality GPSVelStatus;
        public double Age;
        /// <summary>
        /// 质量有效性
        /// </summary>
        public enum RPHQuality
        {
            /// <summary>
            /// 无效
            /// </summary>
            Invalid = 0x0000,
            /// <summary>
            /// 横摇有效性
            /// </summary>
            RollValid = 0x0001,
            /// <summary>
            /// 纵摇有效性
            /// </summary>
            PitchValid = 0x0002,
            /// <summary>
            /// 升沉有效性
            /// </summary>
            HeaveValid = 0x0004,
        }
        /// <summary>
        /// 质量有效性
        /// </summary>
        public RPHQuality Quality;
        /// <summary>
        /// GPS适配器软件生成的时间戳
        /// </summary>
        public int Flag;
        /// <summary>
        /// 航向有效
        /// </summary>
        public bool HeadingValid;

        /// <summary>
        /// 将积分数据取数到纠偏用的数据结构中
        /// </summary>
        /// <returns></returns>
        public CompassInfo ToCompassInfo()
        {
            // The result is built from this object's own fields, not from CompassData. Heave,
            // position and velocity are not carried over.
            CompassInfo compass = new CompassInfo();
            compass.HeadingValid = HeadingValid;
            compass.Heading = Heading;
            compass.Roll = Roll;
            compass.Pitch = Pitch;
            // The cast keeps the numeric value, so it relies on RPHInfo.RPHQuality using the same
            // bit numbers. Roll is 1, pitch is 2 and heave is 4, so 3 means roll and pitch are
            // valid.
            compass.Quality = (RPHInfo.RPHQuality)Quality;
            compass.Time = Time;
            compass.Flag = Flag;
            return compass;
        }
        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public virtual object Clone()
        {
            // Every field must be listed here explicitly. A field added to the class and missed
            // here comes back at its default in the clone.
            IntegratedInfo info = new IntegratedInfo();
            info.Time = Time;
            info.Flag = Flag;
            info.Age = Age;
            info.AlignStatusQuality = AlignStatusQuality;
            info.GINSStatus = GINSStatus;
            info.GpsHeadingStatus = GpsHeadingStatus;
            info.GpsTime = GpsTime;
            info.GPSVelStatus = GPSVelStatus;
            info.GpsWeek = GpsWeek;
            info.Heading = Heading;
            info.Heigh = Heigh;
            info.Latitude = Latitude;
            info.Longitude = Longitude;
            info.Nsv = Nsv;
            info.Heave = Heave;
            info.Quality = Quality;
            info.Pitch = Pitch;
            info.Roll = Roll;
            info.Ve = Ve;
            info.Vn = Vn;
            info.Vu = Vu;
            info.Warning = Warning;
            info.VodoStatus = VodoStatus;
            info.HeadingValid = HeadingValid;
            // CompassData is cloned rather than shared, so edits to the clone's compass data leave
            // the source unchanged. This throws if CompassData was set to null after construction.
            info.CompassData = (CompassInfo)CompassData.Clone();
            return info;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public IntegratedInfo()
        {
            CompassData = new CompassInfo();
        }
    }
}
