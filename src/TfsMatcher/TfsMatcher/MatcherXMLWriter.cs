/*
 * Writes matches to an XML file as a Matches root. It holds one Match element per entry, in list
 * order, each with LocalPath and TfsServerPath children.
 */
using System.Collections.Generic;
using System.Xml;

namespace TfsMatcher
{
    class MatcherXMLWriter
    {
        public static void WriteToFile(string filepath, List<TfsMatch> matches )
        {
            // XmlWriter.Create replaces any existing file at the path. Disposing the writer at the
            // end of the using block flushes the output.
            using (XmlWriter writer = XmlWriter.Create(filepath))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement("Matches");
                foreach (TfsMatch match in matches)
                {
                    writer.WriteStartElement("Match");
                    writer.WriteElementString("LocalPath", match.LocalPath);
                    writer.WriteElementString("TfsServerPath", match.TfsServerPath);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
        }
    }
}
