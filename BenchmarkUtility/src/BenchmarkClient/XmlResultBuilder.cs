using System;
using System.Collections.Generic;
using System.Linq;
using Minotec.BenchmarkUtility;
using System.Xml.Linq;

namespace BenchmarkClient
{
    /// <summary>
    /// XmlResultBuilder builds a PCMark7 Cmd standard result XML.
    /// </summary>
    internal partial class XmlResultBuilder : IResultBuilder
    {
        /// <summary>
        /// Initializes a new instance of the XmlResultBuilder class.
        /// </summary>
        public XmlResultBuilder()
        {
        }

        private System.Xml.Linq.XElement root;

        /// <summary>
        /// Builds benchmark result XML from existing XML.
        /// </summary>
        /// <param name="results">A result XML.</param>
        public void SetBenchmarkXml(System.Xml.Linq.XElement results)
        {
            root = results;
        }

        /// <summary>
        /// Gets the current result XML.
        /// </summary>
        /// <returns>
        /// The current result XML root element.
        /// </returns>
        public System.Xml.Linq.XElement GetBenchmarkXml()
        {
            return root;
        }


        /// <summary>
        /// Add a result in the form of a double.
        /// </summary>
        /// <param name="name">Name of result.</param>
        /// <param name="status">Status of result can be RESULT_SUCCESS or RESULT_FAILED.</param>
        /// <param name="value">Value to add as result.</param>
        /// <param name="unit">Unit for result value.</param>
        /// <param name="residual">Fuzzy factor.</param>
        /// <param name="sets">A list of assotiated sets.</param>
        public void AddResult(string name, string status, double value, string unit, double? residual, IEnumerable<string> sets)
        {
            // Create the new result element first.
            XElement newResult = CreateResult(name, status);

            // The unit is stored as an attribute on the value element, not on the result element
            // itself.
            XElement valueElement = new XElement(XName.Get(StringTable.DecodeAt22696Len10()));
            valueElement.Add(new XAttribute(XName.Get(StringTable.DecodeAt21212Len8()), unit));
            // Value is set after the attribute. Assigning Value replaces child nodes only, so the
            // unit attribute is kept.
            valueElement.Value = ResultValueConversion.FormatStandardResult(value);
            newResult.Add(valueElement);

            // The residual element is only written when a residual is given. Readers must treat
            // its absence as "no residual", not zero.
            if (residual != null)
            {
                XElement residualElement = new XElement(XName.Get(StringTable.ReadSegment065()));
                residualElement.Value = ResultValueConversion.FormatStandardResult((double)residual);
                newResult.Add(residualElement);
            }

            // The sets are added after value and residual, which fixes the child order inside the
            // result element.
            AddSetsElementString(newResult, sets);

            //Add the result to the final output XML.
            AddResult(newResult);
        }

        /// <summary>
        /// Add a result in the form of a long.
        /// </summary>
        /// <param name="name">Name of result.</param>
        /// <param name="status">Status of result can be RESULT_SUCCESS or RESULT_FAILED</param>
        /// <param name="value">Value to add as result.</param>
        /// <param name="unit">Unit of result value.</param>
        /// <param name="residual">Fuzzy factor.</param>
        /// <param name="sets">A list of assotiated sets.</param>
        public void AddResult(string name, string status, long value, string unit, double? residual, IEnumerable<string> sets)
        {
            // Create the new result element first.
            XElement newResult = CreateResult(name, status);

            XElement valueElement = new XElement(XName.Get(StringTable.DecodeAt22696Len10()));
            valueElement.Add(new XAttribute(XName.Get(StringTable.DecodeAt21212Len8()), unit));
            // The long is written with its default ToString, which uses the current culture. The
            // double overloads go through ResultValueConversion instead.
            valueElement.Value = value.ToString();
            newResult.Add(valueElement);

            if (residual != null)
            {
                XElement residualElement = new XElement(XName.Get(StringTable.ReadSegment065()));
                residualElement.Value = ResultValueConversion.FormatStandardResult((double)residual);
                newResult.Add(residualElement);
            }

            AddSetsElementString(newResult, sets);

            //Add the result to the final output XML.
            AddResult(newResult);
        }

        /// <summary>
        /// Add a result in the form of a double.
        /// </summary>
        /// <param name="name">Name of result.</param>
        /// <param name="status">Status of result can be RESULT_SUCCESS or RESULT_FAILED.</param>
        /// <param name="value">Value to add as result.</param>
        /// <param name="unit">Unit for result value.</param>
        /// <param name="residual">Fuzzy factor.</param>
        /// <param name="sets">A list of assotiated sets.</param>
        public void AddResult(string name, string status, double value, string unit, double? residual, XElement sets)
        {
            // Create the new result element first.
            XElement newResult = CreateResult(name, status);

            XElement valueElement = new XElement(XName.Get(StringTable.DecodeAt22696Len10()));
            valueElement.Add(new XAttribute(XName.Get(StringTable.DecodeAt21212Len8()), unit));
            valueElement.Value = ResultValueConversion.FormatStandardResult(value);
            newResult.Add(valueElement);

            if (residual != null)
            {
                XElement residualElement = new XElement(XName.Get(StringTable.ReadSegment065()));
                residualElement.Value = ResultValueConversion.FormatStandardResult((double)residual);
                newResult.Add(residualElement);
            }

            // The caller's sets element is added as it is. If it already has a parent, LINQ to XML
            // adds a copy, and a null sets adds nothing.
            newResult.Add(sets);

            //Add the result to the final output XML.
            AddResult(newResult);
        }

