/*
 * Writes diagnostic text into the log directory that MainActivity.InitPath stores in
 * CommonSettings. Exception details are appended to the log file, and startup progress goes to
 * step.txt. Failures while writing are swallowed, so logging does not break the caller.
 */
using System;
using System.IO;
using DorveRio.Common;

namespace DorveRio.Droid
{
    public static class LogHelper
    {
        public static void Error(Exception e)
        {
            // Each entry is the timestamp, message and stack trace on their own lines, followed by
            // a blank line that keeps appended entries apart.
            Error(DateTimeOffset.Now.ToFullDateFormat() + "\r\n" + e.Message + "\r\n" + e.StackTrace + "\r\n\r\n");
        }

        public static void WriteStep(string stepText, int level = 0)
        {
            try
            {
                var stepFile = System.IO.Path.Combine(CommonSettings.TELRIRIXMobilLogPath, "step.txt");

                // A positive level restarts step.txt with a timestamped first entry. Level 0, or a
                // positive level while the file is still missing, only appends the bare text, so
                // that first line has no timestamp.
                if (level > 0 && File.Exists(stepFile))
                {
                    File.Delete(stepFile);

                    File.AppendAllText(stepFile, DateTimeOffset.Now.ToFullDateFormat() + "\r\n" + stepText + "\r\n");
                }
                else
                {
                    File.AppendAllText(stepFile, stepText + "\r\n");
                }
            }
            catch
            {
            }
        }

        static void Error(string text)
        {
            try
            {
                File.AppendAllText(DorveRio.Common.CommonSettings.TELRIRIXMobilLogFile, text);
            }
            catch
            {
            }
        }
    }
}
