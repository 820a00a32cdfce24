// A stand-in for the TFS client library (Microsoft.TeamFoundationServer.ExtendedClient) and for the TFS server,
// with no network: the workspaces and their working folders are read from the XML file that the environment
// variable TFS_WORKSPACES names, else from workspaces.xml beside the running program; without that file there
// are no workspaces. Local paths compare ignoring case, with '\' and '/' both as separators.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.TeamFoundation.Client
{
    public class TfsTeamProjectCollection
    {
        public TfsTeamProjectCollection(Uri uri)
        {
        }
    }
}

namespace Microsoft.TeamFoundation.VersionControl.Client
{
    using Microsoft.TeamFoundation.Client;

    public class Workstation
    {
        public static Workstation Current { get; } = new Workstation();

        public WorkspaceInfo GetLocalWorkspaceInfo(string path)
        {
            string file = Environment.GetEnvironmentVariable("TFS_WORKSPACES")
                ?? Path.Combine(AppContext.BaseDirectory, "workspaces.xml");
            if (!File.Exists(file))
            {
                return null;
            }
            XElement workspace = XDocument.Load(file).Root.Elements("Workspace")
                .FirstOrDefault(w => Workspace.FindWorkingFolder(w, path) != null);
            return workspace == null ? null : new WorkspaceInfo(workspace);
        }
    }

    public class WorkspaceInfo
    {
        private XElement workspace;

        internal WorkspaceInfo(XElement workspace)
        {
            this.workspace = workspace;
        }

        public Uri ServerUri
        {
            get { return new Uri((string)workspace.Attribute("server")); }
        }

        /// <summary>
        /// This stub ignores the collection and builds the workspace from the file, unlike the real
        /// client, which gets it through the collection's server.
        /// </summary>
        public Workspace GetWorkspace(TfsTeamProjectCollection collection)
        {
            return new Workspace(workspace);
        }
    }

    public class Workspace
    {
        private XElement workspace;

        internal Workspace(XElement workspace)
        {
            this.workspace = workspace;
        }

        public string GetServerItemForLocalItem(string localItem)
        {
            XElement folder = FindWorkingFolder(workspace, localItem);
            if (folder == null)
            {
                throw new InvalidOperationException("No working folder mapping for " + localItem);
            }
            string server = (string)folder.Attribute("server");
            string rest = string.Join("/", Split(localItem).Skip(Split((string)folder.Attribute("local")).Length));
            return rest.Length == 0 ? server : server.TrimEnd('/') + "/" + rest;
        }

        // The deepest working folder at the local path or above it, else null.
        internal static XElement FindWorkingFolder(XElement workspace, string localPath)
        {
            string[] path = Split(localPath);
            return workspace.Elements("WorkingFolder")
                .Select(f => new { Folder = f, Local = Split((string)f.Attribute("local")) })
                .Where(f => f.Local.Length <= path.Length
                    && f.Local.SequenceEqual(path.Take(f.Local.Length), StringComparer.OrdinalIgnoreCase))
                .OrderByDescending(f => f.Local.Length)
                .Select(f => f.Folder)
                .FirstOrDefault();
        }

        private static string[] Split(string path)
        {
            return path.Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