        /// <summary>
        /// Add a result in the form of an long.
        /// </summary>
        /// <param name="name">Name of result.</param>
        /// <param name="status">Status of result can be RESULT_SUCCESS or RESULT_FAILED</param>
        /// <param name="value">Value to add as result.</param>
        /// <param name="unit">Unit of result value.</param>
        /// <param name="residual">Fuzzy factor.</param>
        /// <param name="sets">A list of assotiated sets.</param>
        public void AddResult(string name, string status, long value, string unit, double? residual, XElement sets)
        {
            // Create the new result element first.
            XElement newResult = CreateResult(name, status);

            XElement valueElement = new XElement(XName.Get(StringTable.DecodeAt22696Len10()));
            valueElement.Add(new XAttribute(XName.Get(StringTable.DecodeAt21212Len8()), unit));
            valueElement.Value = value.ToString();
            newResult.Add(valueElement);

            if (residual != null)
            {
                XElement residualElement = new XElement(XName.Get(StringTable.ReadSegment065()));
                residualElement.Value = ResultValueConversion.FormatStandardResult((double)residual);
                newResult.Add(residualElement);
            }

            newResult.Add(sets);

            //Add the result to the final output XML.
            AddResult(newResult);
        }

        /// <summary>
        /// Creates a result element holding its name and status.
        /// </summary>
        private XElement CreateResult(string name, string status)
        {
            XElement result = new XElement(StringTable.ReadSegment061());
            result.Add(new XElement(StringTable.DecodeAt10690Len8(), name));
            result.Add(new XElement(StringTable.DecodeAt34356Len12(), status));
            return result;
        }

        /// <summary>
        /// Adds a sets element to the result, with one named set element for each set name.
        /// </summary>
        private void AddSetsElementString(XElement result, IEnumerable<string> sets)
        {
            XElement setsElement = new XElement(StringTable.DecodeAt16448Len8());
            foreach (string set in sets)
            {
                XElement setElement = new XElement(StringTable.ReadSegment062());
                setElement.Add(new XElement(StringTable.DecodeAt10690Len8(), set));
                setsElement.Add(setElement);
            }
            result.Add(setsElement);
        }

        /// <summary>
        /// Appends the result to the results section, making the root and the section when they
        /// are missing.
        /// </summary>
        private void AddResult(XElement result)
        {
            if (root == null)
            {
                root = new XElement(StringTable.ε());
            }
            if (root.Element(StringTable.ReadSegment028()) == null)
            {
                root.Add(new XElement(StringTable.ReadSegment028()));
            }
            root.Element(StringTable.ReadSegment028()).Add(result);
        }

        /// <summary>
        /// Add a result set to a sets element assuming it's in XmlResultBuilder XML form.
        /// </summary>
        /// <param name="sets">Sets element to which this resultset should be added.</param>
        /// <param name="setName">Measurement set name (e.g. Productivity)</param>
        /// <param name="workloadName">Name for workload (e.g. Encode video).</param>
        /// <param name="quantity">quantity name can be left empty when not used in results.</param>
        /// <param name="unit">unit of result.</param>
        /// <param name="compoundResultValue">Compound workload result (e.g. 1.2 MB/S).</param>
        /// <param name="residual">Fuzzy factor.</param>
        /// <param name="resultValues">Array of primary result values (e.g. 1.0 MB/S, 1.1 MB/s etc.).</param>
        public void AddResultSet(System.Xml.Linq.XElement sets, string setName, string workloadName, string quantity, string unit,
            double compoundResultValue, double residual, double[] resultValues)
        {
            //Find or create the the set with setname.
            //If the set is not found, the compoundResultValue will be the first value created for this set.
            IEnumerable<XElement> setResults = from s in sets.Elements(StringTable.ReadSegment062())
                                               where s.Element(StringTable.DecodeAt10690Len8()) != null &&
                                               s.Element(StringTable.DecodeAt10690Len8()).Value == setName
                                               select s;


            // Sets are matched by the text of their name child. Set elements without a name child
            // are skipped rather than causing an exception.
            XElement sr = setResults.FirstOrDefault();
            //Check if result set was found for given set name.
            if (sr == null)
            {
                //result set for this setName was not found. Create new one.
                sr = new XElement(StringTable.ReadSegment062());
                sr.Add(new XElement(StringTable.DecodeAt10690Len8(), setName));
                // The new set element is appended to the caller's sets element. The method changes
                // that element in place and returns nothing.
                sets.Add(sr);
            }

            //Check if there is an src in this result set. If not create one and add 
            //the Workload Results to it, assuming it is empty.
            XElement src = sr.Element(StringTable.ReadSegment066());
            // The container element is created once per set and shared by all its workloads. Only
            // the first one found is used when searching for workloads.
            if (src == null)
            {
                src = new XElement(StringTable.ReadSegment066());
                sr.Add(src);
            }

            //Now we have an src. Search if we already have workload results with this workloadName.
            IEnumerable<XElement> workloadResults = from w in sr.Element(StringTable.ReadSegment066()).Elements(StringTable.ReadSegment063()) where
                                                    w.Element(StringTable.DecodeAt10690Len8()) != null &&
                                                    w.Element(StringTable.DecodeAt10690Len8()).Value == workloadName &&
                                                    ((quantity == "" && w.Attribute(StringTable.DecodeAt31594Len16()) == null)
                                                        || quantity != null && w.Attribute(StringTable.DecodeAt31594Len16()) != null &&
                                                        w.Attribute(StringTable.DecodeAt31594Len16()).Value == quantity)
                                                    select w;
            
            // A matching workload element is reused, so repeated calls append further compound and
            // value elements to it rather than replacing them.
            XElement wr = workloadResults.FirstOrDefault();
            if (wr == null)
            {
                //workload results for this workloadName was not found. Create new one.
                wr = new XElement(StringTable.ReadSegment063());
                wr.Add(new XElement(StringTable.DecodeAt10690Len8(), workloadName));
                src.Add(wr);
            }

            //Add the compound results. Assuming there is only one for any given quantity
            string resultValString = (compoundResultValue > 0) ? ResultValueConversion.FormatStandardResult(compoundResultValue) : StringTable.і();
            XElement compoundResultElement = new XElement(StringTable.ReadSegment064(), resultValString);
            // The compound element is always appended, never replaced, so calling this twice for
            // the same set, workload and quantity leaves two compound elements. Readers take the
            // first match.
            if (quantity != "") //Only when a quantity is given. Assuming there is only one compound result.
            {
                compoundResultElement.Add(new XAttribute(StringTable.DecodeAt31594Len16(), quantity));
            }
            
            if (compoundResultValue > 0)
            {
                compoundResultElement.Add(new XAttribute(StringTable.ReadSegment065(), ResultValueConversion.FormatStandardResult(residual)));
            }
            compoundResultElement.Add(new XAttribute(StringTable.DecodeAt21212Len8(), unit));
            wr.Add(compoundResultElement);
            
            //Then add the result values.
            foreach (double value in resultValues)
            {
                // Every per-run value is formatted the same way as the compound value, including
                // zero and negative values, which get no placeholder here.
                string resultValString2 = ResultValueConversion.FormatStandardResult(value);
                XElement resultValue = new XElement(StringTable.ReadSegment061(), resultValString2);
                if (quantity != "") //Only when a quantity is given.
                {
                    resultValue.Add(new XAttribute(StringTable.DecodeAt31594Len16(), quantity));
                }

                resultValue.Add(new XAttribute(StringTable.DecodeAt21212Len8(), unit));
                wr.Add(resultValue);
            }
        }

