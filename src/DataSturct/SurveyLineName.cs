/*
 * Stores the naming options for survey lines: a head string, a numeric code with a counting
 * direction, and on/off flags for head, code and time.
 */
namespace TelveVik.DataSturct
{
    /// - <summary>
    /// 测线类
    /// </summary>
    public class SurveyLineName
    {
        public bool UseHead;
        public bool UseCode;
        public bool UseTime;
        public string Head;
        public int Code;
        public int Increase;//1 increase 0 decrease
        public SurveyLineName()
        {
            // By default all three flags are on, the head is S, and Code starts at 0.
            Head = "S";
            UseHead = true;
            UseCode = true;
            UseTime = true;
            Increase = 1;
        }
    }
}
