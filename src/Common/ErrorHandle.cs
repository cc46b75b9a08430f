/*
 * Appends time-stamped messages to App_Data/error.log. The lock keeps threads from writing at the
 * same moment, and a failed write is swallowed so it does not reach the caller.
 */
using System;
using System.IO;

namespace Common
{
    public static class ErrorHandle
    {
        private static readonly object locker = new object();

        public static void WriteError(string message)
        {
            try
            {
                lock (locker)
                {
                    File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data", "error.log"),
                        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine);
                }
            }
            catch
            {
            }
        }

        public static void WriteError(Exception ex)
        {
            WriteError(ex.ToString());
        }
    }
}