        /// <summary>
        /// Get all primary workload result elements for the given set/workload.
        /// </summary>
        /// <param name="set">Measurement set name (e.g. Productivity)</param>
        /// <param name="workload">Name for workload (e.g. Encode video).</param>
        /// <returns>Result element list. Empty if the result XML has no workload results.</returns>
        public IEnumerable<XElement> QueryWorkloadResultXmls(string set, string workload)
        {
            // An empty array is returned when there is no root or no element under it, so callers
            // can enumerate without a null check.
            if (root == null || root.Element(StringTable.DecodeAt16448Len8()) == null)
            {
                return new XElement[0];
            }

            // The result is a deferred query over the live tree. Elements added after this call
            // are seen when the caller enumerates, and a set or workload without a name child
            // throws at that time.
            IEnumerable<XElement> setResults = from s in root.Element(StringTable.DecodeAt16448Len8()).Elements(StringTable.ReadSegment062())
                                               where s.Element(StringTable.DecodeAt10690Len8()).Value == set
                                               select s;
            IEnumerable<XElement> workloadResults = from w in setResults.Descendants(StringTable.ReadSegment063())
                                                    where w.Element(StringTable.DecodeAt10690Len8()).Value == workload
                                                    select w;

            // Descendants searches at any depth below the matching workloads, and collects across
            // every set and workload with the same names.
            IEnumerable<XElement> resultXmls = from r in workloadResults.Descendants(StringTable.DecodeAt32156Len28())
                                               select r;

            return resultXmls;
        }

        /// <summary>
        /// Get all workload result value strings for the given set/workload. See QueryMethods for description of
        /// resultXmls, resultvalues and units lists.
        /// </summary>
        /// <param name="set">Measurement set name (e.g. Productivity)</param>
        /// <param name="workload">Name for workload (e.g. Encode video).</param>
        /// <returns>Result Value string list.</returns>
        public IEnumerable<string> QueryWorkloadPrimaryResultValueStrings(string set, string workload)
        {
            IEnumerable<XElement> resultXmls = QueryWorkloadResultXmls(set, workload);

            // The query is deferred, so the strings reflect the tree at enumeration time, not at
            // call time.
            IEnumerable<string> ret = from r in resultXmls
                                      select r.Value;

            return ret;
        }

        /// <summary>
        /// Get all workload result values for the given set/workload. See QueryMethods for description of
        /// resultXmls, resultvalues and units lists.
        /// </summary>
        /// <param name="set">Measurement set name (e.g. Productivity)</param>
        /// <param name="workload">Name for workload (e.g. Encode video).</param>
        /// <returns>Result Value list.</returns>
        public IEnumerable<double> QueryWorkloadPrimaryResultValues(string set, string workload)
        {
            IEnumerable<string> strList = QueryWorkloadPrimaryResultValueStrings(set, workload);
            IList<double> resultlist = new List<double>();
            foreach (string s in strList)
            {
                // A value that cannot be parsed becomes 0.0, so the list keeps one entry per
                // element and its positions line up with the string query. For example, the texts
                // "1.5", "n/a" and "2" give 1.5, 0.0 and 2.0.
                double? val = ResultValueConversion.ParseToDouble(s);
                if (val == null)
                {
                    val = 0.0;
                }
                resultlist.Add((double)val);
            }

            // A materialized list is returned, unlike the string query, so later changes to the
            // tree do not affect it.
            return resultlist;
        }

