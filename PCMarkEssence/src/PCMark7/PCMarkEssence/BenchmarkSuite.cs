/*
 * Gives each benchmark suite its XML definition and its list of workload set names. A predefined
 * suite does not load its definition when it is constructed. Each read of Definition calls
 * LoadSuite, which first reads the suite's file from the suites.dat archive and, if that throws,
 * parses the same relative path as a plain file under the data directory. A Custom suite holds
 * whatever element the caller assigns and can never be loaded by type. The static m_SuiteSets
 * table is indexed by suite type, so the set names do not depend on any loaded definition.
 */
#define DISABLE_PCMARKESSENCE_WARNINGS

using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;
using Minotec.BenchmarkUtility;

namespace Minotec.PCMark7.PCMarkEssence
{
	public class BenchmarkSuite
	{
        /// <summary>
        /// Custom is the only value without an entry in m_SuiteFiles or m_SuiteSets, so LoadSuite
        /// throws for it on purpose, and Sets(SuiteType.Custom) throws KeyNotFoundException from
        /// the dictionary indexer.
        /// </summary>
        public enum SuiteType { PCMark, Lightweight, Productivity, Entertainment, Creativity, Computation, SystemStorage, SecondaryStorage, Custom };

        /// <summary>
        /// Three strings kept exactly as passed, with no checks. Adding the same name twice stores
        /// two entries, because m_Settings is a plain list.
        /// </summary>
        private class BenchmarkSuiteSetting
        {
            public string m_Name;
            public string m_Value;
            public string m_ValueNum;

            public BenchmarkSuiteSetting(string name, string value, string valueNum)
            {
                m_Name = name;
                m_Value = value;
                m_ValueNum = valueNum;
            }
        }



        /// <summary>
        /// Set once in the constructor. It decides whether Definition is loaded on read or may be
        /// assigned by the caller.
        /// </summary>
        private SuiteType                                   m_Type;
        /// <summary>
        /// For Custom this starts as an empty "benchmark" element. For predefined types it stays
        /// null until the first Definition read, and each later read replaces it with a freshly
        /// parsed element.
        /// </summary>
        private XElement                                    m_Definition;
        /// <summary>
        /// Created on first use through the ArchiveReader property; never touch this field
        /// directly, or the archive file will not have been registered.
        /// </summary>
        private IArchiveReader                              m_ArchiveReader;

        /// <summary>
        /// U+FEFF is the byte order mark and U+FFFE is its byte-swapped form.
        /// Encoding.UTF8.GetString keeps a leading BOM as a character, so these are trimmed off the
        /// decoded text before XElement.Parse sees it.
        /// </summary>
        private static char[] m_Boms = new char[] { '\uFEFF', '\uFFFE' };

        /// <summary>
        /// Only Custom gets a definition here. Predefined suites cost nothing until Definition is
        /// read, and an unreadable suite file only fails at that point.
        /// </summary>
        public BenchmarkSuite(SuiteType suiteType)
	    {
            m_Type = suiteType;

            if (m_Type == SuiteType.Custom)
            {
                m_Definition = new XElement("benchmark");
            }
    	}
		
		/// <summary>
		/// For predefined suites every get reparses the file, so changes made to an element
		/// returned earlier are not seen by the next read. If both the archive and the plain-file
		/// load fail, the exception escapes from this getter.
		/// </summary>
		public System.Xml.Linq.XElement Definition
		{
			get
			{
				if(m_Type != SuiteType.Custom)
				{
					LoadSuite(m_Type);
				}

                return m_Definition;
			}
			// Only Custom may be assigned. Null is not rejected, and a later get then returns
			// null.
			set
			{
                if (m_Type != SuiteType.Custom)
                {
				    throw new Exception("Can not change the definition of a predefined suite.");
                }

                m_Definition = value;
			}
		}

        /// <summary>
        /// Appends to m_Settings in call order; nothing is merged or replaced.
        /// </summary>
        public void AddSetting(string name, string value, string valueNum)
        {
            m_Settings.Add(new BenchmarkSuiteSetting(name, value, valueNum));
        }

