// Stand-in for UnityEngine.SystemInfo: describes this machine as the host reports it.
using System;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }

        public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }

        public static string deviceModel { get { return "PC"; } }
    }
}