        /// <summary>
        /// Get result unit for given set/workload. See QueryMethods for description of
        /// resultXmls, resultvalues and units lists.
        /// </summary>
        /// <param name="set">Measurement set name (e.g. Productivity)</param>
        /// <param name="workload">Name for workload (e.g. Encode video).</param>
        /// <returns>Result Value list. Empty string if not unit could not be found.</returns>
        public string QueryWorkloadPrimaryResultUnit(string set, string workload)
        {
            IEnumerable<XElement> resultXmls = QueryWorkloadResultXmls(set, workload);

            IEnumerable<XAttribute> resultUnits = from r in resultXmls
                                                  where r.Attribute(StringTable.DecodeAt21212Len8()) != null
                                                  select r.Attribute(StringTable.DecodeAt21212Len8());

            // Only the first unit found is returned. Primary values are assumed to share one unit,
            // and mixed units are not reported.
            XAttribute atr = resultUnits.FirstOrDefault();

            if (atr == null)
            {
                // An empty string, not null, means that no unit was found.
                return "";
            }

            return atr.Value;
        }


        /// <summary>
        /// Query the secondary workload results.
        /// </summary>
        /// <param name="set">Name of measurement set (e.g. Productivity).</param>
        /// <param name="workload">Workload name.</param>
        /// <param name="quantity">The quantity.</param>
        /// <returns>
        /// Enumeration of secondary workloads (quantities).
        /// </returns>
        public IEnumerable<XElement> QueryWorkloadSecondaryResultXmls(string set, string workload, string quantity)
        {
            if (root == null || root.Element(StringTable.DecodeAt16448Len8()) == null)
            {
                return new XElement[0];
            }

            IEnumerable<XElement> setResults = from s in root.Element(StringTable.DecodeAt16448Len8()).Elements(StringTable.ReadSegment062())
                                               where s.Element(StringTable.DecodeAt10690Len8()).Value == set
                                               select s;
            IEnumerable<XElement> workloadResults = from w in setResults.Descendants(StringTable.ReadSegment063())
                                                    where w.Element(StringTable.DecodeAt10690Len8()).Value == workload
                                                    select w;

            // Only elements whose quantity attribute equals the given text are returned. Elements
            // without the attribute never match, even for an empty quantity.
            IEnumerable<XElement> resultXmls = from r in workloadResults.Descendants(StringTable.DecodeAt30704Len32())
                                               where r.Attribute(StringTable.DecodeAt31594Len16()) != null &&
                                               r.Attribute(StringTable.DecodeAt31594Len16()).Value == quantity
                                               select r;

            return resultXmls;
        }

        /// <summary>
        /// Get all workload result value strings for the given set/workload/quantity. See QueryMethods for description of
        /// resultXmls, resultvalues and units lists.
        /// </summary>
        /// <param name="set">Measurement set name (e.g. Productivity)</param>
        /// <param name="workload">Name for workload (e.g. Encode video).</param>
        /// <param name="quantity">Name of quantity within workload (e.g. 1080p).</param>
        /// <returns>Result Value string list.</returns>
        public IEnumerable<string> QueryWorkloadSecondaryResultValueStrings(string set, string workload, string quantity)
        {
            IEnumerable<XElement> resultXmls = QueryWorkloadSecondaryResultXmls(set, workload, quantity);

            IEnumerable<string> ret = from r in resultXmls
                                      select r.Value;

            return ret;
        }

        /// <summary>
        /// Get all workload result values for the given set/workload. See QueryMethods for description of
        /// resultXmls, resultvalues and units lists.
        /// </summary>
        /// <param name="set">Measurement set name (e.g. Productivity)</param>
        /// <param name="workload">Name for workload (e.g. Encode video).</param>
        /// <param name="quantity">Name of quantity within workload (e.g. 1080p).</param>
        /// <returns>Result Value list.</returns>
        public IEnumerable<double> QueryWorkloadSecondaryResultValues(string set, string workload, string quantity)
        {
            IEnumerable<string> strList = QueryWorkloadSecondaryResultValueStrings(set, workload, quantity);
            IList<double> resultlist = new List<double>();
            foreach (string s in strList)
            {
                // Unparseable text counts as 0.0 here as well, which keeps the count equal to the
                // number of elements.
                double? val = ResultValueConversion.ParseToDouble(s);
                if (val == null)
                {
                    val = 0.0;
                }
                resultlist.Add((double)val);
            }

            return resultlist;
        }

        /// <summary>
        /// Get result unit for given set/workload/quantity. See QueryMethods for description of
        /// resultXmls, resultvalues and units lists.
        /// </summary>
        /// <param name="set">Measurement set name (e.g. Productivity)</param>
        /// <param name="workload">Name for workload (e.g. Encode video).</param>
        /// <param name="quantity">Name of quantity within workload (e.g. 1080p).</param>
        /// <returns>Result Value list. Empty string if not unit could not be found.</returns>
        public string QueryWorkloadSecondaryResultUnit(string set, string workload, string quantity)
        {
            IEnumerable<XElement> resultXmls = QueryWorkloadSecondaryResultXmls(set, workload, quantity);

            IEnumerable<XAttribute> resultUnits = from r in resultXmls
                                                  where r.Attribute(StringTable.DecodeAt21212Len8()) != null
                                                  select r.Attribute(StringTable.DecodeAt21212Len8());

            XAttribute atr = resultUnits.FirstOrDefault();

            if (atr == null)
            {
                return "";
            }

            return atr.Value;
        }

