// A stand-in for PCMark7Manager.exe, the helper program that SystemManager starts for a run.
// The real helper changes the machine's state for a run ("stop") and puts it back ("restore");
// this one changes nothing. It is started with the benchmark's process id as its one argument,
// answers each command line on standard input with one line, and ends on "exit" or when its
// input closes.
using System;

namespace PCMark7Manager
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string command;
            while ((command = Console.ReadLine()) != null)
            {
                Console.WriteLine("ok " + command);
                if (command == "exit")
                {
                    return;
                }
            }
        }
    }
}
