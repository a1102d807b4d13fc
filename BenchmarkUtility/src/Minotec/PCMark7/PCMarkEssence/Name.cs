/*
 * Holds fixed display strings: the base product name, version and report locale, a per-edition
 * name table used to build the full product name, and the names of individual tests and scores.
 * Every member except EditionNames is a compile-time constant. The only logic is the dictionary
 * lookup in BuildName, which reads EditionNames and wraps the result in two StringTable pieces.
 */
using System.Collections.Generic;
using BenchmarkClient;

namespace Minotec.PCMark7.PCMarkEssence
{
    /// <summary>
    /// Holds no instance state; every member is static or const, so callers use it by type name.
    /// </summary>
    public class Name
    {
        // The name of the PCMark 7 base product.
        public const string BaseBuildName = "PCMark 7";

        // The version of this PCMark 7 build.
        public const string BuildVersion = "1.4." + DefaultBuildNumber;

        // The version of this PCMark 7 build. (Including "v")
        public const string BuildDisplayVersion = "v" + BuildVersion;

        // The default BuildNumber, needed for generating constant strings.
        private const string DefaultBuildNumber = "0";

        // The locale used in the HTML report.
        // Must be separated by underline,
        // otherwise HTML report link will be broken.
        public const string Locale = "en_US";

        /// <summary>
        /// Looks up the edition's name in EditionNames and puts it between two StringTable pieces.
        /// An edition with no entry in the dictionary makes the indexer throw KeyNotFoundException,
        /// so any new ProductEdition value needs an entry there before BuildName can be called with
        /// it.
        /// </summary>
        public static string BuildName(LicenseManager.ProductEdition edition)
        {
            return StringTable.DecodeAt6872Len18() + EditionNames[edition] + StringTable.DecodeAt1356Len30();
        }

        /// <summary>
        /// Maps each of the four editions handled here to its name text, filled once when the type
        /// is initialised. The field is public, static and not readonly, so any caller can replace
        /// or edit the dictionary and thereby change what BuildName returns on every later call.
        /// Dictionary does not synchronise concurrent writes.
        /// </summary>
        public static Dictionary<LicenseManager.ProductEdition, string> EditionNames = new Dictionary<LicenseManager.ProductEdition, string>
        {
            { LicenseManager.ProductEdition.Basic, StringTable.DecodeAt380Len10() },
            { LicenseManager.ProductEdition.Advanced, StringTable.DecodeAt21386Len16() },
            { LicenseManager.ProductEdition.Professional, StringTable.DecodeAt28Len24() },
            { LicenseManager.ProductEdition.Developer, StringTable.DecodeAt502Len18() },
        };


  
        /// <summary>
        /// Display names of individual workloads. As const strings they are copied into every
        /// assembly that references them at build time, so changing one text means rebuilding those
        /// callers too, or they keep showing the old text.
        /// </summary>
        public const string WebBrowsingAndDecrypting = "Web browsing and decrypting";
        public const string VideoPlaybackAndTranscoding = "Video playback and transcoding";
        public const string VideoPlayback = "Video playback";
        public const string VideoTranscodingDownscaling = "Video transcoding - downscaling";
        public const string VideoTranscodingHighQuality = "Video transcoding - high quality";
        public const string TextEditing = "Text editing";
        public const string DataDecrypting = "Data decrypting";
        public const string WebBrowsing2Tabs = "Web browsing with 3 tabs";
        public const string WebBrowsing2x3Tabs = "Web browsing with 2x3 tabs";
        public const string WebBrowsingEntertainment1 = "Web browsing 1";
        public const string WebBrowsingEntertainment2 = "Web browsing 2";
        public const string WebBrowsingProductivity = "Web browsing";
        public const string DirectX9 = "Graphics - DirectX 9";
        public const string DirectX10TextureFill = "Graphics - DirectX 10 - texture fill";
        public const string DirectX10ColorFill = "Graphics - DirectX 10 - color fill";
        public const string DirectX10Pom = "Graphics - DirectX 10 - POM";
        public const string DirectX10GpuCloth = "Graphics - DirectX 10 - GPU cloth";
        public const string DirectX10GpuParticles = "Graphics - DirectX 10 - GPU particles";
        public const string DirectX10PerlinNoise = "Graphics - DirectX 10 - Perlin noise";
        public const string ImageManipulation = "Image manipulation";
        public const string SystemStorageWindowsDefender = "System storage - Windows Defender";
        public const string SystemStorageImportingPictures = "System storage - importing pictures";
        public const string SystemStorageVideoEditing = "System storage - video editing";
        public const string SystemStorageAddingMusic = "System storage - adding music";
        public const string SystemStorageStartingApplications = "System storage - starting applications";
        public const string SystemStorageGaming = "System storage - gaming";
        public const string SystemStorageWindowsMediaCenter = "System storage - Windows Media Center";
        public const string SecondaryStorageWindowsDefender = "Secondary storage - Windows Defender";
        public const string SecondaryStorageImportingPictures = "Secondary storage - importing pictures";
        public const string SecondaryStorageVideoEditing = "Secondary storage - video editing";
        public const string SecondaryStorageAddingMusic = "Secondary storage - adding music";
        public const string SecondaryStorageStartingApplications = "Secondary storage - starting applications";
        public const string SecondaryStorageGaming = "Secondary storage - gaming";
        public const string SecondaryStorageWindowsMediaCenter = "Secondary storage - Windows Media Center";
        /// <summary>
        /// Display names of the overall score and its sub-scores. The raw storage entries are
        /// separate names beside the normal storage scores. The same const copying rule applies to
        /// them.
        /// </summary>
        public const string PCMarkScore = "PCMark score";
        public const string LightweightScore = "Lightweight score";
        public const string EntertainmentScore = "Entertainment score";
        public const string CreativityScore = "Creativity score";
        public const string ProductivityScore = "Productivity score";
        public const string ComputationScore = "Computation score";
        public const string SystemStorageScore = "System storage score";
        public const string SecondaryStorageScore = "Secondary storage score";
        public const string RawSystemStorageScore = "Raw system storage score";
        public const string RawSecondaryStorageScore = "Raw secondary storage score";
        


        
    }
}
