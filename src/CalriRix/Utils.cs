using System;
using System.Management;

namespace CalriRix
{
    internal static class Utils
    {
        public static int CInt(string s)
        {
            return Convert.ToInt32(s);
        }

        // The property's value, or null where the instance holds none.
        public static object getProp(ManagementObject obj, string name)
        {
            return obj.Properties[name].Value;
        }
    }
}
