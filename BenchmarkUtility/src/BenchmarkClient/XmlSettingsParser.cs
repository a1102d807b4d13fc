/*
 * Holds settings as an XElement whose child elements each pair a name with a value, and answers
 * lookups by name. A name may carry colon-separated platform tags, and a tagged entry for the
 * current platform is preferred to an untagged one. Typed getters convert the first match or
 * return a default, and the path getters resolve relative file names against folder paths held in
 * other settings. ToNormalizedString gives a text of all pairs that does not depend on their
 * order. SetXml or Settings must be called before any lookup.
 */
using System;
using System.IO;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Minotec.BenchmarkUtility;

namespace BenchmarkClient
{
    partial class XmlSettingsParser : Minotec.BenchmarkUtility.ISettingsParser
    {
        ///////////////////////////////////////////////////////////////////
        // Private data

        private XElement settingsElement = null;
        private string settingsText = null;

        ///////////////////////////////////////////////////////////////////
        // Public methods


        public XElement Settings
        {
            get { return settingsElement; }
            set { settingsElement = value; }
        }

        /// <summary>
        /// XElement.ToString gives indented XML; WorkloadController sends it line by line.
        /// </summary>
        public override string ToString()
        {
            return settingsElement.ToString();
        }
        public string ToNormalizedString()
        {
            // With no settings held, this gives an empty text rather than an exception.
            if (settingsElement == null)
            {
                return "";
            }

            SortedDictionary<string, string> nameValueMap = new SortedDictionary<string, string>();

            foreach (XElement setting in settingsElement.Elements())
            {
                // Pairs that lack either element, or whose name equals the string from
                // ReadSegment058, are left out. A later duplicate name overwrites an earlier one.
                if (setting.Element(StringTable.DecodeAt10690Len8()) != null &&
                    setting.Element(StringTable.DecodeAt10690Len8()).Value != StringTable.ReadSegment058() &&
                    setting.Element(StringTable.DecodeAt22696Len10()) != null)
                {
                    string name = normalizeValue(setting.Element(StringTable.DecodeAt10690Len8()).Value);
                    string val = normalizeValue(setting.Element(StringTable.DecodeAt22696Len10()).Value);

                    nameValueMap[name] = val;
                }
            }

            {
                StringBuilder normalized = new StringBuilder();

                // Keys come out sorted, so the text does not depend on the order of the elements
                // in the XML.
                foreach (string name in nameValueMap.Keys)
                {
                    normalized.Append(name);
                    normalized.Append(StringTable.ReadSegment059());
                    normalized.Append(nameValueMap[name]);
                    normalized.Append(StringTable.ReadSegment060());
                }

                return normalized.ToString();
            }
        }
        /// <summary>
        /// Leading and trailing white space go, and each inner run of white space becomes one
        /// space, so layout differences do not change the normalized text.
        /// </summary>
        private static string normalizeValue(string value)
        {
            // A null separator array splits on white space: "  a \t b " becomes "a b".
            return string.Join(" ", value.Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
        }
        public void SetXml(string xml)
        {
            // Replaces the settings held; malformed XML makes Parse throw.
            settingsElement = XElement.Parse(xml);
        }
        public string GetValue(string name, string defaultvalue)
        {
            var values = GetValues(name);

            // A setting without a value element casts to null, so it counts as absent here and the
            // default is returned.
            string value = values.FirstOrDefault();

            if (value != null)
            {
                return value;
            }

            return defaultvalue;
        }
        public string GetValue(string name)
        {
            return GetValue(name, "");
        }
        public IEnumerable<string> GetValues(string name)
        {
            char[] separators = { ':' };
            string platform = GlobalSettings.Platform.Id;
            // In the first pass, the part before the first colon must equal name and one of the
            // later parts must equal the current platform id. For example, "binary:win64" matches
            // "binary" when the platform id is "win64".
            var values = settingsElement.Elements()
                .Where(setting => setting.Element(StringTable.DecodeAt10690Len8()).Value.Split(separators).First() == name && setting.Element(StringTable.DecodeAt10690Len8()).Value.Split(separators).Skip(1).Contains(platform))
                .Select(setting => (string)setting.Element(StringTable.DecodeAt22696Len10()));

            // An exact match on the whole name counts only when no tagged entry matched. A tag for
            // another platform, as in "binary:linux", matches in neither pass.
            if (values.Count() == 0)
            {
                values = settingsElement.Elements()
                    .Where(setting => setting.Element(StringTable.DecodeAt10690Len8()).Value.Equals(name))
                    .Select(setting => (string)setting.Element(StringTable.DecodeAt22696Len10()));
            }            

            // The query is lazy: Count runs it once, and the caller's enumeration runs it again.
            return values;
        }
        public long GetLongValue(string name)
        {
            return GetLongValue(name, 0);
        }
        public long GetLongValue(string name, long defaultvalue)
        {
            string value = GetValue(name, null);

            if (value != null)
            {
                // Non-numeric text makes long.Parse throw instead of giving the default.
                return long.Parse(value);
            }

            return defaultvalue;
        }
        public double GetDoubleValue(string name)
        {
            return GetDoubleValue(name, 0.0);
        }
        public double GetDoubleValue(string name, double defaultvalue)
        {
            string value = GetValue(name, null);

            if (value != null)
            {
                double? val = ResultValueConversion.ParseToDouble(value);
                // Text that ParseToDouble cannot read gives the default.
                if (!val.HasValue)
                {
                    return defaultvalue;
                }
                return val.Value;
            }

            return defaultvalue;
        }
        public bool GetBoolValue(string name)
        {
            return GetBoolValue(name, false);
        }
        public bool GetBoolValue(string name, bool defaultvalue)
        {
            string value = GetValue(name, null);

            if (value != null)
            {
                long lvalue = 0;
                // Any integer counts: "0" is false and "2" is true. Other text must equal one of
                // two fixed strings, compared case-insensitively, or an exception naming the value
                // is thrown.
                if (long.TryParse(value, out lvalue))
                {
                    return lvalue != 0;
                }

                if (value.Equals(StringTable.ReadSegment054(), StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }

                if (value.Equals(StringTable.ReadSegment055(), StringComparison.InvariantCultureIgnoreCase))
                {
                    return false;
                }

                throw new Exception(StringTable.ReadSegment056() + value + StringTable.ReadSegment057());
            }

            return defaultvalue;
        }
        /// <summary>
        /// An empty value stays empty and a rooted path is returned as is; only a relative name is
        /// joined to the folder taken from another setting.
        /// </summary>
        public string GetDataFilePath(string name)
        {
            string filename = GetValue(name);

            // if it isn't empty, we have to try to make a filepath out of it
            if ((filename != "") && (!Path.IsPathRooted(filename)))
            {
                // combine it with the data folder path we have
                filename = Path.Combine(GetValue(StringTable.DecodeAt21402Len28()), filename);
            }

            return filename;
        }
        public string GetArchiveFilePath(string name)
        {
            string archivename = GetValue(StringTable.ReadSegment053());
            string propname = GetValue(name);

            // When an archive setting is present, the raw value is returned untouched; otherwise
            // it is resolved as a data file.
            if(archivename != "")
            {
                return propname;
            }
            return GetDataFilePath(name);            
        }
        /// <summary>
        /// Resolved like GetDataFilePath, but against a different folder setting.
        /// </summary>
        public string GetBinFilePath(string name)
        {
            string filename = GetValue(name);

            // if it isn't empty, we have to try to make a filepath out of it
            if ((filename != "") && (!Path.IsPathRooted(filename)))
            {
                // combine it with the bin folder path we have
                filename = Path.Combine(GetValue(StringTable.DecodeAt11670Len32()), filename);
            }

            return filename;
        }
        /// <summary>
        /// Even an empty name is joined, so it yields the temp folder itself.
        /// </summary>
        public string GetTempFilePath(string name)
        {
            string filename = GetValue(name);

            // always make temp path absolute (= relative to temp folder)
            if (!Path.IsPathRooted(filename))
            {
                // combine it with the temp folder path we have
                filename = Path.Combine(GetValue(StringTable.DecodeAt29878Len28()), filename);
            }

            return filename;
        }
        /// <summary>
        /// Each call with a relative name creates a new random-named folder under the temp folder
        /// and places the name inside it, so each call gets its own folder. A rooted name is
        /// returned without creating anything.
        /// </summary>
        public string GetUniqueTempFilePath(string name)
        {
            string filename = GetValue(name);

            // always make temp path absolute (= relative to temp folder)
            if (!Path.IsPathRooted(filename))
            {
                // combine it with the temp folder path we have
                string path = Path.Combine(GetValue(StringTable.DecodeAt29878Len28()), Path.GetRandomFileName());
                Directory.CreateDirectory(path);
                filename = Path.Combine(path, filename);
            }

            return filename;
        }
    }
}
