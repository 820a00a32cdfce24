/*
 * Holds one result pair, a local path and the server path it maps to, in the form MatcherXMLWriter
 * writes out.
 */
namespace TfsMatcher
{
    class TfsMatch
    {
        public string LocalPath { get; set; }
        public string TfsServerPath { get; set; }

        public TfsMatch(string localPath, string tfsServerPath)
        {
            this.LocalPath = localPath;
            this.TfsServerPath = tfsServerPath;
        }
    }
}
