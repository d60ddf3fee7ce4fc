/*
 * Reads and writes section/key values in one INI file by passing each call, with the path given at
 * construction, to the WinAPI profile-string wrappers.
 */
using System.Text;

using WindowsAPI;

namespace TelveVik.FunctionClass
{
    public class INIClass
    {
        string inipath;
    
        //Constructors
        public INIClass(string filePath) 
        { 
            inipath = filePath;
        }
    
        //写INI文件。
        public void WriteValue(string section,string key,string value)
        {
            WinAPI.WritePrivateProfileString(section,key,value,this.inipath);
        }

        //读INI文件。
        public string ReadString(string section, string key)
        {
            StringBuilder temp = new StringBuilder(500);
            // The 500 passed as the size matches the buffer's capacity. An absent key yields the
            // empty default string.
            WinAPI.GetPrivateProfileString(section, key, "",temp, 500,this.inipath);
            return temp.ToString();
        }
        /// <summary>
        /// Alias of the two-argument ReadString, with the same empty default.
        /// </summary>
        public string IniReadValue(string s, string k) { return ReadString(s, k); }
        public string ReadString(string section, string key, string def)
        {
            StringBuilder temp = new StringBuilder(500);
            WinAPI.GetPrivateProfileString(section, key, def, temp, 500, this.inipath);
            return temp.ToString();
        }
    }
}