        /// <summary>
        /// Query results for single workload. This enables app developer to handle result lists such as Active directory load
        /// time results etc. These are the results in string values.
        /// </summary>
        /// <param name="set">Measurement set name (e.g. Productivity)</param>
        /// <param name="workload">Name for workload (e.g. Encode video).</param>
        /// <returns>List of result value strings for the workload in given set. Empty List if either set or
        /// workload was not found.</returns>
        public string[] QueryWorkloadResults(string set, string workload)
        {
            if (root == null || root.Element(StringTable.DecodeAt16448Len8()) == null)
            {
                return new string[0];
            }

            IEnumerable<XElement> setResults = from s in root.Element(StringTable.DecodeAt16448Len8()).Elements(StringTable.ReadSegment062())
                                               where s.Element(StringTable.DecodeAt10690Len8()).Value == set
                                               select s;
            IEnumerable<XElement> workloadResults = from w in setResults.Descendants(StringTable.ReadSegment063())
                                                    where w.Element(StringTable.DecodeAt10690Len8()).Value == workload
                                                    select w;

            IEnumerable<string> resultXmls = from r in workloadResults.Descendants(StringTable.DecodeAt32156Len28())
                                             select r.Value;

            // ToArray takes a snapshot, so the result does not follow later changes to the tree.
            return resultXmls.ToArray();
        }

        /// <summary>
        /// Query the names of results in the result XML.
        /// </summary>
        /// <returns>List of names.</returns>
        public IEnumerable<string> QueryResultNames()
        {
            // The result names come from a different element under the root than the workload
            // queries above. The two parts of the document are read independently.
            if (root == null || root.Element(StringTable.ReadSegment028()) == null)
            {
                return new List<string>();
            }

            // List of taffy2 results.
            IEnumerable<string> ret = from s in root.Element(StringTable.ReadSegment028()).Elements(StringTable.ReadSegment061())
                                      where s.Element(StringTable.DecodeAt10690Len8()) != null
                                      select s.Element(StringTable.DecodeAt10690Len8()).Value;

            return ret;
        }

        /// <summary>
        /// Query results. The result element may exist but not have a value when No result is returned by the test
        /// app. When the status does not indicate an error but the value is not found. This should be interpreted as No result.
        /// </summary>
        /// <param name="name">Result element name (e.g. productivity).</param>
        /// <param name="status">Result status (Success, Error).</param>
        /// <param name="value">Result value. </param>
        /// <param name="unit">Result unit (MB/s, points etc.)</param>
        /// <param name="residual">Result residual (1.5% etc..)</param>
        public void QueryResult(string name, out string status, out string value, out string unit, out string residual)
        {
            // Each out value stays null when its part is missing. A null value with a success
            // status means the result exists but has no value.
            status = null;
            value = null;
            unit = null;
            residual = null;


            //find all tests element
            if (root != null && root.Element(StringTable.ReadSegment028()) != null && root.Element(StringTable.ReadSegment028()).Elements(StringTable.ReadSegment061()) != null)
            {
                IEnumerable<XElement> taffy2Results = root.Element(StringTable.ReadSegment028()).Elements(StringTable.ReadSegment061());

                IEnumerable<XElement> query = from s in taffy2Results
                                              where s.Element(StringTable.DecodeAt10690Len8()) != null && s.Element(StringTable.DecodeAt10690Len8()).Value == name
                                              select s;

                // Only the first result with this name is read. Duplicate names added through
                // AddResult are not seen.
                XElement taffy2Res = query.FirstOrDefault();
                if (taffy2Res != null)
                {
                    if (taffy2Res.Element(StringTable.DecodeAt34356Len12()) != null)
                    {
                        status = taffy2Res.Element(StringTable.DecodeAt34356Len12()).Value;
                    }
                    if (taffy2Res.Element(StringTable.DecodeAt22696Len10()) != null)
                    {
                        value = taffy2Res.Element(StringTable.DecodeAt22696Len10()).Value;
                    }
                    // The unit is read from an attribute of the value element, where AddResult writes it.
                    if (taffy2Res.Element(StringTable.DecodeAt22696Len10()) != null && taffy2Res.Element(StringTable.DecodeAt22696Len10()).Attribute(StringTable.DecodeAt21212Len8()) != null)
                    {
                        unit = taffy2Res.Element(StringTable.DecodeAt22696Len10()).Attribute(StringTable.DecodeAt21212Len8()).Value;
                    }
                    if (taffy2Res.Element(StringTable.ReadSegment065()) != null)
                    {
                        residual = taffy2Res.Element(StringTable.ReadSegment065()).Value;
                    }
                }
            }
        }

