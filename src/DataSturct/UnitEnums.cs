/*
 * Unit choices for coordinates, speed, distance and area, plus the angle formats and
 * latitude/longitude kinds used by coordinate text boxes.
 */
namespace TelveVik.DataSturct
{
    public enum CoordUnits { typeD, typeDM, typeDMS }
    public enum SpeedUnits { kmh, Kn, ms }
    public enum DistanceUnits { m, km, nm }
    public enum AreaUnits { m2, km2, nm2 }
}

namespace TelveVik.Controls
{
    public enum UnitFormat { typeD, typeDM, typeDMS }
    public enum AngleFormat { None = 0, Latitude, Longitude }
}
