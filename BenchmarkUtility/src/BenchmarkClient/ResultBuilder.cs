/*
 * Collects a workload's results into one XML tree that is created lazily on the first add. Each
 * public add or log method builds an element through a make helper and then hands it to an add
 * helper. The add helpers call root() and container(), which create the workload root and its
 * named containers when they are missing. The results field is the only shared state: Clear drops
 * it, SetResults replaces it, and GetResults returns the same element the builder keeps appending
 * to.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Minotec.BenchmarkUtility;

namespace BenchmarkClient
{
    partial class ResultBuilder : Minotec.BenchmarkUtility.IWorkloadResultBuilder
    {
        ///////////////////////////////////////////////////////////////////
        // Private data

        private XElement results = null;
        /// <summary>
        /// Off by default, so verbose log calls record nothing until this is switched on.
        /// </summary>
        private bool verboseLog = false;

        /////////////////////////////////////////////////////////////////// 
        // Public methods

        internal ResultBuilder()
        {
            
        }

        public void Clear()
        {
            // The next add creates a fresh workload root, and until then GetResults returns null.
            results = null;
        }
        public void SetResults(XElement results)
        {
            // Later adds go into this element, and its existing containers are found by name and
            // reused, so log sequence numbers continue from the lines already there.
            this.results = results;
        }
        public XElement GetResults()
        {
            // Null if nothing has been added since construction or Clear.
            return results;
        }
        /// <summary>
        /// Throws when no results have been set or after Clear.
        /// </summary>
        public string GetXMLString()
        {
            return results.ToString();
        }

        public bool VerboseLog
        {
            get
            {
                return verboseLog;
            }
            set
            {
                verboseLog = value;
            }
        }

        public void AddQuantity(string shortName, string description)
        {
            XElement quantity = makeQuantity(shortName, description);
            // Every call appends a new quantity, so a repeated short name appears twice.
            addQuantity(quantity);
        }
        /// <summary>
        /// A verbose entry is recorded only when verbose logging is on; a non-verbose one is always
        /// recorded. Doubles use the standard result format and anything else uses ToString, so a
        /// null value throws.
        /// </summary>
        public void Log(bool verbose, String quantity, String unit, long time, Object value)
        {
            if ((verbose == false) || (verboseLog == true))
            {
                // Only a boxed double goes through the formatter; a boxed long such as 42L, an int
                // or a float uses ToString, so 42L gives "42".
                string val = value is double ? ResultValueConversion.FormatStandardResult((double)value) : value.ToString();
                XElement resultvalue = makeResultValue(time, quantity, unit, val);
                addResultValue(resultvalue);
            }
        }
        public void Log(String quantity, String unit, long time, Object value)
        {
            // The remaining overloads pass null for whatever they omit, which leaves that
            // attribute off the logLine.
            Log(false, quantity, unit, time, value);
        }
        public void Log(String unit, long time, Object value)
        {
            Log(false, null, unit, time, value);
        }
        public void Log(long time, Object value)
        {
            Log(false, null, null, time, value);
        }
        public void Log(Object value)
        {
            // Without a time the entry still gets a time attribute, written as 0.
            Log(false, null, null, 0, value);
        }
        public void LogVerbose(String quantity, String unit, long time, Object value)
        {
            Log(true, quantity, unit, time, value);
        }
        public void LogVerbose(String unit, long time, Object value)
        {
            Log(true, null, unit, time, value);
        }
        public void LogVerbose(long time, Object value)
        {
            Log(true, null, null, time, value);
        }
        public void LogVerbose(Object value)
        {
            Log(true, null, null, 0, value);
        }
        public void AddPrimaryResult(String unit, double value)
        {
            AddPrimaryResult(null, unit, value);
        }
        public void AddPrimaryResult(String quantity, String unit, double value)
        {
            // Primary results are added straight under the root, not inside a container, so they
            // sit beside the containers in the order they were added.
            XElement resultValue = makeResultValue(quantity, unit, ResultValueConversion.FormatStandardResult(value));
            addPrimaryResult(resultValue);
        }
        public void AddPrimaryResult(String unit, long value)
        {
            AddPrimaryResult(null, unit, value);
        }
        public void AddPrimaryResult(String quantity, String unit, long value)
        {
            // This calls the long overload of the formatter, not the double one.
            XElement resultValue = makeResultValue(quantity, unit, ResultValueConversion.FormatStandardResult(value));
            addPrimaryResult(resultValue);
        }
        public void AddSecondaryResultValue(String quantity, String unit, double value)
        {
            // Builds the element through addSecondaryResult and then adds it with
            // addSecondaryResultValue, so both steps run for every secondary value.
            XElement resultValue = addSecondaryResult(quantity, unit, ResultValueConversion.FormatStandardResult(value));
            // Secondary values all go into the one secondaryResults container.
            addSecondaryResultValue(resultValue);
        }
        public void AddSecondaryResultValue(String quantity, String unit, long value)
        {
            XElement resultValue = addSecondaryResult(quantity, unit, ResultValueConversion.FormatStandardResult(value));
            addSecondaryResultValue(resultValue);
        }
        /// <summary>
        /// The checksum is stored beside the primary results as a plain text element.
        /// </summary>
        public void AddChecksum(string checksum)
        {
            XElement checksumresult = new XElement(StringTable.ReadSegment001());
            checksumresult.Value = checksum;
            addPrimaryResult(checksumresult);
        }
        /// <summary>
        /// Routes to the object overload with no quantity or unit; as a non-verbose entry, it is
        /// always recorded.
        /// </summary>
        public void Log(long time, string message)
        {
            Log(null, null, time, message);
        }

        ///////////////////////////////////////////////////////////////////
        // Implementation

        // The results are one workload element in the layout ResultExporter reads: result
        // elements, then secondaryResults and log containers, each made on first use.
        private XElement root()
        {
            if (results == null)
            {
                // Because this runs on demand, every add works right after construction or Clear.
                results = new XElement("workload");
            }
            return results;
        }
        private XElement container(string name)
        {
            // Element returns the first child with this name, so only one container per name is
            // ever used or created here.
            XElement element = root().Element(name);
            if (element == null)
            {
                element = new XElement(name);
                root().Add(element);
            }
            return element;
        }
        private static XElement makeValue(string elementName, string quantity, string unit, string val)
        {
            XElement element = new XElement(elementName, val);
            // A null quantity or unit leaves the attribute out rather than writing an empty one.
            if (quantity != null)
            {
                element.Add(new XAttribute("resultName", quantity));
            }
            if (unit != null)
            {
                element.Add(new XAttribute("unit", unit));
            }
            return element;
        }
        private XElement makeQuantity(string shortName, string description)
        {
            // XAttribute throws on a null value, so both arguments must be non-null.
            return new XElement("quantity", new XAttribute("shortName", shortName), new XAttribute("description", description));
        }
        private void addQuantity(XElement quantity)
        {
            container("quantities").Add(quantity);
        }
        private XElement makeResultValue(string quantity, string unit, string val)
        {
            return makeValue("result", quantity, unit, val);
        }
        private XElement makeResultValue(long time, string quantity, string unit, string val)
        {
            XElement logLine = makeValue("logLine", quantity, unit, val);
            // The time is stored as given; with no time supplied it is 0.
            logLine.Add(new XAttribute("time", time));
            return logLine;
        }
        /// <summary>
        /// A log line's sequence number is its place in the log, counted from 1.
        /// </summary>
        private void addResultValue(XElement logLine)
        {
            XElement log = container("log");
            // The number is the current count of logLine children plus one, so with two lines
            // already logged the new one gets 3.
            logLine.Add(new XAttribute("sequenceNumber", log.Elements("logLine").Count() + 1));
            log.Add(logLine);
        }
        private void addPrimaryResult(XElement result)
        {
            // No container is involved; the element becomes a direct child of the workload root.
            root().Add(result);
        }
        private XElement addSecondaryResult(string quantity, string unit, string val)
        {
            return makeValue("secondaryResult", quantity, unit, val);
        }
        private void addSecondaryResultValue(XElement secondaryResult)
        {
            // The container is created on the first secondary value, after any results already
            // under the root.
            container("secondaryResults").Add(secondaryResult);
        }
    }
}