        /// <summary>
        /// Add compound result. Used to (re)place results generated by calling AddResultSet method. 
        /// </summary>
        /// <param name="set">Measurement set name (e.g. Productivity)</param>
        /// <param name="workload">Name for workload (e.g. Encode video).</param>
        /// <param name="quantity">Name of quantity within workload (e.g. 1080p).</param>
        /// <param name="value">Value.</param>
        /// <param name="residual">residual factor.</param>
        public void AddCompoundWorkloadResult(string set, string workload, string quantity, double value, double? residual)
        {
            // Create the result root if it does not exist.
            if (root == null)
            {
                // A missing root is created here, so this method can start a document from
                // nothing. The query methods instead return empty results when there is no root.
                root = new XElement(StringTable.ε());
            }

            if (root.Element(StringTable.DecodeAt16448Len8()) == null)
            {
                root.Add(new XElement(StringTable.DecodeAt16448Len8()));
            }

            // The Value is read without a null check, so a set element without a name child throws
            // NullReferenceException here. Queries are lazy, and this only fires when
            // FirstOrDefault runs.
            IEnumerable<XElement> setResults = from s in root.Element(StringTable.DecodeAt16448Len8()).Elements(StringTable.ReadSegment062())
                                               where s.Element(StringTable.DecodeAt10690Len8()).Value == set
                                               select s;
            // Descendants also finds workload elements nested below an intermediate container,
            // such as the ones AddResultSet creates, as well as ones placed directly under the
            // set.
            IEnumerable<XElement> workloadResults = from w in setResults.Descendants(StringTable.ReadSegment063())
                                                    where w.Element(StringTable.DecodeAt10690Len8()).Value == workload
                                                    select w;

            XElement wrkres = workloadResults.FirstOrDefault();
            // The new set element is always created, even when a set with this name already exists
            // but lacks the workload. Later lookups may then see two set elements with the same
            // name.
            if (wrkres == null)
            {
                // workload results for this workloadName was not found. Create new one.
                // Assuming if the workload does not exist, compound result must be added first.
                XElement resultSet = new XElement(StringTable.ReadSegment062());
                // The set element is attached to the tree before its children are added. Nothing
                // reads it in between, so the order here does not change the result.
                root.Element(StringTable.DecodeAt16448Len8()).Add(resultSet);
                resultSet.Add(new XElement(StringTable.DecodeAt10690Len8(), set));
                wrkres = new XElement(StringTable.ReadSegment063());
                resultSet.Add(wrkres);
                wrkres.Add(new XElement(StringTable.DecodeAt10690Len8(), workload));
            }


            XElement cmpres = new XElement(StringTable.ReadSegment064());
            IEnumerable<XElement> compoundResults = from c in wrkres.Elements(StringTable.ReadSegment064())
                                                    where (quantity != "" && c.Attribute(StringTable.DecodeAt31594Len16()) != null &&
                                                    c.Attribute(StringTable.DecodeAt31594Len16()).Value == quantity)
                                                    || (quantity == "" && c.Attribute(StringTable.DecodeAt31594Len16()) == null)
                                                    select c;
            // An empty quantity matches only a compound element without a quantity attribute. A
            // non-empty quantity matches only an element whose attribute equals it, so each
            // variant keeps its own single compound element.
            if (compoundResults.FirstOrDefault() == null)
            {
                wrkres.Add(cmpres);
            }
            else
            {
                XElement existingCmpres = compoundResults.FirstOrDefault();
                // ReplaceWith swaps the old element for the new, empty one in the same position.
                // Its value and attributes are filled in afterwards on the element that is already
                // attached, so the tree sees the final state.
                existingCmpres.ReplaceWith(cmpres);
            }

            // The value is set before any attributes are added. Setting Value replaces only child
            // nodes, so the order of value and attributes would not change the output either way.
            cmpres.Value = ResultValueConversion.FormatStandardResult(value);

            // Get unit.
            string unit = QueryWorkloadPrimaryResultUnit(set, workload);
            // This also checks for null, unlike the lookup above. A null quantity then matches
            // neither branch of that lookup and always appends a new compound element without a
            // quantity attribute.
            if (quantity != null && quantity != "")
            {
                cmpres.Add(new XAttribute(StringTable.DecodeAt31594Len16(), quantity));
            }

            if (unit != null && unit != "")
            {
                cmpres.Add(new XAttribute(StringTable.DecodeAt21212Len8(), unit));
            }

            if (residual != null)
            {
                cmpres.Add(new XAttribute(StringTable.ReadSegment065(), ResultValueConversion.FormatStandardResult((double)residual)));
            }
        }

        /// <summary>
        /// Query compound workload result. This the result with no quantity in the workload.
        /// </summary>
        /// <param name="set">Measurement set name (e.g. Productivity)</param>
        /// <param name="workload">Name for workload (e.g. Encode video).</param>
        /// <param name="quantity">Name of quantity within workload (e.g. 1080p).</param>
        /// <param name="value">Value of compound result.</param>
        /// <param name="residual">residual for the compound result.</param>
        /// <param name="unit">unit for the compound result.</param>
        /// <returns>True if a compound result was succesfully found, False otherwise.</returns>
        public bool QueryCompoundWorkloadResult(string set, string workload, string quantity, out double value, out double? residual, out string unit)
        {
            // The out values are set to defaults first, so they are defined on every false return:
            // 0.0, null and "".
            value = 0.0;
            residual = null;
            unit = "";
            if (root == null || root.Element(StringTable.DecodeAt16448Len8()) == null)
            {
                return false;
            }

            IEnumerable<XElement> setResults = from s in root.Element(StringTable.DecodeAt16448Len8()).Elements(StringTable.ReadSegment062())
                                               where s.Element(StringTable.DecodeAt10690Len8()).Value == set
                                               select s;
            IEnumerable<XElement> workloadResults = from w in setResults.Descendants(StringTable.ReadSegment063())
                                                    where w.Element(StringTable.DecodeAt10690Len8()).Value == workload
                                                    select w;

            // Unlike AddCompoundWorkloadResult, this search uses Descendants, so it also finds
            // compound elements inside the container that AddResultSet creates.
            IEnumerable<XElement> compoundResults = from r in workloadResults.Descendants(StringTable.ReadSegment064())
                                                    where (quantity != "" && r.Attribute(StringTable.DecodeAt31594Len16()) != null &&
                                                    r.Attribute(StringTable.DecodeAt31594Len16()).Value == quantity)
                                                    || (quantity == "" && r.Attribute(StringTable.DecodeAt31594Len16()) == null)
                                                    select r;

            XElement cmpres = compoundResults.FirstOrDefault();

            if (cmpres == null)
            {
                return false;
            }

            double? ret = ResultValueConversion.ParseToDouble(cmpres.Value);
            // A compound element whose text does not parse still returns true, with a value of
            // 0.0. This includes the placeholder written for non-positive values.
            value = ret != null ? (double)ret : 0.0;

            // A residual attribute that is present but cannot be parsed gives null, the same as an
            // absent attribute.
            residual = cmpres.Attribute(StringTable.ReadSegment065()) == null ? null :
                ResultValueConversion.ParseToDouble(cmpres.Attribute(StringTable.ReadSegment065()).Value);

            unit = cmpres.Attribute(StringTable.DecodeAt21212Len8()) != null ? cmpres.Attribute(StringTable.DecodeAt21212Len8()).Value : "";

            // quantity is a by-value parameter, so this assignment is not seen by the caller.
            quantity = cmpres.Attribute(StringTable.DecodeAt31594Len16()) != null ? cmpres.Attribute(StringTable.DecodeAt31594Len16()).Value : "";

            return true;
        }

