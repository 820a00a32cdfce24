/*
 * Buffers log lines in memory and appends them, followed by a separator line, to matcher.log in
 * the current working directory only when FlushLogging is called.
 */
using System.Text;
using System.IO;

namespace TfsMatcher
{
    class MatcherLogger
    {
        private StringBuilder sbLogging = new StringBuilder();

        public void Log(string msg)
        {
            sbLogging.AppendLine(msg);
        }

        public void FlushLogging()
        {
            string filename = "matcher.log";
            sbLogging.AppendLine("------------------");
            File.AppendAllText(filename, sbLogging.ToString());
            sbLogging.Clear();
        }
    }
}
