using Minotec.BenchmarkUtility;
using Minotec.PCMark7.PCMarkEssence;
using System;
using System.Collections.Generic;

namespace BenchmarkClient
{
    /// <summary>
    /// Static settings for a run, all with their defaults set here.
    /// </summary>
    internal class AppState
    {
        private static UIController uiController; 
        /// <summary>
        /// Handler that echoes each benchmark log message to the console.
        /// </summary>
        public static void BenchmarkLogEvent(object sender, BenchmarkLogEventArgs args)
        {
            Console.WriteLine(args.Message);
        }

        public AppState()
        {
        }

        private static List<string> inputList = new List<string>();
        private static string inputValue = null;
        private static List<string> extraList = new List<string>();
        private static string extraValue = null;
        private static BenchmarkPlanner planner = new BenchmarkPlanner();
        private static bool optionA = true;
        private static bool optionB = true;
        private static bool optionC = false;
        private static bool optionD = false;
        private static int repeatCount = 1;
        private static string outputValue = null;
        private static bool optionE = false;
        private static ResultExporterDetailLevel exportDetailLevel = ResultExporterDetailLevel.Default;
    }
}