        /// <summary>
        /// Query all test sets which exist in result.
        /// </summary>
        /// <param name="resultName">Name of set result to search for. Eg. application_performance</param>
        /// <returns>List of set element names.</returns>
        public IEnumerable<string> QueryResultSets(string resultName)
        {
            if (root == null || root.Element(StringTable.ReadSegment028()) == null)
            {
                return new List<string>();
            }

            // Set lookups here start from result elements under the named results section whose
            // name matches resultName and which have their own sets child. This is a different
            // place than the one the primary and secondary queries search.
            IEnumerable<XElement> testResults = from r in root.Element(StringTable.ReadSegment028()).Elements(StringTable.ReadSegment061())
                                                where r.Element(StringTable.DecodeAt10690Len8()) != null &&
                                                r.Element(StringTable.DecodeAt10690Len8()).Value == resultName &&
                                                r.Element(StringTable.DecodeAt16448Len8()) != null
                                                select r;

            IEnumerable<XElement> workloadResults = testResults.Elements(StringTable.DecodeAt16448Len8());

            // Set elements without a name child are skipped, so every returned name is non-null.
            // Duplicate names are returned once per element.
            IEnumerable<XElement> setNames = from s in workloadResults.Elements(StringTable.ReadSegment062())
                                             where s.Element(StringTable.DecodeAt10690Len8()) != null
                                             select s;

            IEnumerable<string> retList = from s in setNames
                                          select s.Element(StringTable.DecodeAt10690Len8()).Value;

            return retList;
        }

        /// <summary>
        /// Query all set workload names from result xml.
        /// </summary>
        /// <param name="resultName">Name of set result to search for. Eg. application_performance</param>
        /// <param name="setName">Name of set to search for. E.g. Productivity</param>
        /// <returns>Enumerable of workload names.</returns>
        public IEnumerable<string> QueryResultSetWorkloads(string resultName, string setName)
        {
            if (root == null || root.Element(StringTable.ReadSegment028()) == null)
            {
                return new List<string>();
            }

            IEnumerable<XElement> testResults = from r in root.Element(StringTable.ReadSegment028()).Elements(StringTable.ReadSegment061())
                                                where r.Element(StringTable.DecodeAt10690Len8()) != null &&
                                                r.Element(StringTable.DecodeAt10690Len8()).Value == resultName &&
                                                r.Element(StringTable.DecodeAt16448Len8()) != null
                                                select r;

            IEnumerable<XElement> workloadResults = testResults.Elements(StringTable.DecodeAt16448Len8());

            IEnumerable<XElement> setNames = from s in workloadResults.Elements(StringTable.ReadSegment062())
                                             where s.Element(StringTable.DecodeAt10690Len8()) != null &&
                                             s.Element(StringTable.DecodeAt10690Len8()).Value == setName
                                             select s;

            // Descendants reaches workloads placed under the intermediate container as well as
            // ones directly under the set.
            IEnumerable<XElement> setWorkloads = from s in setNames.Descendants(StringTable.ReadSegment063())
                                                 where s.Element(StringTable.DecodeAt10690Len8()) != null
                                                 select s;

            IEnumerable<string> retList = from s in setWorkloads
                                          select s.Element(StringTable.DecodeAt10690Len8()).Value;

            return retList;
        }

