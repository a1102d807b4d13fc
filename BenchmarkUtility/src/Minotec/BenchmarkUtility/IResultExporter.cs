/*
 * Declares exporting one result element, or many with a tag per element, to XML at a detail level.
 */
namespace Minotec.BenchmarkUtility
{
	using System.Collections.Generic;
	using System.Xml.Linq;

	public enum ResultExporterDetailLevel
	{
		None = 0,
		Scores = 1,
		PrimaryResults = 2,
		SecondaryResults = 4,
		Log = 8,
		SystemInfo = 16,
		RepeatIndices = 32,
		BenchmarkInfo = 64,
		ScoresPrimaryResults = 3,
		ScoresPrimarySecondaryResults = 7,
		All = 127,
		/// <summary>
		/// 115 is 1+2+16+32+64, which is everything except SecondaryResults and Log.
		/// </summary>
		Default = 115
	}

	public interface IResultExporter
	{
		XElement Export(IEnumerable<XElement> results, Dictionary<XElement, string> resultTags, ResultExporterDetailLevel details);

		XElement Export(XElement result, ResultExporterDetailLevel details);
	}
}
