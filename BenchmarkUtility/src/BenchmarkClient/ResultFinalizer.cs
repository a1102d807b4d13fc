/*
 * Turns a finished benchmark run into the contents of a result package. The run's benchmark XML
 * passes through a ScoreCalculator into an application info builder, and FillApplicationInfo adds
 * to that builder. The package is then cleared and refilled with optional system info, the
 * builder's XML text as Result, and product fields from StringTable.
 */
using Minotec.BenchmarkUtility;
using Minotec.PCMark7.PCMarkEssence;

namespace BenchmarkClient {
    internal partial class ResultFinalizer {
        public static void FinalizeResult(UIController controller, BenchmarkPlanner planner, IResultPackage resultPackage) {
            ScoreCalculator calc = new ScoreCalculator();
            calc.SetBenchmarkXml(controller.BenchmarkRun.GetBenchmarkXml());
            IApplicationInfoBuilder appInfoBuilder = BenchmarkUtilityFactory.CreateApplicationInfoBuilder();
            appInfoBuilder.SetBenchmarkXml(calc.GetBenchmarkXml());

            // FillApplicationInfo must act on the builder before its XML is read into the package below.
            FillApplicationInfo(controller, planner, appInfoBuilder);

            // Clearing first drops whatever an earlier run left, so only the fields set below
            // remain.
            resultPackage.Clear();

            if (controller.Options.SystemInfo)
                resultPackage.ReadSystemInfo(controller.SystemInfo);
            resultPackage.Result = appInfoBuilder.GetBenchmarkXml().ToString();

            resultPackage.ProductId = StringTable.DecodeAt22800Len4();
            resultPackage.ProductName = StringTable.Ф();
            resultPackage.ProductVersion = StringTable.θ();
            resultPackage.CustomVersion = "";
        }
    }
}