        /// <summary>
        /// The first access creates the reader and registers suites.dat from the data directory.
        /// Later accesses reuse that same reader, so the archive is added only once per suite
        /// object.
        /// </summary>
        private IArchiveReader ArchiveReader
        {
            get
            {
                if (m_ArchiveReader == null)
                {
                    m_ArchiveReader = BenchmarkUtilityFactory.CreateArchiveReader();
                    m_ArchiveReader.AddArchiveFile(PathManager.GetDataPath("suites.dat"));
                }
                return m_ArchiveReader;
            }
        }

        /// <summary>
        /// Archive-relative paths, one per predefined type. LoadSuite also passes the same string
        /// to PathManager.GetDataPath for the plain-file fallback, so the loose copy must sit at
        /// the same relative location.
        /// </summary>
        private  Dictionary<SuiteType, string>              m_SuiteFiles 
                                                                    = new Dictionary<SuiteType, string>() 
                                                                    {
                                                                        { SuiteType.PCMark,            @"suites\pcmark_suite.xml" },
                                                                        { SuiteType.Lightweight,       @"suites\lightweight_suite.xml" },
                                                                        { SuiteType.Productivity,      @"suites\productivity_suite.xml" },
                                                                        { SuiteType.Entertainment,     @"suites\entertainment_suite.xml" },
                                                                        { SuiteType.Creativity,        @"suites\creativity_suite.xml" },
                                                                        { SuiteType.Computation,       @"suites\computation_suite.xml" },
                                                                        { SuiteType.SystemStorage,     @"suites\system_storage_suite.xml" },
                                                                        { SuiteType.SecondaryStorage,  @"suites\secondary_storage_suite.xml" }
                                                                    };

        /// <summary>
        /// Filled only by AddSetting and starts empty for every suite object.
        /// </summary>
        private List<BenchmarkSuiteSetting>                 m_Settings 
                                                                    = new List<BenchmarkSuiteSetting>();

		/// <summary>
		/// For example, SuiteType.Creativity reads "suites\creativity_suite.xml" from the archive,
		/// decodes it as UTF-8, strips any BOM and parses it. Only if one of those steps throws
		/// does it load the same path from disk.
		/// </summary>
		private void LoadSuite(SuiteType suiteType)
		{
            if (suiteType != SuiteType.Custom)
            {
                try
                {
                    // ReadFileBytes goes through the lazily built reader, so the first suite load
                    // also opens the archive.
                    byte[] rawBytes = ArchiveReader.ReadFileBytes(m_SuiteFiles[suiteType]);
                    string content = Encoding.UTF8.GetString(rawBytes).TrimStart(m_Boms);
                    m_Definition = XElement.Parse(content);
                }
                catch (Exception)
                {
                    // Any exception lands here, whether the archive entry is missing or the
                    // archived XML is malformed. An exception thrown by this fallback is not
                    // caught and reaches the caller of Definition.
                    m_Definition = XElement.Load(PathManager.GetDataPath(m_SuiteFiles[suiteType]));
                }
            }
            else
            {
                // Custom suites have no file, so their definition can only come from the
                // Definition setter.
                throw new Exception("Can not load custom suite by suite type");
            }
		}

        /// <summary>
        /// Uses the suite's own type, so a Custom suite throws KeyNotFoundException here as well.
        /// </summary>
        public IEnumerable<string> Sets()
        {
            return Sets(m_Type);
        }

