/*
 * Writes two matches through MatcherXMLWriter into the test base directory and reads the Match
 * elements back with LINQ to XML. It compares only the number of entries, not their values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace TfsMatcher.Tests
{
    [TestClass]
    public class MatcherXMLWriterTest
    {
        [TestMethod]
        public void TestMatcherXMLWriter()
        {
            string filepath = AppDomain.CurrentDomain.BaseDirectory + "\\matcher-results.xml";
            List<TfsMatch> list = new List<TfsMatch>();
            list.Add(new TfsMatch("a","b"));
            list.Add(new TfsMatch("x","y"));

            MatcherXMLWriter.WriteToFile(filepath, list);

            var match = from item in XDocument.Load( filepath ).Descendants("Match")
                                       select new {
                        // The query runs lazily in the foreach below. Element() returns null for
                        // an absent child, so a Match lacking LocalPath or TfsServerPath would
                        // throw there instead of being skipped.
                        LocalPath      = item.Element("LocalPath").Value,
                        TfsServerPath = item.Element("TfsServerPath").Value
                    };

            List<TfsMatch> tfsMatches = new List<TfsMatch>();

            foreach (var m in match)
            {
                tfsMatches.Add(new TfsMatch(m.LocalPath, m.TfsServerPath));
            }

            Assert.AreEqual(list.Count, tfsMatches.Count);
        }
    }
}
