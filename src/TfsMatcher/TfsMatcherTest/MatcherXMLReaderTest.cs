/*
 * Checks that reading matcher-input.xml from the test working directory yields 26 paths. That file
 * must therefore be present there with exactly 26 File elements.
 */
using System;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace TfsMatcher.Tests
{
    [TestClass]
    public class MatcherXMLReaderTest
    {
        [TestMethod]
        public void TestMatcherXMLReader()
        {

            MatcherXMLReader reader = new MatcherXMLReader("matcher-input.xml");
            Assert.AreEqual(reader.GetLocalPaths().Count,26);
        }
    }
}
