/*
 * Works out a platform name for the running Windows version and caches it in a static field.
 * GetPlatformName chooses by the OS major and minor version. For version 6 and later it also asks
 * IsOperatingSystem64Bit, which runs a WMI query, to pick between two names.
 */
using System;
using System.Windows.Forms;
using System.Management;
using BenchmarkClient;

namespace Minotec.PCMark7.PCMarkEssence {
    public class PlatformInfo {
        public const string Platform_Auto       = "auto";
        public const string Platform_Legacy     = "legacy";
        public const string Platform_WindowsVista  = "windowsvista";
        public const string Platform_WindowsVistaX64 = "windowsvistax64";
        public const string Platform_Windows7   = "windows7";
        public const string Platform_Windows7X64 = "windows7x64";
        public const string Platform_Future     = "future";
        public const string Platform_FutureX64  = "futurex64";

        /// <summary>
        /// Null until the first call to GetPlatformName. Access is not locked, so two threads
        /// making the first call at the same time may both compute and store the name.
        /// </summary>
        static string platformName;

        public static string GetPlatformName() {
            if (platformName == null) {
                // Workaround for .Net Framework 4 Client Profile
                OperatingSystem os = Environment.OSVersion;
                Version ver = os.Version;
                
                // Major versions below 6 get one name with no bitness check. Versions 6.0 and 6.1
                // each choose between two fixed names, and any higher version, such as 6.2 or
                // 10.0, falls to the last branch. For example, a 64-bit 6.1 system yields
                // DecodeAt22710Len22 and a 32-bit one yields DecodeAt22710Len16.
                if (ver.Major < 6)
                    platformName = StringTable.DecodeAt31410Len12();
                else if (ver.Major == 6 && ver.Minor == 0) {
                    platformName = IsOperatingSystem64Bit() ? StringTable.DecodeAt30736Len30() : StringTable.DecodeAt30736Len24();
                } else if (ver.Major == 6 && ver.Minor == 1) {
                    platformName = IsOperatingSystem64Bit() ? StringTable.DecodeAt22710Len22() : StringTable.DecodeAt22710Len16();
                } else {
                    platformName = IsOperatingSystem64Bit() ? StringTable.DecodeAt30082Len18() : StringTable.DecodeAt1298Len12();
                }
            }
            return platformName;
        }

        /// <summary>
        /// Returns true at the first WMI result whose named property, converted to text, equals the
        /// StringTable value, and false when none matches or the query returns nothing. A result
        /// where that property is null makes ToString throw.
        /// </summary>
        static bool IsOperatingSystem64Bit() {
            ConnectionOptions options = new ConnectionOptions();
            ManagementScope scope = new ManagementScope(StringTable.DecodeAt29680Len22(), options);
            ObjectQuery query = new ObjectQuery(StringTable.DecodeAt29376Len96());
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, query))
            using (ManagementObjectCollection results = searcher.Get()) {
                foreach (ManagementObject item in results) {
                    if (item[StringTable.DecodeAt27716Len28()].ToString() == StringTable.DecodeAt27258Len12()) {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
