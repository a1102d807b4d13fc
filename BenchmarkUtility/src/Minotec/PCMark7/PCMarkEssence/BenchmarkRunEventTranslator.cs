/*
 * Turns benchmark run events into one-line log texts. Translate picks a fixed StringTable prefix
 * by event type and, for set and workload events, appends details built by the static helpers.
 * Workload init, work and deinit events are translated only when verbose logging was chosen at
 * construction. Event types listed in neither switch, and workload-phase events without verbose
 * logging, give an empty string.
 */
using System;

using Minotec.BenchmarkUtility;
using BenchmarkClient;

namespace Minotec.PCMark7.PCMarkEssence
{
    public class BenchmarkRunEventTranslator : IBenchmarkRunEventTranslator
    {
        /// <summary>
        /// Fixed for the translator's lifetime; it only gates the second switch in Translate.
        /// </summary>
        private bool m_VerboseLogging;

        public BenchmarkRunEventTranslator(bool verboseLog)
        {
            m_VerboseLogging = verboseLog;
        }
        public string Translate(BenchmarkRunEventArgs args)
        {
            string translation = "";

            // The two switches cover different event types, so at most one prefix is added to the
            // empty string.
            switch (args.m_Type)
            {
                case BenchmarkRunEventArgs.Type.BeginBenchmark:
                    translation += StringTable.DecodeAt32948Len34();
                    break;
                case BenchmarkRunEventArgs.Type.EndBenchmark:
                    translation += StringTable.DecodeAt12302Len30();
                    break;
                case BenchmarkRunEventArgs.Type.BeginSet:
                    translation += StringTable.DecodeAt31914Len24() + BenchmarkSetInfo(args);
                    break;
                case BenchmarkRunEventArgs.Type.EndSet:
                    translation += StringTable.DecodeAt9574Len20() + BenchmarkSetInfo(args);
                    break;
                case BenchmarkRunEventArgs.Type.BeginSetInit:
                    translation += StringTable.DecodeAt30784Len32();
                    break;
                case BenchmarkRunEventArgs.Type.EndSetInit:
                    translation += StringTable.DecodeAt30238Len28();
                    break;
                case BenchmarkRunEventArgs.Type.BeginSetWork:
                    translation += StringTable.DecodeAt29702Len32();
                    break;
                case BenchmarkRunEventArgs.Type.EndSetWork:
                    translation += StringTable.DecodeAt34766Len28();
                    break;
                case BenchmarkRunEventArgs.Type.BeginSetDeinit:
                    translation += StringTable.DecodeAt28766Len36();
                    break;
                case BenchmarkRunEventArgs.Type.EndSetDeinit:
                    translation += StringTable.DecodeAt28346Len32();
                    break;
                case BenchmarkRunEventArgs.Type.Cancel:
                    translation += StringTable.DecodeAt27452Len20();
                    break;
                case BenchmarkRunEventArgs.Type.Error:
                    // Error events carry their text in m_Message, which is appended without
                    // formatting.
                    translation += StringTable.DecodeAt27270Len16() + args.m_Message;
                    break;
                case BenchmarkRunEventArgs.Type.WorkloadResult:
                    translation += StringTable.DecodeAt26664Len36() + WorkloadResultInfo(args);
                    break;
                case BenchmarkRunEventArgs.Type.WorkloadLog:
                    translation += StringTable.DecodeAt25958Len30() + WorkloadLogInfo(args);
                    break;
            }

            if (m_VerboseLogging)
            {
                switch (args.m_Type)
                {
                    case BenchmarkRunEventArgs.Type.BeginWorkloadSingleInit:
                        translation += StringTable.DecodeAt25710Len58() + WorkloadLogInfo(args);
                        break;
                    case BenchmarkRunEventArgs.Type.EndWorkloadSingleInit:
                        translation += StringTable.DecodeAt24584Len54() + WorkloadLogInfo(args);
                        break;
                    case BenchmarkRunEventArgs.Type.BeginWorkloadInit:
                        translation += StringTable.DecodeAt23712Len44() + WorkloadLogInfo(args);
                        break;
                    case BenchmarkRunEventArgs.Type.EndWorkloadInit:
                        translation += StringTable.DecodeAt22882Len40() + WorkloadLogInfo(args);
                        break;
                    case BenchmarkRunEventArgs.Type.BeginWorkloadWork:
                        translation += StringTable.DecodeAt22576Len44() + WorkloadLogInfo(args);
                        break;
                    case BenchmarkRunEventArgs.Type.BeginWorkloadWorkExtra:
                        translation += StringTable.DecodeAt21638Len56() + WorkloadLogInfo(args);
                        break;
                    case BenchmarkRunEventArgs.Type.EndWorkloadWork:
                        translation += StringTable.DecodeAt21152Len40() + WorkloadLogInfo(args);
                        break;
                    case BenchmarkRunEventArgs.Type.BeginWorkloadDeinit:
                        translation += StringTable.DecodeAt20532Len48() + WorkloadLogInfo(args);
                        break;
                    case BenchmarkRunEventArgs.Type.EndWorkloadDeinit:
                        translation += StringTable.DecodeAt19660Len44() + WorkloadLogInfo(args);
                        break;
                }
            }

            return translation;
        }

