/*
 * Represents one benchmark suite as an XML definition: either a predefined type loaded from a data
 * file, or a custom one whose element is supplied by the caller. For predefined types, every read
 * of Definition reparses the file named in m_File. It first tries the data archive, opened lazily
 * through ArchiveReader, and falls back to the plain data directory if that fails for any reason.
 * The static m_SuiteSets table lists the set names of each predefined type and is read through
 * Sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Windows.Forms;
using System.Security;
using Minotec.BenchmarkUtility;
using BenchmarkClient;

namespace Minotec.PCMark7.PCMarkEssence
{
    public class BenchmarkSuite
    {
        // Trim the byte order mark from the start of the definition text
        private static char[] trimCharList = { '\uFEFF', '\uFFFE' };

        // Enum for the predefined suites
        public enum SuiteType
        {
            /// <summary>
            /// Every type except Custom needs an entry in both m_SuiteSets and m_File, because Sets
            /// and Create look them up with the dictionary indexer, which throws for a missing key.
            /// </summary>
            PCMark, Lightweight, Productivity, Entertainment, Creativity, Computation,
            SystemStorage, SecondaryStorage, Custom
        }

        // Accessors for the sets in the predefined suites
        public static Dictionary<SuiteType, List<string>> m_SuiteSets = new Dictionary<SuiteType, List<string>>()
        {
            {SuiteType.PCMark,        new List<string>() {StringTable.SetName01(), StringTable.SetName02(), StringTable.SetName03(),
                                          StringTable.SetName04(), StringTable.SetName05(), StringTable.SetName06(), StringTable.SetName07()}},
            {SuiteType.Lightweight,   new List<string>() {StringTable.SetName08(), StringTable.SetName09(), StringTable.SetName04(),
                                          StringTable.SetName05(), StringTable.SetName10(), StringTable.SetName11() }},
            {SuiteType.Productivity,  new List<string>() {StringTable.SetName06(), StringTable.SetName07(), StringTable.SetName10(), StringTable.SetName11()} },
            {SuiteType.Entertainment, new List<string>() {StringTable.SetName01(), StringTable.SetName02(), StringTable.SetName09(),
                                          StringTable.SetName03(), StringTable.SetName12(), StringTable.SetName13(), StringTable.SetName14(),
                                          StringTable.SetName15(), StringTable.SetName16(), StringTable.SetName17(), StringTable.SetName18()}},
            {SuiteType.Creativity,    new List<string>() {StringTable.SetName04(), StringTable.SetName05(), StringTable.SetName19(), StringTable.SetName20() } },
            {SuiteType.Computation,   new List<string>() {StringTable.SetName21(), StringTable.SetName19(), StringTable.SetName04()} },
            {SuiteType.SystemStorage, new List<string>() {StringTable.SetName07(), StringTable.SetName05(), StringTable.SetName20(), StringTable.SetName22(),
                                          StringTable.SetName09(), StringTable.SetName11(), StringTable.SetName02()} },
            {SuiteType.SecondaryStorage, new List<string>() {StringTable.DecodeAt16246Len72(), StringTable.DecodeAt20000Len76(), StringTable.DecodeAt13472Len66(),
                                          StringTable.DecodeAt12152Len80(), StringTable.SetName23(), StringTable.SetName24(), StringTable.SetName25()}}
        };

        // Type of this suite
        private SuiteType m_Type;
        /// <summary>
        /// Null for a predefined suite until Definition is first read, and replaced on each later
        /// read.
        /// </summary>
        XElement m_BenchmarkDefinition;
        /// <summary>
        /// Opened on first use by the ArchiveReader property and reused for later reads by this
        /// instance.
        /// </summary>
        IArchiveReader m_ArchiveReader;

        // Files that contain the predefined suites' data
        private Dictionary<SuiteType, string> m_File = new Dictionary<SuiteType, string>()
        {
            { SuiteType.PCMark,           StringTable.DecodeAt18690Len46() },
            { SuiteType.Lightweight,      StringTable.DecodeAt17586Len56() },
            { SuiteType.Productivity,     StringTable.DecodeAt16188Len58() },
            { SuiteType.Entertainment,    StringTable.DecodeAt15042Len60() },
            { SuiteType.Creativity,       StringTable.DecodeAt13856Len54() },
            { SuiteType.Computation,      StringTable.DecodeAt12630Len56() },
            { SuiteType.SystemStorage,    StringTable.DecodeAt11440Len62() },
            { SuiteType.SecondaryStorage, StringTable.DecodeAt32982Len68() }    
        };

        /// <summary>
        /// Filled by AddSetting; each entry keeps the three strings as given.
        /// </summary>
        private List<SuiteSetting> m_Settings = new List<SuiteSetting>();

        /* Constructors */        
        public BenchmarkSuite(SuiteType suiteType)
        {
            m_Type = suiteType;

            // Only Custom gets an element up front: an empty suite element that the caller can
            // replace through the Definition setter.
            if (m_Type == SuiteType.Custom)
            {
                m_BenchmarkDefinition = new XElement(StringTable.SuiteTag());
            }
        }

        /* Accessors */
        public XElement Definition
        {
            get
            {
                // Each read reloads and reparses the file, so each read costs a file access, and
                // edits made to a previously returned element are lost.
                if (m_Type != SuiteType.Custom)
                    Create(m_Type);
                return m_BenchmarkDefinition;
            }
            set
            {
                // Only a custom suite's definition can be replaced; a predefined one would be
                // overwritten on the next read anyway.
                if (m_Type != SuiteType.Custom)
                    throw new Exception(StringTable.DecodeAt8798Len104());
                m_BenchmarkDefinition = value;
            }
        }

        /* Methods */
        public void AddSetting(string name, string value, string valueNum)
        {
            m_Settings.Add(new SuiteSetting(name, value, valueNum));
        }

        private IArchiveReader ArchiveReader
        {
            get
            {
                if (m_ArchiveReader == null)
                {
                    m_ArchiveReader = BenchmarkUtilityFactory.CreateArchiveReader();
                    // One archive file from the data path is registered when the reader is
                    // created; later reads by this instance reuse it.
                    m_ArchiveReader.AddArchiveFile(PathHelper.GetDataPath(StringTable.DecodeAt6732Len20()));
                }

                return m_ArchiveReader;
            }
        }

        // Reads a predefined suite definition
        private void Create(SuiteType suiteType)
        {
            if (suiteType != SuiteType.Custom)
            {
                // The archive read is tried first. Any exception, whether from opening the
                // archive, a missing entry or bad XML, switches to loading the same file name from
                // the data directory, and a failure there propagates to the caller. The decoded
                // text is trimmed of both byte-order-mark forms, since Encoding.UTF8.GetString
                // keeps a leading BOM as a character in front of the root element.
                try
                {
                    // first try to read the file from the archive
                    byte[] bytes = ArchiveReader.ReadFileBytes(m_File[suiteType]);

                    // convert the byte content to string and trim any irritating characters from the start
                    string content = System.Text.Encoding.UTF8.GetString(bytes).TrimStart(trimCharList);

                    // load the resulting string as XElement
                    m_BenchmarkDefinition = XElement.Parse(content);
                }
                catch (Exception)
                {
                    // on any exception, try to read from the data directory
                    m_BenchmarkDefinition = XElement.Load(PathHelper.GetDataPath(m_File[suiteType]));
                }
            }
            else
            {
                throw new Exception(StringTable.DecodeAt6348Len78());
            }
        }

        /* Suite sets */
        public IEnumerable<string> Sets()
        {
            return Sets(m_Type);
        }

        public static IEnumerable<string> Sets(SuiteType suiteType)
        {
            // Returns the shared list itself, not a copy, so a caller that casts and edits it
            // changes the table for every suite. Custom has no entry, so it throws
            // KeyNotFoundException.
            return m_SuiteSets[suiteType];
        }


        /* Suite settings */
        private class SuiteSetting
        {
            public string m_Name;
            public string m_Value;
            public string m_ValueNum;

            public SuiteSetting(string name, string value, string valueNum)
            {
                m_Name = name;
                m_Value = value;
                m_ValueNum = valueNum;
            }
        }

    }
}