        /// <summary>
        /// Query all set workload quantities from result xml.
        /// </summary>
        /// <param name="resultName">Name of set result to search for. Eg. application_performance</param>
        /// <param name="setName">Name of set to search for. E.g. Productivity</param>
        /// <param name="workloadName">Name of workload to search for. E.g. Encode video.</param>
        /// <returns>Enumerable of workload quantities.</returns>
        public IEnumerable<string> QueryResultSetWorkloadQuantities(string resultName, string setName, string workloadName)
        {
            if (root == null || root.Element(StringTable.ReadSegment028()) == null)
            {
                return new List<string>();
            }

            IEnumerable<XElement> testResults = from r in root.Element(StringTable.ReadSegment028()).Elements(StringTable.ReadSegment061())
                                                where r.Element(StringTable.DecodeAt10690Len8()) != null &&
                                                r.Element(StringTable.DecodeAt10690Len8()).Value == resultName &&
                                                r.Element(StringTable.DecodeAt16448Len8()) != null
                                                select r;

            IEnumerable<XElement> workloadResults = testResults.Elements(StringTable.DecodeAt16448Len8());

            IEnumerable<XElement> setNames = from s in workloadResults.Elements(StringTable.ReadSegment062())
                                             where s.Element(StringTable.DecodeAt10690Len8()) != null &&
                                             s.Element(StringTable.DecodeAt10690Len8()).Value == setName
                                             select s;

            IEnumerable<XElement> setWorkloads = from w in setNames.Descendants(StringTable.ReadSegment063())
                                                 where w.Element(StringTable.DecodeAt10690Len8()) != null &&
                                                 w.Element(StringTable.DecodeAt10690Len8()).Value == workloadName
                                                 select w;

            IEnumerable<XElement> workloadQuantity = setWorkloads.Elements(StringTable.ReadSegment064());

            
            // Each compound element without a quantity attribute gives "". The list can therefore
            // hold "" next to named quantities, one entry per compound element.
            IEnumerable<string> retList = from r in workloadQuantity
                                          select r.Attribute(StringTable.DecodeAt31594Len16()) == null ? "" :
                                          r.Attribute(StringTable.DecodeAt31594Len16()).Value;

            return retList;
        }

        /// <summary>
        /// Query all workload result values from result xml.
        /// </summary>
        /// <param name="resultName">Name of set result to search for. Eg. application_performance</param>
        /// <param name="setName">Name of set to search for. E.g. Productivity</param>
        /// <param name="workloadName">Name of workload to search for. E.g. Encode video.</param>
        /// <param name="quantity">Name of quantity to search for. This can be "", but it should match quantity in the XML.</param>
        /// <param name="unit">Workload result unit.</param>
        /// <param name="compoundResult">Value of compound result, or null if not found.</param>
        /// <param name="residual">Compound result residual. Note there may not be a compound result residual.</param>
        /// <param name="resultValues">The values for the workload given in resultValues array.</param>
        public void QueryResultSetWorkloadResults(string resultName, string setName, string workloadName, string quantity, 
            out string unit, out double? compoundResult, out double? residual, out double[] resultValues)
        {
            compoundResult = null;
            residual = null;
            // resultValues stays null only when there is no root or no results section. Otherwise
            // it is an array, which may be empty.
            resultValues = null;
            unit = "";
            if (root == null || root.Element(StringTable.ReadSegment028()) == null)
            {
                return;
            }

            IEnumerable<XElement> testResults = from r in root.Element(StringTable.ReadSegment028()).Elements(StringTable.ReadSegment061())
                                                where r.Element(StringTable.DecodeAt10690Len8()) != null &&
                                                r.Element(StringTable.DecodeAt10690Len8()).Value == resultName &&
                                                r.Element(StringTable.DecodeAt16448Len8()) != null
                                                select r;

            IEnumerable<XElement> workloadResults = testResults.Elements(StringTable.DecodeAt16448Len8());

            IEnumerable<XElement> setNames = from s in workloadResults.Elements(StringTable.ReadSegment062())
                                             where s.Element(StringTable.DecodeAt10690Len8()) != null &&
                                             s.Element(StringTable.DecodeAt10690Len8()).Value == setName
                                             select s;

            IEnumerable<XElement> setWorkloads = from w in setNames.Descendants(StringTable.ReadSegment063())
                                                 where w.Element(StringTable.DecodeAt10690Len8()) != null &&
                                                 w.Element(StringTable.DecodeAt10690Len8()).Value == workloadName
                                                 select w;

            // Only direct children of the workload are searched, so compound and value elements
            // nested deeper are not returned.
            IEnumerable<XElement> workloadQuantity = setWorkloads.Elements(StringTable.ReadSegment064());

            var select = from c in workloadQuantity
                         where (quantity != "" && c.Attribute(StringTable.DecodeAt31594Len16()) != null && c.Attribute(StringTable.DecodeAt31594Len16()).Value == quantity)
                         || (quantity == "" && c.Attribute(StringTable.DecodeAt31594Len16()) == null)
                         select c;

            // When no compound element matches, compoundResult, residual and unit keep their
            // defaults, but the per-run values are still collected.
            XElement compRes = select.FirstOrDefault();

            if (compRes != null)
            {
                // compoundResult is null when the text does not parse, such as the placeholder
                // written for non-positive values.
                compoundResult = ResultValueConversion.ParseToDouble(compRes.Value);
               
                if (compRes.Attribute(StringTable.ReadSegment065()) != null)
                {
                    residual = ResultValueConversion.ParseToDouble(compRes.Attribute(StringTable.ReadSegment065()).Value);
                }

                if (compRes.Attribute(StringTable.DecodeAt21212Len8()) != null)
                {
                    unit = compRes.Attribute(StringTable.DecodeAt21212Len8()).Value;
                }
            }

            // result values
            var select2 = from c in setWorkloads.Elements(StringTable.ReadSegment061())
                          where (quantity != "" && c.Attribute(StringTable.DecodeAt31594Len16()) != null && c.Attribute(StringTable.DecodeAt31594Len16()).Value == quantity)
                         || (quantity == "" && c.Attribute(StringTable.DecodeAt31594Len16()) == null) 
                         select c.Value;


            IList<double> resultlist = new List<double>();
            foreach (string s in select2)
            {
                // Unparseable value texts become 0.0, so the array length equals the number of
                // matching elements.
                double? val = ResultValueConversion.ParseToDouble(s);
                if (val == null)
                {
                    val = 0.0;
                }
                resultlist.Add((double)val);
            }

            resultValues = resultlist.ToArray();
        }
    }
}
