/*
 * Writes a logged failure as one line, the message followed by the exception's type and message,
 * to standard error.
 */
using System;

namespace ELLEDEX.Infrastructure.Log
{
    public static class Logger
    {
        public static void LogException(string message, Exception ex)
        {
            Console.Error.WriteLine(message + " " + ex.GetType().FullName + ": " + ex.Message);
        }
    }
}