        /// <summary>
        /// Formats set progress in this order: the index and total joined by one StringTable text,
        /// then a separator, then the repeat position (only when more than one repeat is planned),
        /// then the set name and any message. Example: set 2 of 5, on repeat 1 of 3, gives 2, 5, 1
        /// and 3 in that order before the set name. With one repeat, the repeat part is left out.
        /// </summary>
        static string BenchmarkSetInfo(BenchmarkRunEventArgs args)
        {
            string setInfo = args.m_SetIndex + StringTable.DecodeAt358Len2() + 
                             args.m_TotalSets + StringTable.Separator();

            if (args.m_TotalRepeats > 1)
            {
                setInfo += StringTable.DecodeAt18920Len12() + args.m_RepeatIndex +
                    StringTable.DecodeAt358Len2() + args.m_TotalRepeats +
                    StringTable.RepeatSuffix();
            }
            setInfo += args.m_Set;
            if (args.m_Message != "")
                setInfo += StringTable.Separator() + args.m_Message;
            return setInfo;
        }

        static string WorkloadLogInfo(BenchmarkRunEventArgs args)
        {
            // The separator follows the workload name even when there is no message, and a second
            // separator precedes a non-empty message.
            string message = args.m_Workload + StringTable.Separator();
            if (args.m_Message != "")
                message += StringTable.Separator() + args.m_Message;
            return message;
        }

        static string WorkloadResultInfo(BenchmarkRunEventArgs args)
        {
            // Expects m_Message to hold a number and a unit separated by spaces; for example,
            // "12.5 MB/s" splits into "12.5" and "MB/s". Runs of spaces count as one because empty
            // entries are dropped.
            string message = args.m_Workload + StringTable.Separator();
            char[] split = { ' ' };
            string[] numberUnit = args.m_Message.Split(split, StringSplitOptions.RemoveEmptyEntries);
            // Any other token count, or a first token that does not parse, falls through to
            // appending the raw message.
            if (numberUnit.Length == 2)
            {
                double? number = ResultValueConversion.ParseToDouble(numberUnit[0]);
                if (number != null)
                {
                    // Formatting is delegated to ResultParser with the set and workload as
                    // specifier, and the formatted text replaces the raw message.
                    string result = ResultParser.FormatWorkloadResult(new ResultParser.WorkloadSpecifier(args.m_Set, args.m_Workload), number.Value, numberUnit[1]);
                    message += StringTable.Separator() + result;
                    return message;
                }
            }

            if (args.m_Message != "")
                message += StringTable.Separator() + args.m_Message;
            return message;
        }
    }
}
