/*
 * Runs benchmark suites from the command line, exports saved result files, or does both, and turns
 * the outcome into an exit code. Main first reads every argument into the static fields and the
 * planner, and rejects bad input with exit code 2 before anything is created. It then builds one
 * UIController and routes its log to the console. It runs the planner, waits for the run, saves
 * and optionally exports the result, and finally exports any --result files. Exit code 1 means the
 * run erred or was canceled or the file export failed; 0 means success.
 */
using Minotec.BenchmarkUtility;
using Minotec.PCMark7.PCMarkEssence;
using System;
using System.Collections.Generic;

namespace BenchmarkClient
{
    internal class AppState
    {
        private static UIController uiController; 
        /// <summary>
        /// Subscribed to the controller's log in Main, so each log message of the run also appears
        /// on the console.
        /// </summary>
        public static void BenchmarkLogEvent(object sender, BenchmarkLogEventArgs args)
        {
            Console.WriteLine(args.Message);
        }

        public AppState()
        {
        }

        /// <summary>
        /// Names given with --suite, as typed; only the count is used later, to tell whether any
        /// suite was asked for.
        /// </summary>
        private static List<string> inputList = new List<string>();
        /// <summary>
        /// Path of the --definition XML file; null when it is not given.
        /// </summary>
        private static string inputValue = null;
        /// <summary>
        /// --result file paths, in the order given.
        /// </summary>
        private static List<string> extraList = new List<string>();
        /// <summary>
        /// --export target path; null when it is not given.
        /// </summary>
        private static string extraValue = null;
        /// <summary>
        /// Collects the enabled suites, any custom suite and the repeat count; filled while parsing
        /// and run afterwards.
        /// </summary>
        private static BenchmarkPlanner planner = new BenchmarkPlanner();
        private static bool optionA = true;
        private static bool optionB = true;
        private static bool optionC = false;
        private static bool optionD = false;
        /// <summary>
        /// One pass unless --repeat gives another count.
        /// </summary>
        private static int repeatCount = 1;
        private static string outputValue = null;
        private static bool optionE = false;
        /// <summary>
        /// Used by both export paths, for the new result and for the --result files.
        /// </summary>
        private static ResultExporterDetailLevel exportDetailLevel = ResultExporterDetailLevel.Default;

        /// <summary>
        /// PCMark7Cmd [--suite NAME]... [--definition FILE] [--repeat N] [--out FILE]
        /// [--export FILE] [--detail LEVEL] [--result FILE]...
        /// Runs the suites (and the custom definition), saves the result to the --out file (a new
        /// file in the default save folder without it) and exports it to the --export file. With
        /// only --result files, exports those to the --export file without a run.
        /// </summary>
        public static int Main(string[] args)
        {
            // Every option takes exactly one value, so the loop consumes arguments in pairs. An
            // option in last position, such as a lone "--suite", has no value and ends Main with
            // 2.
            for (int i = 0; i < args.Length; i++)
            {
                string option = args[i];
                if (i + 1 >= args.Length)
                {
                    Console.WriteLine("Missing value for " + option);
                    return 2;
                }
                // The pre-increment consumes the value, so the next pass starts at the next
                // option.
                string value = args[++i];
                BenchmarkSuite.SuiteType suite;
                int count;
                switch (option)
                {
                    case "--suite":
                        // Enum.TryParse also succeeds for numeric text such as "3" and for
                        // comma-separated names. The name check therefore also requires the value
                        // to equal one declared name, ignoring case. Custom is refused here
                        // because custom suites come only from --definition.
                        if (!Enum.TryParse(value, true, out suite) || !Array.Exists(Enum.GetNames(typeof(BenchmarkSuite.SuiteType)), name => string.Equals(name, value, StringComparison.OrdinalIgnoreCase)) || suite == BenchmarkSuite.SuiteType.Custom)
                        {
                            Console.WriteLine("Unknown suite: " + value);
                            return 2;
                        }
                        inputList.Add(value);
                        // The planner gets the parsed enum value, while inputList keeps the text
                        // as typed.
                        planner.EnableSuite(suite, true);
                        break;
                    case "--definition":
                        inputValue = value;
                        break;
                    case "--repeat":
                        // Rejects non-numbers and anything below 1, such as "0" or "-2".
                        if (!int.TryParse(value, out count) || count < 1)
                        {
                            Console.WriteLine("Not a repeat count: " + value);
                            return 2;
                        }
                        repeatCount = count;
                        break;
                    case "--out":
                        outputValue = value;
                        break;
                    case "--export":
                        extraValue = value;
                        break;
                    case "--detail":
                        // Matches names ignoring case; a failed parse ends Main with 2.
                        if (!Enum.TryParse(value, true, out exportDetailLevel))
                        {
                            Console.WriteLine("Unknown detail level: " + value);
                            return 2;
                        }
                        break;
                    case "--result":
                        extraList.Add(value);
                        break;
                    default:
                        Console.WriteLine("Unknown option: " + option);
                        return 2;
                }
            }
            // There must be work to do: at least one suite or a definition, or else result files
            // together with an export file. For example, "--result a.xml" without --export has
            // nowhere to export to, so Main exits with 2.
            if (inputList.Count == 0 && inputValue == null && (extraList.Count == 0 || extraValue == null))
            {
                Console.WriteLine("Nothing to do: give --suite or --definition, or --result files and an --export file");
                return 2;
            }

            // Created only after all input is valid. The handler is attached before the run
            // starts, so every run message reaches the console.
            uiController = new UIController();
            uiController.Log.OnBenchmarkLogEvent += new BenchmarkLogEventHandler(BenchmarkLogEvent);
            bool ok = true;
            if (inputList.Count > 0 || inputValue != null)
            {
                if (inputValue != null)
                {
                    // The definition file becomes a Custom suite beside the named suites.
                    // XElement.Load throws on a missing or malformed file, and that exception
                    // leaves Main.
                    BenchmarkSuite custom = new BenchmarkSuite(BenchmarkSuite.SuiteType.Custom);
                    custom.Definition = System.Xml.Linq.XElement.Load(inputValue);
                    planner.AddSuite(custom);
                }
                // Set after every suite is added, right before the run.
                planner.RepeatCount = repeatCount;
                uiController.BeginBenchmark();
                uiController.Run(planner);
                // Polls every 100 ms until the run stops, so the steps below never work on a run
                // still in progress.
                while (uiController.BenchmarkRun.Running)
                {
                    System.Threading.Thread.Sleep(100);
                }
                // The benchmark is ended and its result finalized before it is saved or exported.
                uiController.EndBenchmark();
                uiController.FinalizeResult();
                Console.WriteLine("Result saved to " + uiController.SaveUnique(outputValue ?? ""));
                // The new result goes to the --export file only when no --result files were given;
                // otherwise that file is kept for the export at the end.
                if (extraValue != null && extraList.Count == 0)
                {
                    uiController.Export(extraValue, exportDetailLevel);
                }
                // The export above does not affect ok; only an error or cancel of the run does.
                ok = !uiController.HasRunErred && !uiController.HasRunCanceled;
            }
            if (extraList.Count > 0 && extraValue != null)
            {
                // &= keeps a failed run at exit code 1 even if this export succeeds. This branch
                // also runs with no benchmark at all, using the controller created above.
                ok &= uiController.ExportFiles(extraList, extraValue, exportDetailLevel);
            }
            uiController.Close();
            return ok ? 0 : 1;
        }
    }
}
