/*
 * Extracts a zip archive into a folder on a BackgroundWorker thread and reports the result through
 * a promise. The constructor creates the promise, wires the worker events and starts the work.
 * OnDoWork writes each entry under the target folder, sending every entry path through
 * ResolveEntryPath, and stores any exception instead of letting it escape. OnWorkerCompleted then
 * settles the promise through a deferred call and removes the task from the shared static set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using SelneTia.CyleBex.Core.Async;
using SelneTia.CyleBex.Core.Promises;

namespace SelneTia.CyleBex.Infrastructure.Unzipper.Impl
{
    class UnzipTask
    {
        /// <summary>
        /// Settled once: dispatched on success, or failed with the caught exception; callers
        /// receive it straight after construction.
        /// </summary>
        public IPromise Outcome { get; private set; }

        /// <summary>
        /// Shared across threads, so every access locks on it; it holds a reference to each task
        /// from construction until that task's deferred callback runs.
        /// </summary>
        private static readonly HashSet<UnzipTask> Tasks = new HashSet<UnzipTask>();
        private readonly string _zipArchive;
        private readonly string _location;
        private readonly BackgroundWorker _worker = new BackgroundWorker();

        /// <summary>
        /// Written on the worker thread only when extraction throws; null at completion means
        /// success.
        /// </summary>
        private Exception _exception;
        private SystemDeferredCall _deferredCall;

        public UnzipTask(string zipArchive, string location)
        {
            Outcome = new Promise();

            _zipArchive = zipArchive;
            _location = location;

            _worker.WorkerSupportsCancellation = false;
            _worker.RunWorkerCompleted += OnWorkerCompleted;
            _worker.DoWork += OnDoWork;

            _worker.RunWorkerAsync();

            lock (Tasks)
            {
                Tasks.Add(this);
            }
        }

        protected virtual void OnWorkerCompleted(object sender, RunWorkerCompletedEventArgs args)
        {
            // Settles the promise through a SystemDeferredCall with zero delay rather than
            // directly in this handler; the task leaves Tasks only after the promise is settled.
            _deferredCall = new SystemDeferredCall(TimeSpan.Zero, () =>
                                                                  {
                                                                      if (_exception == null)
                                                                      {
                                                                          Outcome.Dispatch();
                                                                      }
                                                                      else
                                                                      {
                                                                          Outcome.ReportFail(_exception);
                                                                      }

                                                                      lock (Tasks)
                                                                      {
                                                                          Tasks.Remove(this);
                                                                      }
                                                                  }, true);
        }

        protected virtual void OnDoWork(object sender, DoWorkEventArgs args)
        {
            try
            {
                // Ensures the target folder exists even when the archive has no directory entries.
                if (!Directory.Exists(_location))
                {
                    Directory.CreateDirectory(_location);
                }

                using (var s = new ZipInputStream(File.OpenRead(_zipArchive)))
                {
                    ZipEntry theEntry;
                    // GetNextEntry returns null after the last entry; each pass reads that entry's
                    // data from the same stream.
                    while ((theEntry = s.GetNextEntry()) != null)
                    {
                        string directoryName = Path.GetDirectoryName(theEntry.Name);
                        string fileName = Path.GetFileName(theEntry.Name);

                        // Entry "a/b/c.txt" gives directory "a/b", which is created under the
                        // target before the file; a root-level entry has an empty directory name
                        // and skips this.
                        if (!string.IsNullOrEmpty(directoryName))
                        {
                            Directory.CreateDirectory(ResolveEntryPath(directoryName));
                        }

                        // Directory entries such as "a/b/" have an empty file name, so nothing is
                        // written for them.
                        if (fileName == String.Empty)
                        {
                            continue;
                        }

                        using (var streamWriter = File.Create(ResolveEntryPath(theEntry.Name)))
                        {
                            var data = new byte[2048];
                            int size;
                            do
                            {
                                // Read returns 0 at the end of the current entry's data, which
                                // ends the 2048-byte copy loop.
                                size = s.Read(data, 0, data.Length);
                                if (size > 0)
                                {
                                    streamWriter.Write(data, 0, size);
                                }
                            } while (size > 0);

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including the IOException from ResolveEntryPath, stops extraction
                // at that entry; files already written stay, and the error goes to the promise.
                _exception = ex;
            }
        }

        /// <summary>
        /// Example with target /out: "x/../y.txt" resolves to /out/y.txt and is returned, while
        /// "../y.txt" resolves to /y.txt and throws.
        /// </summary>
        private string ResolveEntryPath(string entryName)
        {
            string baseDir = Path.GetFullPath(_location);
            string trimmedBase = baseDir.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            // The trailing separator makes the prefix check reject a sibling such as /out2 for
            // target /out.
            string basePrefix = trimmedBase + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(Path.Combine(basePrefix, entryName));
            // The equality test accepts a name that resolves to the target folder itself, such as
            // ".".
            if (!fullPath.StartsWith(basePrefix, StringComparison.Ordinal) &&
                !string.Equals(fullPath, trimmedBase, StringComparison.Ordinal))
            {
                throw new IOException("Archive entry '" + entryName + "' is outside the target folder.");
            }
            return fullPath;
        }

    }
}
