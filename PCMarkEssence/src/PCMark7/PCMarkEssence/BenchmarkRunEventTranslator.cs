/*
 * Turns one benchmark run event into a single log line: a bracketed tag, then details that depend
 * on the event type. The constructor fixes whether verbose mode is on. In verbose mode, the
 * workload begin and end events for init, work and deinit also produce text. Any event type not
 * listed in either switch gives an empty string. Set events show their position and pass. A
 * workload result is reformatted through ResultParser when its message holds a number and one more
 * word; otherwise the raw message is shown.
 */
using System;
using Minotec.BenchmarkUtility;

namespace Minotec.PCMark7.PCMarkEssence
{
    public class BenchmarkRunEventTranslator : IBenchmarkRunEventTranslator
    {
        public BenchmarkRunEventTranslator(bool verboseLog)
        {
            _VerboseLog = verboseLog;
        }

        public string Translate(BenchmarkRunEventArgs args)
        {
            string message = "";

            // These cases cover set-level and run-level events, which are always translated.
            switch (args.m_Type)
            {
                case BenchmarkRunEventArgs.Type.BeginBenchmark:
                    message += "[Begin benchmark]";
                    break;
                case BenchmarkRunEventArgs.Type.EndBenchmark:
                    message += "[End benchmark]";
                    break;
                case BenchmarkRunEventArgs.Type.BeginSet:
                    message += "[Begin set] " + SetDetails(args);
                    break;
                case BenchmarkRunEventArgs.Type.EndSet:
                    message += "[End set] " + SetDetails(args);
                    break;
                case BenchmarkRunEventArgs.Type.BeginSetInit:
                    message += "[Begin set init]";
                    break;
                case BenchmarkRunEventArgs.Type.EndSetInit:
                    message += "[End set init]";
                    break;
                case BenchmarkRunEventArgs.Type.BeginSetWork:
                    message += "[Begin set work]";
                    break;
                case BenchmarkRunEventArgs.Type.EndSetWork:
                    message += "[End set work]";
                    break;
                case BenchmarkRunEventArgs.Type.BeginSetDeinit:
                    message += "[Begin set deinit]";
                    break;
                case BenchmarkRunEventArgs.Type.EndSetDeinit:
                    message += "[End set deinit]";
                    break;
                case BenchmarkRunEventArgs.Type.Cancel:
                    message += "[Canceled]";
                    break;
                case BenchmarkRunEventArgs.Type.Error:
                    message += "[Error] " + args.m_Message;
                    break;
                case BenchmarkRunEventArgs.Type.WorkloadResult:
                    message += "[Workload Result] " + WorkloadResultDetails(args);
                    break;
                case BenchmarkRunEventArgs.Type.WorkloadLog:
                    message += "[Workload Log] " + WorkloadDetails(args);
                    break;
            }

            // Print info for all verbose log events 
            if (_VerboseLog)
            {
                // These types are not in the first switch, so at most one tag is ever added. With
                // verbose mode off, these events give "".
                switch (args.m_Type)
                {
                    case BenchmarkRunEventArgs.Type.BeginWorkloadSingleInit:
                        message += "[Begin Workload Single Init] " + WorkloadDetails(args);
                        break;
                    case BenchmarkRunEventArgs.Type.EndWorkloadSingleInit:
                        message += "[End Workload Single Init] " + WorkloadDetails(args);
                        break;
                    case BenchmarkRunEventArgs.Type.BeginWorkloadInit:
                        message += "[Begin Workload Init] " + WorkloadDetails(args);
                        break;
                    case BenchmarkRunEventArgs.Type.EndWorkloadInit:
                        message += "[End Workload Init] " + WorkloadDetails(args);
                        break;
                    case BenchmarkRunEventArgs.Type.BeginWorkloadWork:
                        message += "[Begin Workload Work] " + WorkloadDetails(args);
                        break;
                    case BenchmarkRunEventArgs.Type.BeginWorkloadWorkExtra:
                        message += "[Begin Workload Work Extra] " + WorkloadDetails(args);
                        break;
                    case BenchmarkRunEventArgs.Type.EndWorkloadWork:
                        message += "[End Workload Work] " + WorkloadDetails(args);
                        break;
                    case BenchmarkRunEventArgs.Type.BeginWorkloadDeinit:
                        message += "[Begin Workload Deinit] " + WorkloadDetails(args);
                        break;
                    case BenchmarkRunEventArgs.Type.EndWorkloadDeinit:
                        message += "[End Workload Deinit] " + WorkloadDetails(args);
                        break;
                }
            }

            return message;
        }

        private static string SetDetails(BenchmarkRunEventArgs args)
        {
            // Example: SetIndex 2, TotalSets 5, TotalRepeats 3, RepeatIndex 1, Set "S" and an
            // empty message give "2/5 (pass 1/3) S".
            string suitePart = args.m_SetIndex + "/" + args.m_TotalSets + " ";
            // The pass text is left out for a single repeat: TotalRepeats 1 gives "2/5 S".
            if (args.m_TotalRepeats > 1)
            {
                suitePart += ("(pass " + args.m_RepeatIndex + "/" + args.m_TotalRepeats + ") ");
            }
            suitePart += args.m_Set;
            
            if (args.m_Message != "") suitePart += " " + args.m_Message;

            return suitePart;
        }

        private static string WorkloadDetails(BenchmarkRunEventArgs args)
        {
            // The workload name is always followed by a space. A non-empty message adds another
            // space before it, so the message follows the name after two spaces.
            string workloadPart = args.m_Workload + " ";
            
            if (args.m_Message != "") workloadPart += " " + args.m_Message;
            
            return workloadPart;
        }

        private static string WorkloadResultDetails(BenchmarkRunEventArgs args)
        {
            string workloadPart = args.m_Workload + " ";

            char[] delimiter = new char[] { ' ' };
            // Splits on single spaces and drops empty entries, so runs of spaces do not create
            // extra tokens.
            string[] parts = args.m_Message.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);

            // Add the frame rate if the message was parsed successfully.
            if (parts.Length == 2)
            {
                // Only a message of exactly two tokens whose first token parses as a number is
                // reformatted. Example: "12.5 x" gives 12.5 and "x". A message of three tokens, or
                // a first token that is not a number, falls through to the raw message.
                double? rawResult = ResultValueConversion.ParseToDouble(parts[0]);
                if (rawResult != null)
                {
                    // The formatting is chosen from the set and workload names of the event,
                    // together with the number and the second token.
                    string formattedResult = ResultParser.FormatWorkloadResult(
                        new ResultParser.WorkloadSpecifier(args.m_Set, args.m_Workload),
                        rawResult.Value,
                        parts[1]);
                    workloadPart += " " + formattedResult;
                    return workloadPart;
                }
            }

            // Default behavior is to just display the message.
            if (args.m_Message != "") workloadPart += " " + args.m_Message;
            
            return workloadPart;
        }

        /// <summary>
        /// Set once in the constructor; it decides whether Translate produces text for the workload
        /// phase events.
        /// </summary>
        private bool _VerboseLog;

    } // BenchmarkRunEventTranslator
} // namespace Minotec.PCMark7.PCMarkEssence
