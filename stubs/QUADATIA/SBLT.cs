// Stand-in for the maker's QUADATIA.Basic library: the name of the BLH (latitude, longitude, height) format.
namespace QUADATIA.Basic
{
    public static class SBLT
    {
        public const string BLH = "BLH";
    }
}
