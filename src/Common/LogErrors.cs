using System;
using System.Diagnostics;

namespace Zenrovik.Common
{
    public static class LogErrors
    {
        /// <summary>
        /// Writes an error of a call to a web service to the trace listeners.
        /// </summary>
        public static void LogWebErrors(Exception ex)
        {
            Trace.TraceError(ex.ToString());
        }
    }
}
