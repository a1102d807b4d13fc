/*
 * Turns a benchmark result XML into derived scores. SetBenchmarkXml stores the document and
 * immediately runs Calculate, which loads it into a new result builder, computes ten scores in a
 * fixed order, and replaces the stored XML with the builder's output. Each score method passes a
 * list of set and workload names through AddPrimaryResult or AddSecondaryResult, which average the
 * repeated values of one workload, compute a relative error, record both with the builder and
 * collect a per-workload result set. The averages are combined by a scaled geometric mean rounded
 * to a whole number, and the relative errors by an arithmetic mean. A workload with no values
 * contributes an average of 0, which zeroes that score's product.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Linq;
using Minotec.BenchmarkUtility;

namespace Minotec.PCMark7.PCMarkEssence
{
    /// <summary>
    /// Each SetBenchmarkXml call discards the previous builder and recalculates from the XML given,
    /// so GetBenchmarkXml reflects only the last calculation.
    /// </summary>
    public class ScoreCalculator
    {

        /// <summary>
        /// Created afresh by each Calculate call; the Add helpers and every score method read from
        /// and write to this instance, so they can only run after Calculate has assigned it.
        /// </summary>
        IResultBuilder m_ResultBuilder;
        /// <summary>
        /// Holds the input XML from SetBenchmarkXml until the end of Calculate, then the builder's
        /// output with the added scores; null until the first SetBenchmarkXml.
        /// </summary>
        XElement m_Results;

        // Coefficients for the scores.
        static double CoeffPCMarkScore = 0.023809523809523808;
        /// <summary>
        /// The cast makes the division floating point; integer 1 / 13 would be 0 and every
        /// Lightweight score would be 0. The value works out to 1/26.
        /// </summary>
        static double CoeffLightweightScore = (double) 1 / 13 * 0.5;
        /// <summary>
        /// Equals 0.05, so a geometric mean of 200 gives a Productivity score of 10.
        /// </summary>
        static double CoeffProductivityScore = (double) 1 / 20;
        static double CoeffCreativityScore = (double) 1 / 2000;
        static double CoeffEntertainmentScore = 1.8518518518518519;
        /// <summary>
        /// With three workloads each averaging 960, the geometric mean is 960 and the Computation
        /// score is 1.
        /// </summary>
        static double CoeffComputationScore = (double) 1 / 960;
        /// <summary>
        /// Shared by the system and secondary storage scores, so the two are on the same scale.
        /// </summary>
        static double CoeffStorageScore = (double) 1 / 2400;
        /// <summary>
        /// Used by both raw storage scores, which read the raw_performance secondary quantity; it
        /// is one tenth of CoeffStorageScore.
        /// </summary>
        static double CoeffRawStorageScore = (double) 1 / 24000;

        /// <summary>
        /// Storing and calculating happen together, so the scores exist as soon as this returns,
        /// and a second call recalculates from the new XML with a new builder.
        /// </summary>
        public void SetBenchmarkXml(XElement resultXml)
        {
            m_Results = resultXml;

            Calculate();
        }

        /// <summary>
        /// Returns an empty benchmark element until SetBenchmarkXml has run; after that it returns
        /// the builder's output, not the XML originally passed in.
        /// </summary>
        public XElement GetBenchmarkXml()
        {
            if (m_Results == null)
                return new XElement("benchmark");
            else
                return m_Results;
        }

        private void Calculate()
        {
            // A new builder per calculation keeps results from an earlier XML out of this one.
            m_ResultBuilder = BenchmarkUtilityFactory.CreateResultBuilder();
            m_ResultBuilder.SetBenchmarkXml(m_Results);

            // All score methods work on the same builder, and each adds its own score to it in the
            // order called here.
            CalculatePCMarkScore();
            CalculateLightweightScore();
            CalculateProductivityScore();
            CalculateEntertainmentScore();
            CalculateCreativityScore();
            CalculateComputationScore();

            CalculateSystemStorageScore();
            CalculateRawSystemStorageScore();
            CalculateSecondaryStorageScore();
            CalculateRawSecondaryStorageScore();

            // Read back only after all ten scores are added, so the stored XML contains them.
            m_Results = m_ResultBuilder.GetBenchmarkXml();
        }

        /// <summary>
        /// Appends exactly one average and one relative error per call, so positions in avg and
        /// absError follow the caller's call order. Example: values 90 and 110 give an average of
        /// 100, a mean absolute deviation of 10 and a relative error of 0.1.
        /// </summary>
        private void AddPrimaryResult(string set, string workload, List<double> avg, List<double> absError, XElement sets)
        {
            double[] results = m_ResultBuilder.QueryWorkloadPrimaryResultValues(set, workload).ToArray();
            // An empty result array gives 0 here, because CalculateArithmeticMean divides by at
            // least 1.
            double avgV = CalculateArithmeticMean(results);
            avg.Add(avgV);

            double absErrorV = 0;
            // Guards the division; an average of 0 or below leaves the relative error at 0.
            if (avgV > 0)
            {
                absErrorV = CalculateAbsoluteError(results, avgV) / avgV;
            }
            absError.Add(absErrorV);

            // The compound result is recorded only when values exist, but the result set below is
            // added even for an empty array, so the score's sets element lists every workload it
            // uses. A workload named by several scores gets this call once per score.
            if (results.Count() > 0)
            {
                m_ResultBuilder.AddCompoundWorkloadResult(set, workload, "", avgV, absErrorV);
            }

            string unit = m_ResultBuilder.QueryWorkloadPrimaryResultUnit(set, workload);
            m_ResultBuilder.AddResultSet(sets, set, workload, "", unit, avgV, absErrorV, results);
        }

        /// <summary>
        /// Same steps as AddPrimaryResult, but reads the named secondary quantity, such as
        /// raw_performance, and records it under that quantity instead of an empty one.
        /// </summary>
        private void AddSecondaryResult(string set, string workload, string quantity, List<double> avg, List<double> absError, XElement sets)
        {
            double[] results = m_ResultBuilder.QueryWorkloadSecondaryResultValues(set, workload, quantity).ToArray();
            double avgV = CalculateArithmeticMean(results);
            avg.Add(avgV);

            double absErrorV = 0;
            if (avgV > 0)
            {
                absErrorV = CalculateAbsoluteError(results, avgV) / avgV;
            }
            absError.Add(absErrorV);

            if (results.Count() > 0)
            {
                m_ResultBuilder.AddCompoundWorkloadResult(set, workload, quantity, avgV, absErrorV);
            }

            string unit = m_ResultBuilder.QueryWorkloadSecondaryResultUnit(set, workload, quantity);
            m_ResultBuilder.AddResultSet(sets, set, workload, quantity, unit, avgV, absErrorV, results);
        }

        /// <summary>
        /// A string that ParseToDouble cannot parse becomes 0 at the same index, so the output
        /// length equals the input length; null or empty input gives an empty array.
        /// </summary>
        public static double[] ToDoubles(string[] strings)
        {
            if ((strings == null) ||
                (strings.Length < 1))
            {
                return new double[0];
            }

            int len = strings.Length;
            double[] values = new double[len];

            for (int i = 0; i < len; i++)
            {
                double? value = ResultValueConversion.ParseToDouble(strings[i]);

                values[i] = (value != null) ? (double)value : 0; // 0 is default for no parsed value.
            }

            return values;
        }

        /// <summary>
        /// Sorts the passed array in place, so the caller's array is reordered. For an even length
        /// it takes the upper middle: four values give index 2, the third smallest. Null or empty
        /// gives 0.
        /// </summary>
        private double CalculateMedian(double[] values)
        {
            if ((values == null) ||
                (values.Length < 1))
                return 0;

            int len = values.Length;
            int mIdx = len / 2;
            Array.Sort<double>(values);

            return values[mIdx];
        }

        /// <summary>
        /// Also sorts the caller's array in place before taking the first element; null or empty
        /// gives 0.
        /// </summary>
        private double CalculateMinimum(double[] values)
        {
            if ((values == null) ||
                (values.Length < 1))
                return 0;

            Array.Sort<double>(values);

            return values[0]; // List should contain sorted values now.
        }

        /// <summary>
        /// Sorts in place and takes the last element; null or empty gives 0.
        /// </summary>
        private double CalculateMaximum(double[] values)
        {
            if ((values == null) ||
                (values.Length < 1))
                return 0;

            int len = values.Length;
            Array.Sort<double>(values);

            return values[len - 1];
        }

        /// <summary>
        /// Mean absolute deviation from the given value: 90 and 110 from 100 give (10 + 10) / 2 =
        /// 10. The Add helpers divide this by the average to get a relative error. Null or empty
        /// gives 0.
        /// </summary>
        public static double CalculateAbsoluteError(double[] values, double from)
        {
            if ((values == null) ||
                (values.Length < 1))
                return 0;

            int len = values.Length;
            double error = 0;

            for (int i = 0; i < len; i++)
            {
                error += Math.Abs(values[i] - from);
            }

            return error / len;
        }

        /// <summary>
        /// Takes the square root of the summed squared deviations without dividing by the count: 90
        /// and 110 from 100 give sqrt(100 + 100), about 14.14. Null or empty gives 0.
        /// </summary>
        private double CalculateSquaredError(double[] values, double from)
        {
            if ((values == null) ||
                (values.Length < 1))
                return 0;

            int len = values.Length;
            double error = 0;

            for (int i = 0; i < len; i++)
            {
                error += Math.Pow(values[i] - from, 2);
            }

            return Math.Sqrt(error);
        }

        // NOTE! Gives the geometric mean only for a list of doubles.
        public static long CalculateGeometricMean(IEnumerable<double> list, double coeff)
        {
            // Math.Round rounds halves to even by default, so 2.5 becomes 2 and 3.5 becomes 4
            // before the cast to long.
            return (long)Math.Round(ScoreCalculator.CalculateGeometricMeanDouble(list, coeff));
        }


        // NOTE! Gives the geometric mean only for a list of doubles.
        public static double CalculateGeometricMeanDouble(IEnumerable<double> list, double coeff)
        {
            // Multiplies all values and then takes the n-th root, so one zero value makes the mean
            // 0. Example: 100 and 400 with coefficient 0.05 give sqrt(40000) = 200, times 0.05 =
            // 10.
            double mean = 1;
            double sum = 0;

            foreach (double value in list)
            {
                mean *= value;
                sum = sum + 1;
            }

            if (sum < 1) // Prevent possible dividing by zero.
                sum = 1;

            // With an empty list the product stays 1, so the result is the coefficient itself.
            mean = Math.Pow(mean, 1.0d / sum);

            return coeff * mean;
        }

        // NOTE! Gives the sum only for a list of doubles.
        public static double CalculateSum(IEnumerable<double> list)
        {
            // An empty list gives 0.
            double sum = 0;

            foreach (double value in list)
            {
                sum += value;
            }

            return sum;
        }

        // NOTE! Gives the arithmetic mean only for a list of doubles.
        public static double CalculateArithmeticMean(IEnumerable<double> list)
        {
            double mean = 0;
            double sum = 0;

            foreach (double value in list)
            {
                mean += value;
                sum = sum + 1;
            }

            if (sum < 1) // Prevent possible dividing by zero.
                sum = 1;

            // An empty list gives 0 / 1 = 0, which is what the Add helpers store as the average of
            // a workload without values.
            mean /= sum;

            return mean;
        }

        /// <summary>
        /// Combines nine workload averages from seven sets; the two video workloads share one set,
        /// as do web browsing and data decrypting.
        /// </summary>
        private void CalculatePCMarkScore()
        {
            // Video playback and transcoding

            List<double> avg = new List<double>();
            List<double> absError = new List<double>();

            // Collects the result set added by each helper call and is attached to the score by
            // AddResult below.
            XElement sets = new XElement("sets");

            AddPrimaryResult("Video playback and transcoding", "Video playback", avg, absError, sets);
            AddPrimaryResult("Video playback and transcoding", "Video transcoding - downscaling", avg, absError, sets);

            AddPrimaryResult("System storage - gaming", "System storage - gaming", avg, absError, sets);
            AddPrimaryResult("Graphics - DirectX 9", "Graphics - DirectX 9", avg, absError, sets);
            AddPrimaryResult("Image manipulation", "Image manipulation", avg, absError, sets);
            AddPrimaryResult("System storage - importing pictures", "System storage - importing pictures", avg, absError, sets);
            AddPrimaryResult("Web browsing and decrypting", "Web browsing", avg, absError, sets);
            AddPrimaryResult("Web browsing and decrypting", "Data decrypting", avg, absError, sets);
            AddPrimaryResult("System storage - Windows Defender", "System storage - Windows Defender", avg, absError, sets);

            // Ninth root of the product of the nine averages, scaled by CoeffPCMarkScore and
            // rounded.
            long score = CalculateGeometricMean(avg, CoeffPCMarkScore);

            // A score that rounds to 0, for example because a workload had no values, gets no
            // error value; otherwise the error is the mean of the per-workload relative errors.
            // The status passed is OK in both cases.
            double? absoluteError = (score > 0) ? CalculateArithmeticMean(absError) : (double?)null;
            m_ResultBuilder.AddResult("PCMark score", "OK", score, "", absoluteError, sets);
        }

        /// <summary>
        /// Six workloads, so the score is the sixth root of their product times
        /// CoeffLightweightScore.
        /// </summary>
        private void CalculateLightweightScore()
        {
            // Lightweight score

            List<double> avg = new List<double>();
            List<double> absError = new List<double>();

            XElement sets = new XElement("sets");

            AddPrimaryResult("Web browsing with 3 tabs", "Web browsing with 3 tabs", avg, absError, sets);
            AddPrimaryResult("System storage - adding music", "System storage - adding music", avg, absError, sets);
            AddPrimaryResult("Image manipulation", "Image manipulation", avg, absError, sets);
            AddPrimaryResult("System storage - importing pictures", "System storage - importing pictures", avg, absError, sets);
            AddPrimaryResult("Text editing", "Text editing", avg, absError, sets);
            AddPrimaryResult("System storage - starting applications", "System storage - starting applications", avg, absError, sets);

            long score = CalculateGeometricMean(avg, CoeffLightweightScore);

            double? absoluteError = (score > 0) ? CalculateArithmeticMean(absError) : (double?)null;
            m_ResultBuilder.AddResult("Lightweight score", "OK", score, "", absoluteError, sets);
        }

        /// <summary>
        /// Five workloads, several of which also appear in the PCMark and Lightweight scores and
        /// are queried again from the same builder.
        /// </summary>
        private void CalculateProductivityScore()
        {
            // Productivity score

            List<double> avg = new List<double>();
            List<double> absError = new List<double>();

            XElement sets = new XElement("sets");

            AddPrimaryResult("Web browsing and decrypting", "Web browsing", avg, absError, sets);
            AddPrimaryResult("Web browsing and decrypting", "Data decrypting", avg, absError, sets);
            AddPrimaryResult("System storage - Windows Defender", "System storage - Windows Defender", avg, absError, sets);
            AddPrimaryResult("Text editing", "Text editing", avg, absError, sets);
            AddPrimaryResult("System storage - starting applications", "System storage - starting applications", avg, absError, sets);

            long score = CalculateGeometricMean(avg, CoeffProductivityScore);

            double? absoluteError = (score > 0) ? CalculateArithmeticMean(absError) : (double?)null;
            m_ResultBuilder.AddResult("Productivity score", "OK",  score, "", absoluteError, sets);
        }

        /// <summary>
        /// Seven workloads enter avg directly and six DirectX 10 workloads go to separate lists, so
        /// the score is the eighth root of eight values.
        /// </summary>
        private void CalculateEntertainmentScore()
        {
            // Entertainment score

            List<double> avg = new List<double>();
            List<double> absError = new List<double>();

            XElement sets = new XElement("sets");

            AddPrimaryResult("Video playback and transcoding", "Video playback", avg, absError, sets);
            AddPrimaryResult("Video playback and transcoding", "Video transcoding - downscaling", avg, absError, sets);

            AddPrimaryResult("System storage - gaming", "System storage - gaming", avg, absError, sets);
            AddPrimaryResult("System storage - adding music", "System storage - adding music", avg, absError, sets);

            AddPrimaryResult("Graphics - DirectX 9", "Graphics - DirectX 9", avg, absError, sets);

            AddPrimaryResult("Web browsing with 2x3 tabs", "Web browsing 1", avg, absError, sets);
            AddPrimaryResult("Web browsing with 2x3 tabs", "Web browsing 2", avg, absError, sets);

            // Separate lists keep the six DirectX 10 averages out of avg, while their result sets
            // still go into the shared sets element.
            List<double> avgDX10 = new List<double>();
            List<double> absErrorDX10 = new List<double>();

            AddPrimaryResult("Graphics - DirectX 10 - texture fill", "Graphics - DirectX 10 - texture fill", avgDX10, absErrorDX10, sets);
            AddPrimaryResult("Graphics - DirectX 10 - color fill", "Graphics - DirectX 10 - color fill", avgDX10, absErrorDX10, sets);
            AddPrimaryResult("Graphics - DirectX 10 - POM", "Graphics - DirectX 10 - POM", avgDX10, absErrorDX10, sets);
            AddPrimaryResult("Graphics - DirectX 10 - GPU cloth", "Graphics - DirectX 10 - GPU cloth", avgDX10, absErrorDX10, sets);
            AddPrimaryResult("Graphics - DirectX 10 - GPU particles", "Graphics - DirectX 10 - GPU particles", avgDX10, absErrorDX10, sets);
            AddPrimaryResult("Graphics - DirectX 10 - Perlin noise", "Graphics - DirectX 10 - Perlin noise", avgDX10, absErrorDX10, sets);

            // Folds the six DirectX 10 averages into one geometric mean with coefficient 1, so
            // together they weigh as much as one other workload. A DirectX 10 workload without
            // values makes this entry 0, and with it the whole score.
            avg.Add(CalculateGeometricMeanDouble(avgDX10, 1));
            // Their relative errors are likewise averaged into one entry, which keeps absError the
            // same length as avg.
            absError.Add(CalculateArithmeticMean(absErrorDX10));

            long score = CalculateGeometricMean(avg, CoeffEntertainmentScore);

            double? absoluteError = (score > 0) ? CalculateArithmeticMean(absError) : (double?)null;
            m_ResultBuilder.AddResult("Entertainment score", "OK", score, "", absoluteError, sets);
        }

        /// <summary>
        /// Four workloads, combined as the fourth root of their product times CoeffCreativityScore.
        /// </summary>
        private void CalculateCreativityScore()
        {
            // Creativity score
            
            List<double> avg = new List<double>();
            List<double> absError = new List<double>();

            XElement sets = new XElement("sets");

            AddPrimaryResult("Image manipulation", "Image manipulation", avg, absError, sets);
            AddPrimaryResult("System storage - importing pictures", "System storage - importing pictures", avg, absError, sets);
            AddPrimaryResult("Video transcoding - high quality", "Video transcoding - high quality", avg, absError, sets);
            AddPrimaryResult("System storage - video editing", "System storage - video editing", avg, absError, sets);

            long score = CalculateGeometricMean(avg, CoeffCreativityScore);

            double? absoluteError = (score > 0) ? CalculateArithmeticMean(absError) : (double?)null;
            m_ResultBuilder.AddResult("Creativity score", "OK", score, "", absoluteError, sets);
        }

        /// <summary>
        /// Three workloads. The downscaling entry here comes from the set named Video transcoding -
        /// downscaling, not from the Video playback and transcoding set used by the PCMark and
        /// Entertainment scores.
        /// </summary>
        private void CalculateComputationScore()
        {
            // Computation score

            List<double> avg = new List<double>();
            List<double> absError = new List<double>();

            XElement sets = new XElement("sets");

            AddPrimaryResult("Video transcoding - downscaling", "Video transcoding - downscaling", avg, absError, sets);
            AddPrimaryResult("Video transcoding - high quality", "Video transcoding - high quality", avg, absError, sets);
            AddPrimaryResult("Image manipulation", "Image manipulation", avg, absError, sets);

            long score = CalculateGeometricMean(avg, CoeffComputationScore);

            double? absoluteError = (score > 0) ? CalculateArithmeticMean(absError) : (double?)null;
            m_ResultBuilder.AddResult("Computation score", "OK", score, "", absoluteError, sets);
        }

        /// <summary>
        /// Seven storage workloads scaled by the shared CoeffStorageScore; each set holds one
        /// workload of the same name.
        /// </summary>
        private void CalculateSystemStorageScore()
        {
            // System storage score

            List<double> avg = new List<double>();
            List<double> absError = new List<double>();

            XElement sets = new XElement("sets");

            AddPrimaryResult("System storage - Windows Defender", "System storage - Windows Defender", avg, absError, sets);
            AddPrimaryResult("System storage - importing pictures", "System storage - importing pictures", avg, absError, sets);
            AddPrimaryResult("System storage - video editing", "System storage - video editing", avg, absError, sets);
            AddPrimaryResult("System storage - Windows Media Center", "System storage - Windows Media Center", avg, absError, sets);
            AddPrimaryResult("System storage - adding music", "System storage - adding music", avg, absError, sets);
            AddPrimaryResult("System storage - starting applications", "System storage - starting applications", avg, absError, sets);
            AddPrimaryResult("System storage - gaming", "System storage - gaming", avg, absError, sets);

            long score = CalculateGeometricMean(avg, CoeffStorageScore);

            double? absoluteError = (score > 0) ? CalculateArithmeticMean(absError) : (double?)null;
            m_ResultBuilder.AddResult("System storage score",  "OK", score, "", absoluteError, sets);
        }

        /// <summary>
        /// Mirrors the system storage score over the Secondary storage sets and uses the same
        /// coefficient.
        /// </summary>
        private void CalculateSecondaryStorageScore()
        {
            // Secondary storage score

            List<double> avg = new List<double>();
            List<double> absError = new List<double>();

            XElement sets = new XElement("sets");

            AddPrimaryResult("Secondary storage - Windows Defender", "Secondary storage - Windows Defender", avg, absError, sets);
            AddPrimaryResult("Secondary storage - importing pictures", "Secondary storage - importing pictures", avg, absError, sets);
            AddPrimaryResult("Secondary storage - video editing", "Secondary storage - video editing", avg, absError, sets);
            AddPrimaryResult("Secondary storage - Windows Media Center", "Secondary storage - Windows Media Center", avg, absError, sets);
            AddPrimaryResult("Secondary storage - adding music", "Secondary storage - adding music", avg, absError, sets);
            AddPrimaryResult("Secondary storage - starting applications", "Secondary storage - starting applications", avg, absError, sets);
            AddPrimaryResult("Secondary storage - gaming", "Secondary storage - gaming", avg, absError, sets);

            long score = CalculateGeometricMean(avg, CoeffStorageScore);

            double? absoluteError = (score > 0) ? CalculateArithmeticMean(absError) : (double?)null;
            m_ResultBuilder.AddResult("Secondary storage score", "OK", score, "", absoluteError, sets);
        }

        /// <summary>
        /// Reads the raw_performance secondary quantity of the same seven system storage workloads
        /// through AddSecondaryResult and scales it by CoeffRawStorageScore.
        /// </summary>
        private void CalculateRawSystemStorageScore()
        {
            // Raw system storage score

            List<double> avg = new List<double>();
            List<double> absError = new List<double>();

            XElement sets = new XElement("sets");

            AddSecondaryResult("System storage - Windows Defender", "System storage - Windows Defender", "raw_performance", avg, absError, sets);
            AddSecondaryResult("System storage - importing pictures", "System storage - importing pictures", "raw_performance", avg, absError, sets);
            AddSecondaryResult("System storage - video editing", "System storage - video editing", "raw_performance", avg, absError, sets);
            AddSecondaryResult("System storage - Windows Media Center", "System storage - Windows Media Center", "raw_performance", avg, absError, sets);
            AddSecondaryResult("System storage - adding music", "System storage - adding music", "raw_performance", avg, absError, sets);
            AddSecondaryResult("System storage - starting applications", "System storage - starting applications", "raw_performance", avg, absError, sets);
            AddSecondaryResult("System storage - gaming", "System storage - gaming", "raw_performance", avg, absError, sets);
            
            long score = CalculateGeometricMean(avg, CoeffRawStorageScore);

            double? absoluteError = (score > 0) ? CalculateArithmeticMean(absError) : (double?)null;
            m_ResultBuilder.AddResult("Raw system storage score",  "OK", score, "", absoluteError, sets);
        }

        /// <summary>
        /// Same as the raw system storage score, but over the Secondary storage sets.
        /// </summary>
        private void CalculateRawSecondaryStorageScore()
        {
            // Raw secondary storage score

            List<double> avg = new List<double>();
            List<double> absError = new List<double>();

            XElement sets = new XElement("sets");

            AddSecondaryResult("Secondary storage - Windows Defender", "Secondary storage - Windows Defender", "raw_performance", avg, absError, sets);
            AddSecondaryResult("Secondary storage - importing pictures", "Secondary storage - importing pictures", "raw_performance", avg, absError, sets);
            AddSecondaryResult("Secondary storage - video editing", "Secondary storage - video editing", "raw_performance", avg, absError, sets);
            AddSecondaryResult("Secondary storage - Windows Media Center", "Secondary storage - Windows Media Center", "raw_performance", avg, absError, sets);
            AddSecondaryResult("Secondary storage - adding music", "Secondary storage - adding music", "raw_performance", avg, absError, sets);
            AddSecondaryResult("Secondary storage - starting applications", "Secondary storage - starting applications", "raw_performance", avg, absError, sets);
            AddSecondaryResult("Secondary storage - gaming", "Secondary storage - gaming", "raw_performance", avg, absError, sets);
            
            long score = CalculateGeometricMean(avg, CoeffRawStorageScore);

            double? absoluteError = (score > 0) ? CalculateArithmeticMean(absError) : (double?)null;
            m_ResultBuilder.AddResult("Raw secondary storage score", "OK", score, "", absoluteError, sets);
        }

    }

}
