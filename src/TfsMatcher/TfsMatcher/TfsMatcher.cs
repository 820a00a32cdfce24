/*
 * Resolves local file paths to version-control server paths using the workspace mapped at a root
 * directory. The constructor looks up the mapping in the local workspace cache, connects to that
 * workspace's collection and keeps the Workspace for GetServerPath. It flushes its own log
 * whatever the outcome.
 */
using System;
using Microsoft.TeamFoundation.Client;
using Microsoft.TeamFoundation.VersionControl.Client;

namespace TfsMatcher
{
    class TfsMatcher
    {
        private MatcherLogger logger = new MatcherLogger();
        private Workspace workspace;
        public bool isReady = true;

        public TfsMatcher( string rootDir )
        {
            try
            {
                WorkspaceInfo info = Workstation.Current.GetLocalWorkspaceInfo(rootDir);
                if (info != null)
                {
                    TfsTeamProjectCollection tfsTPC = new TfsTeamProjectCollection(info.ServerUri);
                    this.workspace = info.GetWorkspace(tfsTPC);
                    logger.Log("LOGGING FOR DIR: " + rootDir);
                }
                else
                {
                    logger.Log("No mapped workspace found for: " + rootDir);
                    // isReady is cleared only here, when no workspace is mapped. Program checks it
                    // before calling GetServerPath.
                    this.isReady = false;
                }
                
            }
            catch (Exception e)
            {
                logger.Log("ERROR: " + e.Message);
                logger.Log(e.StackTrace);
            }
            finally
            {
                logger.FlushLogging();
            }

        }
        
        public string GetServerPath(string localPath)
        {
            return this.workspace.GetServerItemForLocalItem(localPath);
        }
    }
}
