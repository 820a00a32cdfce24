/*
 * Runs one matching pass. It reads local paths from matcher-input.xml, resolves each one to its
 * server path through the workspace mapped to the current directory, and writes the pairs to
 * matcher-results.xml. Progress and timing go to a MatcherLogger that is flushed in the finally
 * block, so its buffered lines reach matcher.log even when an exception is thrown. All three files
 * are resolved against the working directory.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace TfsMatcher
{
    class Program
    {
        [ExcludeFromCodeCoverage]
        static void Main(string[] args)
        {
            //input and output files
            String MATCHER_INPUT_FILE = "matcher-input.xml";
            String MATCHER_OUTPUT_FILE = "matcher-results.xml";

            MatcherLogger logger = new MatcherLogger();
            try
            {
                logger.Log("-----------------------------------------------");
                logger.Log("MATCHER RUN: " + DateTime.Now);

                DateTime startTime = DateTime.Now;

                //read input xml
                MatcherXMLReader inputReader = new MatcherXMLReader(MATCHER_INPUT_FILE);
                List<string> LOCAL_PATHS = inputReader.GetLocalPaths();
                logger.Log("FILES FROM XML: " + LOCAL_PATHS.Count);

                //initialize tfsMatcher
                TfsMatcher tfsMatcher = new TfsMatcher(Directory.GetCurrentDirectory());
                // When no workspace is mapped, no results file is written. The reason is already
                // in matcher.log, because TfsMatcher flushes its own logger in its constructor,
                // ahead of this run's lines.
                if (tfsMatcher.isReady)
                {
                    List<TfsMatch> listOfMatches = new List<TfsMatch>();

                    //For every local file from file, map to tfs server
                    foreach (string localPath in LOCAL_PATHS)
                    {
                        string serverPath = tfsMatcher.GetServerPath(localPath);
                        listOfMatches.Add(new TfsMatch(localPath, serverPath));
                    }

                    //write results to output xml
                    MatcherXMLWriter.WriteToFile(MATCHER_OUTPUT_FILE, listOfMatches);

                    DateTime endTime = DateTime.Now;
                    TimeSpan duration = endTime - startTime;
                    // TotalSeconds is fractional, so a run lasting two and a half seconds logs its
                    // duration as 2.5 followed by "s!".
                    logger.Log("MATCHING TOOK " + duration.TotalSeconds + "s!");
                }

            }
            catch (Exception e)
            {
                logger.Log("ERROR: " + e.Message + " at " + e.TargetSite);
                logger.Log(e.StackTrace);
            }
            finally
            {
                logger.FlushLogging();
            }
        }
    }
}
