/*
 * Declares reading and writing benchmark results held in an XML element. Workload queries are
 * keyed by set and workload, plus quantity for secondary values. Compound results carry an
 * optional residual, and named results carry their sets.
 */
namespace Minotec.BenchmarkUtility
{
	using System;
	using System.Collections.Generic;

	using System.Xml.Linq;

	public interface IResultBuilder
	{
		void SetBenchmarkXml(XElement resultXml);

		XElement GetBenchmarkXml();

		/// <summary>
		/// Primary and secondary queries come as XML elements, value strings or doubles, with the
		/// unit queried separately.
		/// </summary>
		IEnumerable<XElement> QueryWorkloadResultXmls(string set, string workload);

		IEnumerable<string> QueryWorkloadPrimaryResultValueStrings(string set, string workload);

		IEnumerable<double> QueryWorkloadPrimaryResultValues(string set, string workload);

		string QueryWorkloadPrimaryResultUnit(string set, string workload);

		IEnumerable<XElement> QueryWorkloadSecondaryResultXmls(string set, string workload, string quantity);

		IEnumerable<string> QueryWorkloadSecondaryResultValueStrings(string set, string workload, string quantity);

		IEnumerable<double> QueryWorkloadSecondaryResultValues(string set, string workload, string quantity);

		string QueryWorkloadSecondaryResultUnit(string set, string workload, string quantity);

		/// <summary>
		/// Residual is nullable, so a compound result can be added without one;
		/// QueryCompoundWorkloadResult returns a bool and hands back value, residual and unit
		/// through out parameters.
		/// </summary>
		void AddCompoundWorkloadResult(string set, string workload, string quantity, double value, double? residual);

		bool QueryCompoundWorkloadResult(string set, string workload, string quantity, out double value, out double? residual, out string unit);

		/// <summary>
		/// The obsolete overloads take sets as a list of names; the attribute points callers to the
		/// XElement overloads, and the compiler warns on each use.
		/// </summary>
		[Obsolete("Use AddResult(..., XElement) instead")]
		void AddResult(string name, string status, long value, string unit, double? residual, IEnumerable<string> sets);

		[Obsolete("Use AddResult(..., XElement) instead")]
		void AddResult(string name, string status, double value, string unit, double? residual, IEnumerable<string> sets);

		void AddResult(string name, string status, long value, string unit, double? residual, XElement sets);

		void AddResult(string name, string status, double value, string unit, double? residual, XElement sets);

		/// <summary>
		/// AddResultSet takes a plain double residual and an array of result values, unlike the
		/// nullable residual of AddResult.
		/// </summary>
		void AddResultSet(XElement sets, string setName, string workloadName, string quantity, string unit, double compoundResult, double residual, double[] resultValues);

		IEnumerable<string> QueryResultNames();

		void QueryResult(string name, out string status, out string value, out string unit, out string residual);

		IEnumerable<string> QueryResultSets(string resultName);

		IEnumerable<string> QueryResultSetWorkloads(string resultName, string setName);

		IEnumerable<string> QueryResultSetWorkloadQuantities(string resultName, string setName, string workloadName);

		/// <summary>
		/// Compound result and residual come back as nullable doubles through out parameters.
		/// </summary>
		void QueryResultSetWorkloadResults(string resultName, string setName, string workloadName, string quantity, out string unit, out double? compoundResult, out double? residual, out double[] resultValues);
	}
}
