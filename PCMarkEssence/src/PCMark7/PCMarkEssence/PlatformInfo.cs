/*
 * Maps the running Windows version and architecture to one of the platform name constants. The
 * first call works out the name from Environment.OSVersion, calls Is64 to run a WMI query for the
 * architecture, and caches the result in a static field. Later calls return the cached name
 * without querying again.
 */
#define DISABLE_PCMARKESSENCE_WARNINGS

using System;
using System.Linq;
using System.Management;

namespace Minotec.PCMark7.PCMarkEssence
{
    public class PlatformInfo
    {
        /// <summary>
        /// GetPlatformName never returns Platform_Auto; it yields one of the other seven.
        /// </summary>
        public const string Platform_Auto              = "auto";
        public const string Platform_Legacy            = "legacy";
        public const string Platform_WindowsVista      = "windowsvista";
        public const string Platform_WindowsVistaX64   = "windowsvistax64";
        public const string Platform_Windows7          = "windows7";
        public const string Platform_Windows7X64       = "windows7x64";
        public const string Platform_Future            = "future";
        public const string Platform_FutureX64         = "futurex64";

        /// <summary>
        /// Null until the first GetPlatformName call, then fixed for the life of the process.
        /// </summary>
        private static string m_PlatformName;

        /// <summary>
        /// Versions below 6 give "legacy" without a WMI query. For example, 6.1 on 64-bit gives
        /// "windows7x64". Version 6.2 or anything else at 6 or above that is not 6.0 or 6.1 gives
        /// "future" or "futurex64".
        /// </summary>
        public static String GetPlatformName()
        {
            if (m_PlatformName == null)
            {
                OperatingSystem os = System.Environment.OSVersion;
                Version v = os.Version;

                if (v.Major < 6)
                {
                    m_PlatformName = Platform_Legacy;
                }
                else if ((v.Major == 6) && (v.Minor == 0))
                {
                    m_PlatformName = Is64() ? Platform_WindowsVistaX64 : Platform_WindowsVista;
                }
                else if ((v.Major == 6) && (v.Minor == 1))
                {
                    m_PlatformName = Is64() ? Platform_Windows7X64 : Platform_Windows7;
                }
                else
                {
                    m_PlatformName = Is64() ? Platform_FutureX64 : Platform_Future;
                }
            }
            return m_PlatformName;
        }

        /// <summary>
        /// Returns true as soon as any object in the result has an OSArchitecture whose text is
        /// exactly "64-bit"; otherwise false. Exceptions from the WMI connection or query are not
        /// caught.
        /// </summary>
        private static Boolean Is64()
        {
            ConnectionOptions mConnOptions = new ConnectionOptions();
            ManagementScope mMs = new ManagementScope(@"\\localhost", mConnOptions);

            ObjectQuery mObjectQuery = new ObjectQuery("select OSArchitecture from Win32_OperatingSystem");

            using (ManagementObjectSearcher mObjSearcher = new ManagementObjectSearcher(mMs, mObjectQuery))
            using (ManagementObjectCollection osList = mObjSearcher.Get())
            {
                foreach (ManagementObject mObject in osList)
                {
                    if (mObject["OSArchitecture"].ToString() == "64-bit")
                    {
                        return true;
                    }
                }
            }

            return false;

        }    
    }
}
