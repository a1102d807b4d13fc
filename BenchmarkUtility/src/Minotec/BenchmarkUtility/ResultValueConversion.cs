using System.Globalization;

namespace Minotec.BenchmarkUtility
{
    /// <summary>
    /// Result values are written and read with the invariant culture, so a result file reads the
    /// same on every machine.
    /// </summary>
    public static class ResultValueConversion
    {
        /// <summary>
        /// Null when the text is not a number.
        /// </summary>
        public static double? ParseToDouble(string value)
        {
            double result;
            if (value != null && double.TryParse(value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out result))
            {
                return result;
            }
            return null;
        }

        public static long? ParseToLong(string value)
        {
            long result;
            if (value != null && long.TryParse(value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
            {
                return result;
            }
            return null;
        }

        public static string FormatStandardResult(double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }
    }
}
