/*
 * Pairs any data object with a display name; ToString returns only the name, so the item renders
 * as that text.
 */
namespace TelveVik.DataSturct
{
    public class ComboxItem
    {
        public object Data;
        public string Name;
        public ComboxItem()
        {
            Name = "";
        }
        public ComboxItem(object data, string name)
        {
            Data = data;
            Name = name;
        }
        public override string ToString()
        {
            return Name;
        }
    }

}
