/*
 * Holds one ruler tick: Kind picks the drawn line length and whether a label appears, Position is
 * its pixel row from the ruler top, and Value is its ruler value.
 */
namespace TelveVik.Controls
{
    public partial class HeightEdit
    {
        /// <summary>
        /// 标尺刻度类型
        /// </summary>
        private enum RulerTickKind
        {
            Major = 0,
            Minor = 1,
            Half = 2
        }

        /// <summary>
        /// 标尺刻度
        /// </summary>
        private struct RulerTick
        {
            public HeightEdit.RulerTickKind Kind;

            public int Position;

            public double Value;
        }
    }
}
