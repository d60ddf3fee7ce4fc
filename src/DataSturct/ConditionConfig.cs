/*
 * Groups thirty-one ConditionPara entries into one configuration object, one per survey value such
 * as fix quality, coordinates, depths, attitude and sound speed. The constructor gives every field
 * its own new ConditionPara, so no entry starts unset. Reset walks the same fields and clears only
 * their isShow flag, leaving the rest of each entry as it was. The object must be constructed
 * before Reset is called. A field added to the class has to be added to both methods, or it will
 * be left unset or never hidden.
 */
namespace TelveVik.DataSturct
{
    /// <summary>
    /// 在线条件判断
    /// </summary>
    public class ConditionConfig
    {
        /// <summary>
        /// Each field is an independent entry, and the declaration order here is the same order
        /// that Reset and the constructor follow.
        /// </summary>
        public ConditionPara Status;//质量
        public ConditionPara StarNum;//卫星数
        public ConditionPara PDOP;//PDOP
        public ConditionPara Time;//时间
        public ConditionPara B;//纬度
        public ConditionPara L;//经度
        public ConditionPara H;//大地高
        public ConditionPara N;//平面对北坐标
        public ConditionPara E;//平面对东坐标
        public ConditionPara Height;//设计深度值
        public ConditionPara HighDepth;//回波水深
        public ConditionPara LowDepth;//单波束深度
        public ConditionPara VerticalDepth;//多波束深度
        public ConditionPara Heading;//航向
        public ConditionPara Speed;//航向航速显示
        public ConditionPara WaterLevel;//本题高
        public ConditionPara BottomElevation;//船心底高程
        public ConditionPara SurveyLine;//测线号
        public ConditionPara DataCollection;//测线采集点号
        public ConditionPara Marking;//标记点号
        public ConditionPara Roll;//姿态横摇
        public ConditionPara Pitch;//姿态纵摇
        public ConditionPara Heave;//升沉
        public ConditionPara Headings;//姿态航向
        public ConditionPara LOG;//计程仪
        public ConditionPara Draught;//船体吃水
        public ConditionPara DepthDiff;//船体与探头深度差
        public ConditionPara Temp;//探头温度
        public ConditionPara PingRate;//发射频率
        public ConditionPara SoundVolocity;//声速
        public ConditionPara SV;//表层声速
        /// <summary>
        /// Hides every entry by setting isShow to false one field at a time. It does not replace
        /// the ConditionPara objects, so any other values on each entry stay as they were. It
        /// relies on the constructor having filled all thirty-one fields first.
        /// </summary>
        public void Reset()
        {
            this.Status.isShow = false;
            this.StarNum.isShow = false;
            this.PDOP.isShow = false;
            this.Time.isShow = false;
            this.B.isShow = false;
            this.L.isShow = false;
            this.H.isShow = false;
            this.N.isShow = false;
            this.E.isShow = false;
            this.Height.isShow = false;
            this.HighDepth.isShow = false;
            this.LowDepth.isShow = false;
            this.VerticalDepth.isShow = false;
            this.Heading.isShow = false;
            this.Speed.isShow = false;
            this.WaterLevel.isShow = false;
            this.BottomElevation.isShow = false;
            this.SurveyLine.isShow = false;
            this.DataCollection.isShow = false;
            this.Marking.isShow = false;
            this.Roll.isShow = false;
            this.Pitch.isShow = false;
            this.Heave.isShow = false;
            this.Headings.isShow = false;
            this.LOG.isShow = false;
            this.Draught.isShow = false;
            this.DepthDiff.isShow = false;
            this.Temp.isShow = false;
            this.PingRate.isShow = false;
            this.SoundVolocity.isShow = false;
            this.SV.isShow =false;
        }
        /// <summary>
        /// Gives each of the thirty-one fields its own fresh ConditionPara, so no two entries share
        /// state and Reset can reach every field. Nothing here sets isShow, so it starts at
        /// whatever ConditionPara gives it by default.
        /// </summary>
        public ConditionConfig()
        {
            Status=new ConditionPara();
            StarNum = new ConditionPara();
            PDOP = new ConditionPara();
            Time = new ConditionPara();
            B = new ConditionPara();
            L = new ConditionPara();
            H = new ConditionPara();
            N = new ConditionPara();
            E = new ConditionPara();
            Height = new ConditionPara();
            HighDepth = new ConditionPara();
            LowDepth = new ConditionPara();
            VerticalDepth = new ConditionPara();
            Heading = new ConditionPara();
            Speed = new ConditionPara();
            WaterLevel = new ConditionPara();
            BottomElevation = new ConditionPara();
            SurveyLine = new ConditionPara();
            DataCollection = new ConditionPara();
            Marking = new ConditionPara();
            Roll = new ConditionPara();
            Pitch = new ConditionPara();
            Heave = new ConditionPara();
            Headings = new ConditionPara();
            LOG = new ConditionPara();
            Draught = new ConditionPara();
            DepthDiff = new ConditionPara();
            Temp = new ConditionPara();
            PingRate = new ConditionPara();
            SoundVolocity = new ConditionPara();
            SV=new ConditionPara();
        }
    }
}
