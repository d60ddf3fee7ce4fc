/*
 * Holds DVR connection settings; the constructor starts the address, user and password as empty
 * strings, leaving the port zero.
 */
using System;

namespace TelveVik.DataSturct
{
    public class CamcraConfig
    {
        public string DVRIPAddress;
        public Int16 DVRPortNumber;
        public string DVRUserName;
        public string DVRPassword;

        public CamcraConfig()
        {
            DVRIPAddress = "";
            DVRUserName = "";
            DVRPassword = "";
        }

    }
}
