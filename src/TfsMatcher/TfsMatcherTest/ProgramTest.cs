/*
 * Tests run the matcher end to end without a server. Each test gets a fresh temporary folder. Run
 * writes the input list and a workspaces file into it, points TFS_WORKSPACES at that file, calls
 * the program's entry point with that folder as the current directory, and returns the log. The
 * tests then check the results file and the log text.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace TfsMatcher.Tests
{
    [TestClass]
    public class ProgramTest
    {
        /// <summary>
        /// Fresh per test; input, workspaces, results and log files all live here, so no test sees
        /// another's files.
        /// </summary>
        private string folder;

        [TestInitialize]
        public void CreateFolder()
        {
            folder = Directory.CreateTempSubdirectory("matcher").FullName;
        }

        [TestCleanup]
        public void DeleteFolder()
        {
            Directory.Delete(folder, true);
        }

        [TestMethod]
        public void TestMatchingRun()
        {
            string sub = Path.Combine(folder, "Sub");
            string[] paths = { Path.Combine(folder, "A.cs"), Path.Combine(sub, "B.cs") };

            string log = Run(paths, (folder, "$/Team/Project"), (sub, "$/Team/Shared"));

            var matches = XDocument.Load(Path.Combine(folder, "matcher-results.xml")).Descendants("Match")
                .Select(m => (string)m.Element("LocalPath") + " -> " + (string)m.Element("TfsServerPath"));
            // B.cs maps to $/Team/Shared, not $/Team/Project, because the deepest covering working
            // folder wins: Sub has one more path segment than folder. The order must match the
            // input order.
            CollectionAssert.AreEqual(new[] { paths[0] + " -> $/Team/Project/A.cs", paths[1] + " -> $/Team/Shared/B.cs" }, matches.ToList());
            StringAssert.Contains(log, "FILES FROM XML: 2");
            StringAssert.Contains(log, "MATCHING TOOK");
        }

        [TestMethod]
        public void TestRunWithoutMappingWritesNoResults()
        {
            string results = Path.Combine(folder, "matcher-results.xml");

            // folder + "X" is a sibling name, not a parent: paths compare whole segment by
            // segment, so this working folder does not cover folder.
            string log = Run(new[] { Path.Combine(folder, "A.cs") }, (folder + "X", "$/Team/Other"));
            StringAssert.Contains(log, "No mapped workspace found for: " + folder);
            Assert.IsFalse(File.Exists(results));

            // A.cs is mapped but this file is not, and one unmapped file is enough for no results
            // file to be written.
            string outside = Path.Combine(Path.GetTempPath(), "Elsewhere", "C.cs");
            log = Run(new[] { Path.Combine(folder, "A.cs"), outside }, (folder, "$/Team/Project"));
            StringAssert.Contains(log, "ERROR: ");
            StringAssert.Contains(log, outside);
            Assert.IsFalse(File.Exists(results));
        }

        // Runs the program in the folder, with TFS_WORKSPACES naming a workspaces file of these working folders, and returns matcher.log.
        private string Run(string[] paths, params (string Local, string Server)[] workingFolders)
        {
            new XElement("Files", paths.Select(p => new XElement("File", p))).Save(Path.Combine(folder, "matcher-input.xml"));
            string workspaces = Path.Combine(folder, "workspaces.xml");
            new XElement("Workspaces", new XElement("Workspace", new XAttribute("server", "http://localhost:8080/tfs/DefaultCollection"),
                workingFolders.Select(f => new XElement("WorkingFolder", new XAttribute("local", f.Local), new XAttribute("server", f.Server)))))
                .Save(workspaces);

            // The current directory and environment variables are process-wide, so both are
            // restored in finally, even when Main throws.
            string currentDirectory = Directory.GetCurrentDirectory();
            string currentWorkspaces = Environment.GetEnvironmentVariable("TFS_WORKSPACES");
            try
            {
                Directory.SetCurrentDirectory(folder);
                Environment.SetEnvironmentVariable("TFS_WORKSPACES", workspaces);
                // Main is non-public and static, hence the binding flags; it gets no arguments.
                typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[0] });
            }
            finally
            {
                Directory.SetCurrentDirectory(currentDirectory);
                Environment.SetEnvironmentVariable("TFS_WORKSPACES", currentWorkspaces);
            }
            return File.ReadAllText(Path.Combine(folder, "matcher.log"));
        }
    }
}
