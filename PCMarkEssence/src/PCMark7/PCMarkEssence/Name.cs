/*
 * Holds the product's fixed strings: the build name and version, a display name for each license
 * edition, and the names of benchmark workloads and scores. BenchmarkSuite builds its set lists
 * from the workload constants, so their text serves as the set identifier, and changing one
 * changes what those lists contain. These are const fields, so each assembly that uses them
 * compiles the value into itself and must be rebuilt to see a change.
 */
#define DISABLE_PCMARKESSENCE_WARNINGS

using System;
using System.Collections.Generic;
using System.Linq;
using Minotec.PCMark7.PCMarkEssence;

namespace Minotec.PCMark7.PCMarkEssence
{
    public class Name
    {
        /// <summary>
        /// The base name and display version are joined by BuildName. BuildVersion and
        /// BuildDisplayVersion are separate constants and must be kept in step by hand.
        /// </summary>
        public const string BaseBuildName = "PCMark 7";
        public const string BuildVersion = "1.4.0";
        public const string BuildDisplayVersion = "v1.4.0";
        public const string Locale = "en_US";

        /// <summary>
        /// For example, Professional yields "PCMark 7 Professional Edition v1.4.0". An edition
        /// value that is not one of the four EditionNames keys throws KeyNotFoundException.
        /// </summary>
        public static string BuildName(LicenseManager.ProductEdition edition)
        {
            return BaseBuildName + " " + EditionNames[edition] + " Edition " + BuildDisplayVersion;
        }


        ////////////////////////////////////////////////////////////////////////////////////////////

        public static Dictionary<LicenseManager.ProductEdition, string> EditionNames = 
                                            new Dictionary<LicenseManager.ProductEdition, string>()
                                            {
                                                { LicenseManager.ProductEdition.Basic,        "Basic" }, 
                                                { LicenseManager.ProductEdition.Advanced,     "Advanced" }, 
                                                { LicenseManager.ProductEdition.Professional, "Professional" },
                                                { LicenseManager.ProductEdition.Developer,    "Developer" } 
                                            };


        ////////////////////////////////////////////////////////////////////////////////////////////
        public const string WebBrowsingAndDecrypting                = "Web browsing and decrypting";
        /// <summary>
        /// A workload in both the PCMark and Entertainment set lists.
        /// </summary>
        public const string VideoPlaybackAndTranscoding             = "Video playback and transcoding";
        public const string VideoPlayback                           = "Video playback";
        public const string VideoTranscodingDownscaling             = "Video transcoding - downscaling";
        public const string VideoTranscodingHighQuality             = "Video transcoding - high quality";
        public const string TextEditing                             = "Text editing";
        public const string DataDecrypting                          = "Data decrypting";

        // Benches from Lightweight suite
        public const string WebBrowsing2Tabs                        = "Web browsing with 3 tabs";

        // Benches from Entertainment suite
        public const string WebBrowsing2x3Tabs                            = "Web browsing with 2x3 tabs";
        /// <summary>
        /// Two numbered entertainment browsing names, separate from WebBrowsing2x3Tabs, which is
        /// the one the Entertainment set list uses.
        /// </summary>
        public const string WebBrowsingEntertainment1               = "Web browsing 1";
        public const string WebBrowsingEntertainment2               = "Web browsing 2";

        public const string WebBrowsingProductivity                 = "Web browsing";

        /// <summary>
        /// Part of the PCMark and Entertainment sets. The DirectX 10 names below appear only in the
        /// Entertainment set.
        /// </summary>
        public const string DirectX9                                = "Graphics - DirectX 9";

        public const string DirectX10TextureFill                     = "Graphics - DirectX 10 - texture fill";
        public const string DirectX10ColorFill                       = "Graphics - DirectX 10 - color fill";
        public const string DirectX10Pom                             = "Graphics - DirectX 10 - POM";
        public const string DirectX10GpuCloth                        = "Graphics - DirectX 10 - GPU cloth";
        public const string DirectX10GpuParticles                    = "Graphics - DirectX 10 - GPU particles";
        public const string DirectX10PerlinNoise                     = "Graphics - DirectX 10 - Perlin noise";

        /// <summary>
        /// String is the same type as string, so this is an ordinary constant like its neighbours.
        /// </summary>
        public const String ImageManipulation                       = "Image manipulation";
        /// <summary>
        /// Each system storage name has a secondary storage counterpart below with the same suffix.
        /// The SystemStorage and SecondaryStorage suites list the two groups in the same order.
        /// </summary>
        public const string SystemStorageWindowsDefender            = "System storage - Windows Defender";
        public const string SystemStorageImportingPictures          = "System storage - importing pictures";
        public const string SystemStorageVideoEditing               = "System storage - video editing";
        public const string SystemStorageAddingMusic                = "System storage - adding music";
        public const string SystemStorageStartingApplications       = "System storage - starting applications";
        public const string SystemStorageGaming                     = "System storage - gaming";
        public const string SystemStorageWindowsMediaCenter         = "System storage - Windows Media Center";


        public const string SecondaryStorageWindowsDefender            = "Secondary storage - Windows Defender";
        public const string SecondaryStorageImportingPictures          = "Secondary storage - importing pictures";
        public const string SecondaryStorageVideoEditing               = "Secondary storage - video editing";
        public const string SecondaryStorageAddingMusic                = "Secondary storage - adding music";
        public const string SecondaryStorageStartingApplications       = "Secondary storage - starting applications";
        public const string SecondaryStorageGaming                     = "Secondary storage - gaming";
        public const string SecondaryStorageWindowsMediaCenter         = "Secondary storage - Windows Media Center";

        /// <summary>
        /// Score names, kept apart from the workload names used as set entries.
        /// </summary>
        public const string PCMarkScore                             = "PCMark score";
        public const string LightweightScore                        = "Lightweight score";
        public const string EntertainmentScore                      = "Entertainment score";
        public const string CreativityScore                         = "Creativity score";
        public const string ProductivityScore                       = "Productivity score";
        public const string ComputationScore                        = "Computation score";
        public const string SystemStorageScore                      = "System storage score";
        public const string SecondaryStorageScore                      = "Secondary storage score";
        /// <summary>
        /// The raw storage scores have names separate from the system and secondary storage scores
        /// above.
        /// </summary>
        public const string RawSystemStorageScore                   = "Raw system storage score";
        public const string RawSecondaryStorageScore                   = "Raw secondary storage score";

    }
}
