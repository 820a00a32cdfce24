/*
 * Reads the input XML file and collects the text of every File element, at any depth, into a list
 * of local paths. GetLocalPaths triggers the read. DTDs are ignored and no external resolver is
 * used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace TfsMatcher
{
    class MatcherXMLReader
    {

        private string inputFile;
        private List<string> localPaths = new List<string>();

        public MatcherXMLReader(string inputFile)
        {
            this.inputFile = inputFile;
        }

        public List<string> GetLocalPaths()
        {
            ReadInputXml();
            return localPaths;
        }

        private void ReadInputXml()
        {
            try
            {
                XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
                using (XmlReader xmlReader = XmlReader.Create(inputFile, settings))
                {
                    // Casting an XElement to string gives all of its descendant text joined
                    // together, so <File>C:\a.cs</File> yields C:\a.cs.
                    IEnumerable<String> files = from item in XDocument.Load(xmlReader).Descendants("File")
                        select (String) item;
                    foreach (var local in files)
                    {
                        localPaths.Add(local);
                    }
                }
            }
            catch (System.IO.IOException e)
            {
                // A missing or unreadable file raises an IOException, which is printed here, so
                // the list stays empty. Malformed XML is not caught here and reaches the caller.
                Console.WriteLine(e.StackTrace);
            }
        }
    }
}
