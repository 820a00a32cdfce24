/*
 * Integration check: needs a workspace mapped at C:\TFS\GatedCheckinTest on the running machine
 * and a reachable server, and expects one file's exact server path.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace TfsMatcher.Tests
{
    [TestClass]
    public class TfsMatcherTest
    {

        [TestMethod]
        public void TestTfsMatcher()
        {
            TfsMatcher matcher = new TfsMatcher("C:\\TFS\\GatedCheckinTest");

            Assert.AreEqual(matcher.GetServerPath("C:\\TFS\\GatedCheckinTest\\GatedCheckinTest\\BloatClass1.cs"), "$/Demo Mentoring/Test Solutions/GatedCheckinTest/GatedCheckinTest/BloatClass1.cs");
        }
    }
}
