/*
 * Turns a benchmark result XML element into the same data with computed scores added.
 * SetBenchmarkXml stores the element and at once runs CalculateBenchmarkScores, which hands it to
 * an IResultBuilder from BenchmarkUtilityFactory, runs every score category in a fixed sequence,
 * and takes the builder's output back into m_Xml for GetBenchmarkXml to return. Each category gets
 * per-workload means and relative errors through AddPrimaryResultSet or AddSecondaryResultSet,
 * which also write result-set entries into a container element. It then combines the means into a
 * scaled geometric mean and records the score, the averaged error and the container on the
 * builder. The public static helpers do the averaging and parsing without needing an instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml;
using Minotec.BenchmarkUtility;
using BenchmarkClient;

namespace Minotec.PCMark7.PCMarkEssence
{
    /// <summary>
    /// Holds state between calls: m_Xml is the input until scoring finishes and the scored output
    /// afterwards, and m_ResultBuilder is the builder used during the last calculation.
    /// </summary>
    public class ScoreCalculator
    {
        /// <summary>
        /// Each coefficient multiplies one category's geometric mean before rounding; for example a
        /// geometric mean of 840 with COEFF_BALANCED gives 840 / 42 = 20.
        /// </summary>
        private static double COEFF_BALANCED = 1.0 / 42.0;
        private static double COEFF_STORAGE = 1.0 / 26.0;
        private static double COEFF_WORK = 1.0 / 20.0;
        private static double COEFF_HOME = 1.0 / 960.0;
        /// <summary>
        /// Unlike the others this multiplier is above one, about 1.852, so a geometric mean of 27
        /// becomes 50.
        /// </summary>
        private static double COEFF_CREATIVE = 100.0 / 54.0;
        private static double COEFF_COMPUTE = 1.0 / 2000.0;
        /// <summary>
        /// Shared by CalculateEntertainmentScore and CalculateEntertainmentExtraScore.
        /// </summary>
        private static double COEFF_ENTERTAINMENT = 1.0 / 2400.0;
        /// <summary>
        /// Shared by both secondary entertainment categories; a geometric mean of 48000 gives 2.
        /// </summary>
        private static double COEFF_ENTERTAINMENT_SECONDARY = 1.0 / 24000.0;

        /// <summary>
        /// Scorecalculator keeps its own IResultBuilder instance.
        /// </summary>
        private IResultBuilder m_ResultBuilder;
        /// <summary>
        /// Replaced by the builder's output at the end of CalculateBenchmarkScores, so after
        /// SetBenchmarkXml it no longer refers to the element that was passed in unless the builder
        /// returns that same element.
        /// </summary>
        private XElement m_Xml;


        /// <summary>
        /// Leaves m_Xml and m_ResultBuilder null; GetBenchmarkXml copes with that, and no scoring
        /// happens until SetBenchmarkXml is called.
        /// </summary>
        public ScoreCalculator()
        {}

        /// <summary>
        /// Calculate the results for benchmark Xml and store Xml with resutls to internal storage.
        /// </summary>
        /// <param name="resultXml"></param>
        public void SetBenchmarkXml(XElement resultXml)
        {
            // Must be assigned before the calculation, because CalculateBenchmarkScores reads
            // m_Xml to feed the builder.
            m_Xml = resultXml;
            CalculateBenchmarkScores();
        }

        /// <summary>
        /// Get results added Xml.
        /// </summary>
        /// <returns></returns>
        public XElement GetBenchmarkXml()
        {
            // True only before the first SetBenchmarkXml call, or after one that stored null and
            // whose builder output was null.
            if (m_Xml == null)
            {
                // A new element named by StringTable.ResultElementName() is created on each such
                // call, so callers never receive null.
                return new XElement(StringTable.ResultElementName());
            }
            return m_Xml;
        }


        /// <summary>
        /// Calculates scores, store Xml internally as another XElement.
        /// </summary>
        private void CalculateBenchmarkScores()
        {
            // The builder is requested from the factory on every calculation and replaces any
            // earlier one, so each call to SetBenchmarkXml scores against the builder it gets
            // here.
            m_ResultBuilder = BenchmarkUtilityFactory.CreateResultBuilder();
            // Has to come before the category methods, since each of them queries workload values
            // and units from this builder.
            m_ResultBuilder.SetBenchmarkXml(m_Xml);

            // Each category makes its own lists and container element, so none depends on
            // another's numbers; the sequence only sets the sequence of AddResult calls on the
            // builder.
            CalculateMainScore();
            CalculateStorageScore();
            CalculateProductivityScore();
            CalculateCreativeScore();
            CalculateComputeScore();
            CalculateHomeScore();
            CalculateEntertainmentScore();
            CalculateEntertainmentSecondaryScore();
            CalculateEntertainmentExtraScore();
            CalculateEntertainmentExtraSecondaryScore();

            // Taken after every category has added its results, so the stored XML includes all
            // score groups.
            m_Xml = m_ResultBuilder.GetBenchmarkXml();
        }

        /// <summary>
        /// Adds nodes for single workload and calculates mean values for workload. 
        /// </summary>
        /// <param name="workloadGroupName"></param>
        /// <param name="workloadName"></param>
        /// <param name="primaryResults"></param>
        /// <param name="primaryErrorResults"></param>
        /// <param name="resultsSetElement"></param>
        private void AddPrimaryResultSet(String workloadGroupName, String workloadName, List<double> primaryResults, List<double> primaryErrorResults, XElement resultsSetElement)
        {
            // Every raw measurement recorded for this workload; the array is empty when the
            // workload has no results.
            double[] primaryResultValues = m_ResultBuilder.QueryWorkloadPrimaryResultValues(workloadGroupName, workloadName).ToArray();

            // An empty array gives a mean of 0.0, since CalculateArithmeticMean divides a zero sum
            // by one.
            double primaryResultMean = CalculateArithmeticMean(primaryResultValues);
            // The mean is added even for a missing workload, so a 0.0 here makes the category's
            // geometric mean, and so its score, zero.
            primaryResults.Add(primaryResultMean);

            // Stays 0.0 when the mean is zero or negative.
            double primaryResultError = 0.0;

            // Avoid divide by zero.
            if (primaryResultMean > 0.0)
            {
                // Relative error is the mean absolute deviation divided by the mean: values 90,
                // 100, 110 give deviations 10, 0, 10, so 20 / 3 ≈ 6.67, then 6.67 / 100 ≈ 0.0667.
                primaryResultError = CalculateAbsoluteError(primaryResultValues, primaryResultMean);
                primaryResultError /= primaryResultMean;
            }

            // Added on every call, which keeps primaryErrorResults the same length as
            // primaryResults.
            primaryErrorResults.Add(primaryResultError);

            // Must have at least one value, otherwise must give empty string for elements to detect missing test.
            if (primaryResultValues.Count() > 0)
            {
                // The empty string in the third position is the result name passed to the builder;
                // AddSecondaryResultSet passes its secondary result name there instead.
                m_ResultBuilder.AddCompoundWorkloadResult(workloadGroupName, workloadName, "",
                    primaryResultMean, primaryResultError);
            }

            String primaryResultUnit = m_ResultBuilder.QueryWorkloadPrimaryResultUnit(workloadGroupName, workloadName);

            // Called even when no values exist, so a missing workload still gets a result-set
            // entry with mean 0.0, error 0.0 and an empty value array.
            m_ResultBuilder.AddResultSet(resultsSetElement, workloadGroupName, workloadName, "", primaryResultUnit,
                primaryResultMean, primaryResultError, primaryResultValues);
        }

        /// <summary>
        /// Calculate the secondary result for workload and store results.
        /// </summary>
        /// <param name="workloadGroupName"></param>
        /// <param name="workloadName"></param>
        /// <param name="secondaryResultName"></param>
        /// <param name="secondaryResults"></param>
        /// <param name="secondaryErrorResults"></param>
        /// <param name="resultsSetElement"></param>
        private void AddSecondaryResultSet(String workloadGroupName, String workloadName, String secondaryResultName, List<double> secondaryResults, List<double> secondaryErrorResults, XElement resultsSetElement)
        {
            // Measurements of the named secondary result for this workload, empty when none were
            // recorded.
            double[] secondaryResultValues = m_ResultBuilder.QueryWorkloadSecondaryResultValues(workloadGroupName, workloadName,
                secondaryResultName).ToArray();

            // Same averaging as the primary path: empty input gives 0.0, and that 0.0 is still
            // appended so the category's geometric mean becomes zero.
            double secondaryResultMean = CalculateArithmeticMean(secondaryResultValues);
            secondaryResults.Add(secondaryResultMean);
            double secondaryResultError = 0.0;

            // Avoid divide by zero.
            if (secondaryResultMean > 0.0)
            {
                // Mean absolute deviation divided by the mean; values 40, 60 give mean 50,
                // deviation (10 + 10) / 2 = 10, so 0.2.
                secondaryResultError = CalculateAbsoluteError(secondaryResultValues, secondaryResultMean);
                secondaryResultError /= secondaryResultMean;
            }

            // Keeps secondaryErrorResults aligned index by index with secondaryResults.
            secondaryErrorResults.Add(secondaryResultError);

            // Must have at least one value, otherwise must give empty string for elements to detect missing test.
            if (secondaryResultValues.Count() > 0)
            {
                // Skipped when no values exist, while AddResultSet below still runs with the zero
                // mean.
                m_ResultBuilder.AddCompoundWorkloadResult(workloadGroupName, workloadName, secondaryResultName,
                    secondaryResultMean, secondaryResultError);
            }

            String secondaryResultUnit = m_ResultBuilder.QueryWorkloadSecondaryResultUnit(workloadGroupName, workloadName, secondaryResultName);

            m_ResultBuilder.AddResultSet(resultsSetElement, workloadGroupName, workloadName, secondaryResultName, secondaryResultUnit,
                secondaryResultMean, secondaryResultError, secondaryResultValues);
        }


        /// <summary>
        /// Converts strings to doubles.
        /// </summary>
        /// <param name="strings"></param>
        /// <returns></returns>
        public static double[] ToDoubles(String[] strings)
        {
            // Null and empty input both give an empty array rather than null.
            if (strings == null || strings.Length < 1)
            {
                return new double[0];
            }

            int len = strings.Length;
            double[] result = new double[len];

            for (int idx = 0; idx < len; idx++)
            {
                // Each string is parsed on its own, so a single bad entry does not stop the rest.
                double? parseValue = ResultValueConversion.ParseToDouble(strings[idx]);
                // A string that ResultValueConversion.ParseToDouble cannot turn into a number
                // becomes 0.0 at the same index, so the output always has the input's length.
                result[idx] = parseValue != null ? (double)parseValue : 0.0;
            }

            return result;
        }

        /// <summary>
        /// Calculate median for double list.
        /// The given array is sorted in place.
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        private double CalculateMedian(double[] values)
        {
            if (values == null || values.Length < 1)
            {
                return 0.0;
            }

            int len = values.Length;
            int middle = len / 2;

            Array.Sort<double>(values);

            // "Middle" element in array is the median.
            return values[middle];
        }

        /// <summary>
        /// Calculate minimum for double list.
        /// The given array is sorted in place.
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        private double CalculateMinimum(double[] values)
        {
            if (values == null || values.Length < 1)
            {
                return 0.0;
            }

            int len = values.Length;
            double minimum = 0.0;

            Array.Sort<double>(values);
            minimum = values[0];

            return minimum;
        }

        /// <summary>
        /// Calculate maximum for double list.
        /// The given array is sorted in place.
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        private double CalculateMaximum(double[] values)
        {
            if (values == null || values.Length < 1)
            {
                return 0.0;
            }

            int len = values.Length;
            double maximum = 0.0;

            Array.Sort<double>(values);
            maximum = values[len -1];

            return maximum;
        }

        /// <summary>
        /// Calculate mean absolute error for double array based on mean value.
        /// </summary>
        /// <param name="values"></param>
        /// <param name="from"></param>
        /// <returns></returns>
        public static double CalculateAbsoluteError(double[] values, double from)
        {
            // Null or empty input gives 0.0, which AddPrimaryResultSet never reaches since it only
            // calls this when the mean is positive.
            if (values == null || values.Length < 1)
            {
                return 0.0;
            }

            int len = values.Length;
            double error = 0.0;

            for (int idx = 0; idx < len; idx++)
            {
                // Deviations are summed without sign: values 2, 4, 6 from 4 give 2 + 0 + 2 = 4,
                // and 4 / 3 ≈ 1.333 is returned.
                error = error + Math.Abs(values[idx] - from);
            }

            return error / len;
        }

        /// <summary>
        /// Calculate square root of the summed squared deviations from precalculated mean.
        /// </summary>
        /// <param name="values"></param>
        /// <param name="mean"></param>
        /// <returns></returns>
        private double CalculateError(double[] values, double mean)
        {
            if (values == null || values.Length < 1)
            {
                return 0.0;
            }

            int len = values.Length;
            double error = 0.0;

            for (int idx = 0; idx < len; idx++)
            {
                error = error + Math.Pow(values[idx] - mean, 2.0);
            }

            return Math.Sqrt(error);
        }


        /// <summary>
        /// Calculate geometric mean for double list and return score in long.
        /// </summary>
        /// <param name="list"></param>
        /// <param name="coeff"></param>
        /// <returns></returns>
        public static long CalculateGeometricMean(IEnumerable<double> list, double coeff)
        {
            // Math.Round rounds halves to the nearest even number by default, so 2.5 becomes 2 and
            // 3.5 becomes 4 before the cast to long.
            return (long)Math.Round(CalculateGeometricMeanDouble(list, coeff));
        }

        /// <summary>
        /// Calculate geometric mean for double list and return score in double.
        /// </summary>
        /// <param name="list"></param>
        /// <param name="coeff"></param>
        /// <returns></returns>
        public static double CalculateGeometricMeanDouble(IEnumerable<double> list, double coeff)
        {
            // Starts from 1.0 so that an empty list leaves the product at 1.0 and the method
            // returns coeff itself.
            double mean = 1.0;
            double count = 0.0;

            foreach (double entry in list)
            {
                double value = (double)entry;
                // All values are multiplied first and the root is taken once at the end; any 0.0
                // entry makes the product, and so the result, zero.
                mean = mean * value;
                count = count + 1.0;
            }
            if (count < 1.0)
            {
                // With an empty list the root is taken with exponent 1, giving 1.0 from the
                // untouched product.
                count = 1.0;    // Avoid divide by zero.
            }
            // The count-th root of the product: entries 2 and 8 give 16^(1/2) = 4, and with coeff
            // 1/20 the method returns 0.2.
            mean = Math.Pow(mean, 1.0 / count);

            return coeff * mean;
        }


        /// <summary>
        /// Sum for doubles.
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static double CalculateSum(IEnumerable<double> list)
        {
            // An empty sequence returns 0.0.
            double sum = 0.0;

            foreach (double entry in list)
            {
                double value = (double)entry;
                sum = sum + value;
            }
            return sum;
        }

        /// <summary>
        /// Arithmetic mean for doubles.
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static double CalculateArithmeticMean(IEnumerable<double> list)
        {
            double sum = 0.0;
            double count = 0.0;

            foreach (double entry in list)
            {
                double value = (double)entry;
                sum = sum + value;
                count = count + 1.0;
            }
            // With no entries the sum stays 0.0 and is divided by 1.0, so an empty sequence yields
            // 0.0 rather than NaN.
            if (count < 1.0)
            {
                count = 1.0;    // Avoid divide by zero.
            }
            // Entries 0.02, 0.04 and 0.09 give 0.15 / 3 = 0.05.
            sum = sum / count;

            return sum;
        }

        /// <summary>
        /// Calculates main scores and adds resultSets and secondary scores for sub scores.
        /// </summary>
        private void CalculateMainScore()
        {
            // The two lists are filled in step by AddPrimaryResultSet, one mean and one relative
            // error per workload call.
            List<double> primaryResults = new List<double>();
            List<double> primaryErrorResults = new List<double>();

            // Each category builds its own container element named by
            // StringTable.DecodeAt16448Len8(); every AddPrimaryResultSet call adds to it and
            // AddResult then receives it.
            XElement resultSets = new XElement(StringTable.DecodeAt16448Len8());
            // Nine workloads feed this score; two groups appear twice with different workload
            // names (WorkloadName01 with 02 and 03, WorkloadName08 with 09 and 10).
            AddPrimaryResultSet(StringTable.WorkloadName01(), StringTable.WorkloadName02(), primaryResults, primaryErrorResults, resultSets);
            AddPrimaryResultSet(StringTable.WorkloadName01(), StringTable.WorkloadName03(), primaryResults, primaryErrorResults, resultSets);
            AddPrimaryResultSet(StringTable.WorkloadName04(), StringTable.WorkloadName04(), primaryResults, primaryErrorResults, resultSets);
            AddPrimaryResultSet(StringTable.WorkloadName05(), StringTable.WorkloadName05(), primaryResults, primaryErrorResults, resultSets);
            AddPrimaryResultSet(StringTable.WorkloadName06(), StringTable.WorkloadName06(), primaryResults, primaryErrorResults, resultSets);
            AddPrimaryResultSet(StringTable.WorkloadName07(), StringTable.WorkloadName07(), primaryResults, primaryErrorResults, resultSets);
            AddPrimaryResultSet(StringTable.WorkloadName08(), StringTable.WorkloadName09(), primaryResults, primaryErrorResults, resultSets);
            AddPrimaryResultSet(StringTable.WorkloadName08(), StringTable.WorkloadName10(), primaryResults, primaryErrorResults, resultSets);
            AddPrimaryResultSet(StringTable.WorkloadName11(), StringTable.WorkloadName11(), primaryResults, primaryErrorResults, resultSets);

            // Nine means 1, 2, 4, 8, 16, 32, 64, 128, 256 multiply to 2^36, whose ninth root is
            // 16, and 16 / 42 ≈ 0.381 rounds to 0.
            long score = CalculateGeometricMean(primaryResults, COEFF_BALANCED);
            // The error is reported only for a positive score; a zero score, such as from any
            // missing workload, stores null instead.
            double? metricError = score > 0 ? CalculateArithmeticMean(primaryErrorResults) : (double?)null;
            m_ResultBuilder.AddResult(StringTable.MainScoreGroup(), StringTable.ScoreResultName(),
                score, "", metricError, resultSets);
        }


        /// <summary>
        /// Calculates storage scores and adds resultSets and secondary scores for sub scores.
        /// </summary>
        private void CalculateStorageScore()
        {
            // WorkloadName06 and WorkloadName07 also feed the main score; they are queried again
            // here and get their own entries in this category's container.
            List<double> primaryResults = new List<double>();
            List<double> primaryErrorResults = new List<double>();

            XElement resultSets = new XElement(StringTable.DecodeAt16448Len8());
            AddPrimaryResultSet(StringTable.WorkloadName12(), StringTable.WorkloadName12(), primaryResults, primaryErrorResults, resultSets);
            AddPrimaryResultSet(StringTable.WorkloadName13(), StringTable.WorkloadName13(), primaryResults, primaryErrorResults, resultSets);
            AddPrimaryResultSet(StringTable.WorkloadName06(), StringTable.WorkloadName06(), primaryResults, primaryErrorResults, resultSets);
            AddPrimaryResultSet(StringTable.WorkloadName07(), StringTable.WorkloadName07(), primaryResults, primaryErrorResults, resultSets);
            AddPrimaryResultSet(StringTable.WorkloadName14(), StringTable.WorkloadName14(), primaryResults, primaryErrorResults, resultSets);
            AddPrimaryResultSet(StringTable.WorkloadName15(), StringTable.WorkloadName15(), primaryResults, primaryErrorResults, resultSets);

            // Six means combined with COEFF_STORAGE; if every mean were 52 the score would be 52 /
            // 26 = 2.
            long score = CalculateGeometricMean(primaryResults, COEFF_STORAGE);
            double? metricError = score > 0 ? CalculateArithmeticMean(primaryErrorResults) : (double?)null;

            m_ResultBuilder.AddResult(StringTable.StorageScoreGroup(), StringTable.ScoreResultName(),
                score, "", metricError, resultSets);
        }

        /// <summary>
        /// Calculates Productivity scores and adds resultSets and secondary scores for sub scores.
        /// </summary>
        private void CalculateProductivityScore()
        {
            // Five workloads, all of which also feed the main or storage score.
            List<double> primaryResults = new List<double>();
            List<double> primaryErrorResults = new List<double>();

            XElement resultSets = new XElement(StringTable.DecodeAt16448Len8());
            AddPrimaryResultSet(StringTable.WorkloadName08(), StringTable.WorkloadName09(), primaryResults, primaryErrorResults, resultSets);
            AddPrimaryResultSet(StringTable.WorkloadName08(), StringTable.WorkloadName10(), primaryResults, primaryErrorResults, resultSets);
            AddPrimaryResultSet(StringTable.WorkloadName11(), StringTable.WorkloadName11(), primaryResults, primaryErrorResults, resultSets);
            AddPrimaryResultSet(StringTable.WorkloadName14(), StringTable.WorkloadName14(), primaryResults, primaryErrorResults, resultSets);
            AddPrimaryResultSet(StringTable.WorkloadName15(), StringTable.WorkloadName15(), primaryResults, primaryErrorResults, resultSets);

            // With every mean at 100 the score is 100 / 20 = 5.
            long score = CalculateGeometricMean(primaryResults, COEFF_WORK);
            double? metricError = score > 0 ? CalculateArithmeticMean(primaryErrorResults) : (double?)null;

            m_ResultBuilder.AddResult(StringTable.ProductivityScoreGroup(), StringTable.ScoreResultName(),
                score, "", metricError, resultSets);
        }


        /// <summary>
        /// Calculates Creative scores and adds resultSets and secondary scores for sub scores.
        /// </summary>
        private void CalculateCreativeScore()
        {
            // Seven workloads are added directly; a further six are reduced to one combined entry
            // below, giving eight entries in all.
            List<double> primaryResults = new List<double>();
            List<double> primaryErrorResults = new List<double>();

            XElement resultSets = new XElement(StringTable.DecodeAt16448Len8());
            AddPrimaryResultSet(StringTable.WorkloadName01(), StringTable.WorkloadName02(), primaryResults, primaryErrorResults, resultSets);
            AddPrimaryResultSet(StringTable.WorkloadName01(), StringTable.WorkloadName03(), primaryResults, primaryErrorResults, resultSets);
            AddPrimaryResultSet(StringTable.WorkloadName04(), StringTable.WorkloadName04(), primaryResults, primaryErrorResults, resultSets);
            AddPrimaryResultSet(StringTable.WorkloadName13(), StringTable.WorkloadName13(), primaryResults, primaryErrorResults, resultSets);
            AddPrimaryResultSet(StringTable.WorkloadName05(), StringTable.WorkloadName05(), primaryResults, primaryErrorResults, resultSets);
            AddPrimaryResultSet(StringTable.WorkloadName16(), StringTable.WorkloadName17(), primaryResults, primaryErrorResults, resultSets);
            AddPrimaryResultSet(StringTable.WorkloadName16(), StringTable.WorkloadName18(), primaryResults, primaryErrorResults, resultSets);

            // Separate lists keep these six workloads out of primaryResults until they are
            // collapsed into one value.
            List<double> groupResults = new List<double>();
            List<double> groupErrorResults = new List<double>();
            // Their result sets still go into the shared resultSets element, so the container
            // holds all thirteen workloads.
            AddPrimaryResultSet(StringTable.WorkloadName19(), StringTable.WorkloadName19(), groupResults, groupErrorResults, resultSets);
            AddPrimaryResultSet(StringTable.WorkloadName20(), StringTable.WorkloadName20(), groupResults, groupErrorResults, resultSets);
            AddPrimaryResultSet(StringTable.WorkloadName21(), StringTable.WorkloadName21(), groupResults, groupErrorResults, resultSets);
            AddPrimaryResultSet(StringTable.WorkloadName22(), StringTable.WorkloadName22(), groupResults, groupErrorResults, resultSets);
            AddPrimaryResultSet(StringTable.WorkloadName23(), StringTable.WorkloadName23(), groupResults, groupErrorResults, resultSets);
            AddPrimaryResultSet(StringTable.WorkloadName24(), StringTable.WorkloadName24(), groupResults, groupErrorResults, resultSets);

            // Coefficient 1.0 leaves the plain geometric mean: six means of 2 each give 2, which
            // becomes the eighth entry; one missing workload among the six makes this entry 0.0
            // and the whole score 0.
            primaryResults.Add(CalculateGeometricMeanDouble(groupResults, 1.0));
            // The six relative errors are averaged into one entry, so together they count as one
            // of eight in the final error average.
            primaryErrorResults.Add(CalculateArithmeticMean(groupErrorResults));

            // Eight entries all equal to 27 give 27 × 100 / 54 = 50.
            long score = CalculateGeometricMean(primaryResults, COEFF_CREATIVE);
            double? metricError = score > 0 ? CalculateArithmeticMean(primaryErrorResults) : (double?)null;

            m_ResultBuilder.AddResult(StringTable.CreativeScoreGroup(), StringTable.ScoreResultName(),
                score, "", metricError, resultSets);

        }

        /// <summary>
        /// Calculates compute scores and adds resultSets and secondary scores for sub scores.
        /// </summary>
        private void CalculateComputeScore()
        {
            // Four workloads, two of which (WorkloadName06 and WorkloadName07) also feed the main
            // and storage scores.
            List<double> primaryResults = new List<double>();
            List<double> primaryErrorResults = new List<double>();

            XElement resultSets = new XElement(StringTable.DecodeAt16448Len8());

            AddPrimaryResultSet(StringTable.WorkloadName06(), StringTable.WorkloadName06(), primaryResults, primaryErrorResults, resultSets);
            AddPrimaryResultSet(StringTable.WorkloadName07(), StringTable.WorkloadName07(), primaryResults, primaryErrorResults, resultSets);
            AddPrimaryResultSet(StringTable.WorkloadName25(), StringTable.WorkloadName25(), primaryResults, primaryErrorResults, resultSets);
            AddPrimaryResultSet(StringTable.WorkloadName26(), StringTable.WorkloadName26(), primaryResults, primaryErrorResults, resultSets);

            // Means of 2000 each give 2000 / 2000 = 1.
            long score = CalculateGeometricMean(primaryResults, COEFF_COMPUTE);
            double? metricError = score > 0 ? CalculateArithmeticMean(primaryErrorResults) : (double?)null;

            m_ResultBuilder.AddResult(StringTable.ComputeScoreGroup(), StringTable.ScoreResultName(),
                score, "", metricError, resultSets);

        }

        /// <summary>
        /// Calculates home scores and adds resultSets and secondary scores for sub scores.
        /// </summary>
        private void CalculateHomeScore()
        {
            // Three workloads; a geometric mean of 960 gives a score of 1, and anything below 480
            // rounds to 0.
            List<double> primaryResults = new List<double>();
            List<double> primaryErrorResults = new List<double>();

            XElement resultSets = new XElement(StringTable.DecodeAt16448Len8());

            AddPrimaryResultSet(StringTable.WorkloadName01(), StringTable.WorkloadName03(), primaryResults, primaryErrorResults, resultSets);
            AddPrimaryResultSet(StringTable.WorkloadName25(), StringTable.WorkloadName25(), primaryResults, primaryErrorResults, resultSets);
            AddPrimaryResultSet(StringTable.WorkloadName06(), StringTable.WorkloadName06(), primaryResults, primaryErrorResults, resultSets);

            // Three means 480, 960, 1920 multiply to 960³, whose cube root is 960, so the score is
            // 1.
            long score = CalculateGeometricMean(primaryResults, COEFF_HOME);
            double? metricError = score > 0 ? CalculateArithmeticMean(primaryErrorResults) : (double?)null;

            m_ResultBuilder.AddResult(StringTable.HomeScoreGroup(), StringTable.ScoreResultName(),
                score, "", metricError, resultSets);

        }

        /// <summary>
        /// Calculates entertainment scores and adds resultSets and secondary scores for sub scores.
        /// </summary>
        private void CalculateEntertainmentScore()
        {
            // Seven workloads combined with COEFF_ENTERTAINMENT; the secondary category below
            // queries the same seven.
            List<double> primaryResults = new List<double>();
            List<double> primaryErrorResults = new List<double>();

            XElement resultSets = new XElement(StringTable.DecodeAt16448Len8());
            AddPrimaryResultSet(StringTable.WorkloadName11(), StringTable.WorkloadName11(), primaryResults, primaryErrorResults, resultSets);
            AddPrimaryResultSet(StringTable.WorkloadName07(), StringTable.WorkloadName07(), primaryResults, primaryErrorResults, resultSets);
            AddPrimaryResultSet(StringTable.WorkloadName26(), StringTable.WorkloadName26(), primaryResults, primaryErrorResults, resultSets);
            AddPrimaryResultSet(StringTable.WorkloadName27(), StringTable.WorkloadName27(), primaryResults, primaryErrorResults, resultSets);
            AddPrimaryResultSet(StringTable.WorkloadName13(), StringTable.WorkloadName13(), primaryResults, primaryErrorResults, resultSets);
            AddPrimaryResultSet(StringTable.WorkloadName15(), StringTable.WorkloadName15(), primaryResults, primaryErrorResults, resultSets);
            AddPrimaryResultSet(StringTable.WorkloadName04(), StringTable.WorkloadName04(), primaryResults, primaryErrorResults, resultSets);

            // Means of 2400 each give a score of 1; a geometric mean of 6000 gives 2.5, which
            // rounds to 2.
            long score = CalculateGeometricMean(primaryResults, COEFF_ENTERTAINMENT);
            double? metricError = score > 0 ? CalculateArithmeticMean(primaryErrorResults) : (double?)null;

            m_ResultBuilder.AddResult(StringTable.EntertainmentScoreGroup(), StringTable.ScoreResultName(),
                score, "", metricError, resultSets);

        }

        /// <summary>
        /// Calculates extra entertainment scores and adds resultSets and secondary scores for sub scores.
        /// </summary>
        private void CalculateEntertainmentExtraScore()
        {
            // Seven workloads, the first four named by StringTable.DecodeAt16246Len72(),
            // DecodeAt20000Len76(), DecodeAt13472Len66() and DecodeAt12152Len80(), each used as
            // both group and workload name.
            List<double> primaryResults = new List<double>();
            List<double> primaryErrorResults = new List<double>();

            XElement resultSets = new XElement(StringTable.DecodeAt16448Len8());
            AddPrimaryResultSet(StringTable.DecodeAt16246Len72(), StringTable.DecodeAt16246Len72(), primaryResults, primaryErrorResults, resultSets);
            AddPrimaryResultSet(StringTable.DecodeAt20000Len76(), StringTable.DecodeAt20000Len76(), primaryResults, primaryErrorResults, resultSets);
            AddPrimaryResultSet(StringTable.DecodeAt13472Len66(), StringTable.DecodeAt13472Len66(), primaryResults, primaryErrorResults, resultSets);
            AddPrimaryResultSet(StringTable.DecodeAt12152Len80(), StringTable.DecodeAt12152Len80(), primaryResults, primaryErrorResults, resultSets);
            AddPrimaryResultSet(StringTable.WorkloadName28(), StringTable.WorkloadName28(), primaryResults, primaryErrorResults, resultSets);
            AddPrimaryResultSet(StringTable.WorkloadName29(), StringTable.WorkloadName29(), primaryResults, primaryErrorResults, resultSets);
            AddPrimaryResultSet(StringTable.WorkloadName30(), StringTable.WorkloadName30(), primaryResults, primaryErrorResults, resultSets);

            // Uses the same coefficient as CalculateEntertainmentScore, so equal workload means
            // give equal scores in both categories.
            long score = CalculateGeometricMean(primaryResults, COEFF_ENTERTAINMENT);
            double? metricError = score > 0 ? CalculateArithmeticMean(primaryErrorResults) : (double?)null;

            m_ResultBuilder.AddResult(StringTable.EntertainmentExtraScoreGroup(), StringTable.ScoreResultName(),
                score, "", metricError, resultSets);

        }

        /// <summary>
        /// Calculates entertainment secondary scores and adds resultSets for sub scores.
        /// </summary>
        private void CalculateEntertainmentSecondaryScore()
        {
            // Reads the secondary result named by StringTable.DecodeAt20580Len30() from the same
            // seven workloads as CalculateEntertainmentScore, instead of their primary results.
            List<double> secondaryResults = new List<double>();
            List<double> secondaryErrorResults = new List<double>();

            // The container gets the secondary result sets, each carrying the secondary result
            // name and its own unit.
            XElement resultSets = new XElement(StringTable.DecodeAt16448Len8());

            AddSecondaryResultSet(StringTable.WorkloadName11(), StringTable.WorkloadName11(), StringTable.DecodeAt20580Len30(), secondaryResults, secondaryErrorResults, resultSets);
            AddSecondaryResultSet(StringTable.WorkloadName07(), StringTable.WorkloadName07(), StringTable.DecodeAt20580Len30(), secondaryResults, secondaryErrorResults, resultSets);
            AddSecondaryResultSet(StringTable.WorkloadName26(), StringTable.WorkloadName26(), StringTable.DecodeAt20580Len30(), secondaryResults, secondaryErrorResults, resultSets);
            AddSecondaryResultSet(StringTable.WorkloadName27(), StringTable.WorkloadName27(), StringTable.DecodeAt20580Len30(), secondaryResults, secondaryErrorResults, resultSets);
            AddSecondaryResultSet(StringTable.WorkloadName13(), StringTable.WorkloadName13(), StringTable.DecodeAt20580Len30(), secondaryResults, secondaryErrorResults, resultSets);
            AddSecondaryResultSet(StringTable.WorkloadName15(), StringTable.WorkloadName15(), StringTable.DecodeAt20580Len30(), secondaryResults, secondaryErrorResults, resultSets);
            AddSecondaryResultSet(StringTable.WorkloadName04(), StringTable.WorkloadName04(), StringTable.DecodeAt20580Len30(), secondaryResults, secondaryErrorResults, resultSets);

            // A secondary geometric mean of 24000 gives 24000 / 24000 = 1, and one missing
            // secondary result makes the score 0.
            long score = CalculateGeometricMean(secondaryResults, COEFF_ENTERTAINMENT_SECONDARY);
            double? metricError = score > 0 ? CalculateArithmeticMean(secondaryErrorResults) : (double?)null;

            // Stored under its own group name with the same ScoreResultName as the primary
            // categories.
            m_ResultBuilder.AddResult(StringTable.EntertainmentSecondaryScoreGroup(), StringTable.ScoreResultName(),
                score, "", metricError, resultSets);

        }

        /// <summary>
        /// Calculates extra entertainment secondary scores and adds resultSets for sub scores.
        /// </summary>
        private void CalculateEntertainmentExtraSecondaryScore()
        {
            // Same secondary result name as above, applied to the seven workloads of
            // CalculateEntertainmentExtraScore.
            List<double> secondaryResults = new List<double>();
            List<double> secondaryErrorResults = new List<double>();

            XElement resultSets = new XElement(StringTable.DecodeAt16448Len8());

            AddSecondaryResultSet(StringTable.DecodeAt16246Len72(), StringTable.DecodeAt16246Len72(), StringTable.DecodeAt20580Len30(), secondaryResults, secondaryErrorResults, resultSets);
            AddSecondaryResultSet(StringTable.DecodeAt20000Len76(), StringTable.DecodeAt20000Len76(), StringTable.DecodeAt20580Len30(), secondaryResults, secondaryErrorResults, resultSets);
            AddSecondaryResultSet(StringTable.DecodeAt13472Len66(), StringTable.DecodeAt13472Len66(), StringTable.DecodeAt20580Len30(), secondaryResults, secondaryErrorResults, resultSets);
            AddSecondaryResultSet(StringTable.DecodeAt12152Len80(), StringTable.DecodeAt12152Len80(), StringTable.DecodeAt20580Len30(), secondaryResults, secondaryErrorResults, resultSets);
            AddSecondaryResultSet(StringTable.WorkloadName28(), StringTable.WorkloadName28(), StringTable.DecodeAt20580Len30(), secondaryResults, secondaryErrorResults, resultSets);
            AddSecondaryResultSet(StringTable.WorkloadName29(), StringTable.WorkloadName29(), StringTable.DecodeAt20580Len30(), secondaryResults, secondaryErrorResults, resultSets);
            AddSecondaryResultSet(StringTable.WorkloadName30(), StringTable.WorkloadName30(), StringTable.DecodeAt20580Len30(), secondaryResults, secondaryErrorResults, resultSets);

            // Scaled with COEFF_ENTERTAINMENT_SECONDARY, the same as the other secondary
            // entertainment score.
            long score = CalculateGeometricMean(secondaryResults, COEFF_ENTERTAINMENT_SECONDARY);
            double? metricError = score > 0 ? CalculateArithmeticMean(secondaryErrorResults) : (double?)null;

            // The last AddResult call before CalculateBenchmarkScores takes the builder's XML into
            // m_Xml.
            m_ResultBuilder.AddResult(StringTable.EntertainmentExtraSecondaryScoreGroup(), StringTable.ScoreResultName(),
                score, "", metricError, resultSets);

        }

    }
}