        /// <summary>
        /// The same workload can belong to several suites. For example, Name.ImageManipulation is
        /// in PCMark, Lightweight, Creativity and Computation. SystemStorage and SecondaryStorage
        /// list their seven workloads in matching order. The field is public and mutable, and Sets
        /// returns these list objects themselves, so a change made through one reaches every later
        /// caller.
        /// </summary>
        public static Dictionary<SuiteType, List<string>>   m_SuiteSets
                                                                    = new Dictionary<SuiteType, List<string>>()
                                                                    {
                                                                        { SuiteType.PCMark,        new List<string> 
                                                                                                        {   Name.VideoPlaybackAndTranscoding, 
                                                                                                            Name.SystemStorageGaming,
                                                                                                            Name.DirectX9,
                                                                                                            Name.ImageManipulation,
                                                                                                            Name.SystemStorageImportingPictures, 
                                                                                                            Name.WebBrowsingAndDecrypting,
                                                                                                            Name.SystemStorageWindowsDefender
                                                                                                        }},
                                                                        { SuiteType.Lightweight,   new List<string> 
                                                                                                        {   Name.WebBrowsing2Tabs, 
                                                                                                            Name.SystemStorageAddingMusic,
                                                                                                            Name.ImageManipulation,
                                                                                                            Name.SystemStorageImportingPictures, 
                                                                                                            Name.TextEditing,
                                                                                                            Name.SystemStorageStartingApplications
                                                                                                        }},
                                                                        { SuiteType.Productivity,  new List<string> 
                                                                                                        {   Name.WebBrowsingAndDecrypting,
                                                                                                            Name.SystemStorageWindowsDefender,
                                                                                                            Name.TextEditing,
                                                                                                            Name.SystemStorageStartingApplications
                                                                                                        }},
                                                                        { SuiteType.Entertainment, new List<string> 
                                                                                                        {   Name.VideoPlaybackAndTranscoding, 
                                                                                                            Name.SystemStorageGaming,
                                                                                                            Name.SystemStorageAddingMusic,
                                                                                                            Name.DirectX9,
                                                                                                            Name.DirectX10TextureFill,
                                                                                                            Name.DirectX10ColorFill,
                                                                                                            Name.DirectX10Pom,
                                                                                                            Name.DirectX10GpuCloth,
                                                                                                            Name.DirectX10GpuParticles,
                                                                                                            Name.DirectX10PerlinNoise,
                                                                                                            Name.WebBrowsing2x3Tabs
                                                                                                        }},
                                                                        { SuiteType.Creativity,    new List<string> 
                                                                                                        {   Name.ImageManipulation,
                                                                                                            Name.SystemStorageImportingPictures, 
                                                                                                            Name.VideoTranscodingHighQuality,
                                                                                                            Name.SystemStorageVideoEditing
                                                                                                        }},
                                                                        { SuiteType.Computation,   new List<string> 
                                                                                                        {   Name.VideoTranscodingDownscaling,
                                                                                                            Name.VideoTranscodingHighQuality,
                                                                                                            Name.ImageManipulation
                                                                                                        }},
                                                                        { SuiteType.SystemStorage, new List<string> 
                                                                                                        {   Name.SystemStorageWindowsDefender,
                                                                                                            Name.SystemStorageImportingPictures, 
                                                                                                            Name.SystemStorageVideoEditing,
                                                                                                            Name.SystemStorageWindowsMediaCenter,
                                                                                                            Name.SystemStorageAddingMusic, 
                                                                                                            Name.SystemStorageStartingApplications,
                                                                                                            Name.SystemStorageGaming
                                                                                                        }},
                                                                        { SuiteType.SecondaryStorage,  new List<string> 
                                                                                                        {   Name.SecondaryStorageWindowsDefender,
                                                                                                            Name.SecondaryStorageImportingPictures, 
                                                                                                            Name.SecondaryStorageVideoEditing,
                                                                                                            Name.SecondaryStorageWindowsMediaCenter,
                                                                                                            Name.SecondaryStorageAddingMusic, 
                                                                                                            Name.SecondaryStorageStartingApplications,
                                                                                                            Name.SecondaryStorageGaming
                                                                                                        }}
                                                                    };

        /// <summary>
        /// Returns the stored list for the type in its declared order. An unknown type or Custom
        /// throws KeyNotFoundException.
        /// </summary>
        public static IEnumerable<string> Sets(SuiteType suiteType)
        {
            return m_SuiteSets[suiteType];
        }


    }
}
