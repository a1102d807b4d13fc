/*
 * Builds the application-info part of a benchmark result document. A copy of the result XML gains
 * a container of info entries, each holding a name element and a value element. SetBenchmarkXml
 * must come first, because every other member works on that copy. Entries are appended in call
 * order and names may repeat, with every getter returning the first entry of a name. User settings
 * are entries with a prefixed name and times are entries with a formatted value. GetBenchmarkXml
 * adds the identifier entries, sorts all entries by name and returns the document, while added
 * files only go into a separate map.
 */
using Minotec.BenchmarkUtility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace BenchmarkClient
{
    internal partial class ApplicationInfoBuilder : IApplicationInfoBuilder
    {
        /// <summary>
        /// Maps a normalized display name to Path.Combine(basePath, fileName); a later file with
        /// the same normalized name replaces the earlier one.
        /// </summary>
        private Dictionary<string, string> m_Files = new Dictionary<string, string>();
        /// <summary>
        /// Null until SetBenchmarkXml is called.
        /// </summary>
        private XElement m_InfoXml;

        public void SetBenchmarkXml(XElement resultXml)
        {
            // XElement's copy constructor makes a deep copy, so later changes leave the caller's
            // element untouched.
            m_InfoXml = new XElement(resultXml);
        }

        public XElement GetBenchmarkXml()
        {
            // These calls also create the container when the result had none, so the Element
            // lookup below finds it. Each call to this method adds another install id and result
            // id.
            AddInfo(ApplicationInfoName.InstallId, Identifier.InstallId);
            AddInfo(ApplicationInfoName.ResultId, Identifier.RandomId);

            // The upgrade key is added only when the document does not already carry one, so an
            // existing key is kept as it is.
            var existingKeyHashes = m_InfoXml.Element(StringTable.ReadSegment203()).Elements(StringTable.ReadSegment204()).Where(info => info.Element(StringTable.DecodeAt10690Len8()).Value == ApplicationInfoName.UpgradeKey);
            if (existingKeyHashes.FirstOrDefault() == null)
            {
                AddInfo(ApplicationInfoName.UpgradeKey, Identifier.KeyHash);
            }
            // Sorting last puts the new entries in name order among the existing ones.
            SortInfos();
            return m_InfoXml;
        }

        // information
        public void AddInfo(string name, string value)
        {
            // The container is created on demand and inserted as the first child of the document.
            XElement applicationInfoXml = m_InfoXml.Element(StringTable.ReadSegment203());
            if (applicationInfoXml == null)
            {
                applicationInfoXml = new XElement(StringTable.ReadSegment203());
                m_InfoXml.AddFirst(applicationInfoXml);
            }

            // Appended with no check for an existing entry of that name, so names can repeat and
            // GetInfo sees the earliest one.
            XElement infoXml = new XElement(StringTable.ReadSegment204());
            applicationInfoXml.Add(infoXml);

            XElement nameXml  = new XElement(StringTable.DecodeAt10690Len8(), name);
            infoXml.Add(nameXml);
            
            XElement valueXml = new XElement(StringTable.DecodeAt22696Len10(), value);
            infoXml.Add(valueXml);
        }

        public void AddInfoXml(string name, string xmlString)
        {
            // If string contains xml, it should be added as xml
            try
            {
                // Parsing comes before any change, so text that isn't one well-formed element, an
                // empty string included, adds nothing and its exception is swallowed.
                XElement xmlInfo = XElement.Parse(xmlString);

                XElement applicationInfoXml = m_InfoXml.Element(StringTable.ReadSegment203());
                if (applicationInfoXml == null)
                {
                    applicationInfoXml = new XElement(StringTable.ReadSegment203());
                    m_InfoXml.AddFirst(applicationInfoXml);
                }

                XElement infoXml = new XElement(StringTable.ReadSegment204());
                XElement nameXml = new XElement(StringTable.DecodeAt10690Len8(), name);
                infoXml.Add(nameXml);

                // The value element holds the parsed element as a child rather than as text.
                XElement valueXml = new XElement(StringTable.DecodeAt22696Len10());
                valueXml.Add(xmlInfo);
                infoXml.Add(valueXml);

                applicationInfoXml.Add(infoXml);
            }
            catch(Exception)
            {
            }
        }

        public void AddTimeInfo(string name, DateTime time)
        {
            // Stored as text in a fixed format, which GetTimeInfo reads back with
            // DateTime.TryParse.
            AddInfo(name, time.ToString(StringTable.ReadSegment084()));
        }

        public void AddUserSetting(string name, string value)
        {
            // The prefix keeps user settings apart from other entries of the same name;
            // GetUserSetting adds the same prefix.
            AddInfo(StringTable.ReadSegment202() + name, value);
        }

        // files
        public void AddFile(string fileName, string basePath)
        {
            AddFile(fileName, basePath, null);
        }

        public void AddFile(string fileName, string basePath, string displayName)
        {
            // A null or empty display name falls back to the file name.
            if (displayName == null || displayName == "")
            {
                displayName = fileName;
            }

            displayName = displayName.Replace(StringTable.Ш(), "");
            displayName = displayName.Replace(StringTable.DecodeAt358Len2(), StringTable.Ц());
            displayName = displayName.Replace(StringTable.Ч(), StringTable.Ц());
            // The key is lowercased after the replacements, so display names that differ only in
            // case share one entry.
            displayName = displayName.ToLowerInvariant();

            m_Files[displayName] = System.IO.Path.Combine(basePath, fileName);
        }

        // simple settings
        public void AddSystemInfo(ISystemInfo systemInfo)
        {
            // Without a systemInfo, the four text entries are still written, with empty values.
            AddInfo(ApplicationInfoName.SystemCPU, systemInfo != null ? systemInfo.GetCPUName() : "");
            AddInfo(ApplicationInfoName.SystemGPU, systemInfo != null ? systemInfo.GetGPUName() : "");
            AddInfo(ApplicationInfoName.SystemOS, systemInfo != null ? systemInfo.GetOperatingSystem() : "");
            AddInfo(ApplicationInfoName.SystemMemory, systemInfo != null ? systemInfo.GetMemory().ToString(StringTable.DecodeAt502Len2()) : "");
            // Without a systemInfo, the empty string fails to parse in AddInfoXml, so no storage
            // entry is added.
            AddInfoXml(ApplicationInfoName.SystemStorage, systemInfo != null ? systemInfo.GetStorageInfo() : "");
        }

        public string GetInfo(string name)
        {
            // GetInfos returns null when there is no container and an empty sequence when nothing
            // matches; both cases give "".
            var infoXmls = GetInfos(name);
            if (infoXmls == null)
            {
                return "";
            }
            var infoXml = infoXmls.FirstOrDefault();
            if (infoXml == null)
            {
                return "";
            }
            // For an entry added by AddInfoXml this is the concatenated text of everything inside
            // the parsed XML.
            return infoXml.Value;
        }

        public XElement GetInfoXml(string name)
        {
            var infoXmls = GetInfos(name);
            if (infoXmls == null)
            {
                return null;
            }
            var infoXml = infoXmls.FirstOrDefault();
            if (infoXml == null)
            {
                return null;
            }
            // This is the value element itself; for AddInfoXml entries its child is the parsed
            // XML.
            return infoXml;
        }

        public string GetUserSetting(string name)
        {
            return GetInfo(StringTable.ReadSegment202() + name);
        }
        public DateTime? GetTimeInfo(string name)
        {
            string info = GetInfo(name);
            DateTime time;
            // A missing entry comes back from GetInfo as "", which TryParse rejects, so the result
            // is null.
            if (info != null && DateTime.TryParse(info, out time))
                return time;
            return null;
        }

        /// <summary>
        /// The value elements of every info with this name, in document order; null when there is
        /// no info container yet.
        /// </summary>
        private IEnumerable<XElement> GetInfos(string name)
        {
            XElement applicationInfoXml = m_InfoXml.Element(StringTable.ReadSegment203());
            if (applicationInfoXml == null)
            {
                return null;
            }
            return applicationInfoXml.Elements(StringTable.ReadSegment204())
                .Where(info => info.Element(StringTable.DecodeAt10690Len8()).Value == name)
                .Select(info => info.Element(StringTable.DecodeAt22696Len10()));
        }

        /// <summary>
        /// Orders the infos by name. The sort is stable, so infos of the same name keep their
        /// order and the first one added is still the one the Get methods return.
        /// </summary>
        private void SortInfos()
        {
            XElement applicationInfoXml = m_InfoXml.Element(StringTable.ReadSegment203());
            // Needs the container to exist, which GetBenchmarkXml ensures. Ordinal comparison
            // orders names by character code, so uppercase sorts before lowercase.
            List<XElement> infos = applicationInfoXml.Elements(StringTable.ReadSegment204())
                .OrderBy(info => info.Element(StringTable.DecodeAt10690Len8()).Value, StringComparer.Ordinal).ToList();
            // Removing the children and adding the sorted list back rewrites the container in the
            // new order.
            applicationInfoXml.RemoveNodes();
            applicationInfoXml.Add(infos);
        }
    }
}
