/*
 * Exception type whose only addition is a message-taking constructor.
 */
using System;

namespace Minotec.BenchmarkUtility
{
    public class SystemInfoException : Exception
    {
        public SystemInfoException(string message) : base(message)
        {
        }
    }
}
