/*
 * Promise that downloads a URL into a cache entry's file through a worker and resolves with the
 * entry. When the entry already has a directory the file is opened at once; otherwise a location
 * is asked for only once the stream reports the size. Aborting forwards to the worker's promise,
 * and the output stream is closed whether the download succeeds or fails.
 */
using System;
using System.IO;

namespace SelneTia.CyleBex.Domain.Cache.Impl
{
    internal class AbortableDownloadTask : Core.Promises.Promise<DataContracts.ICacheEntry>
    {
        private readonly IFileManagerExtension _fileManagerExtension;
        private readonly Core.Promises.IPromise _taskPromise;

        public AbortableDownloadTask(string url, IStorageController controller, ICacheOptions cacheOptions, DataContracts.ICacheEntry entry, IFileManagerExtension fileManagerExtension, IWorker worker, Func<bool> commit) 
            : base(null)
        {
            _fileManagerExtension = fileManagerExtension;

            Stream output;
            if(entry.Directory != null)
            {
                output = new CacheStream(controller, entry, fileManagerExtension.FileOpenWritableStreamShared(entry.Directory, entry.FileName));
                _taskPromise = worker.TaskScheduler(url, output, cacheOptions);
            }
            else
            {
                // Deferred path: this callback runs with the size, stops if the task was aborted,
                // picks a directory with enough space, and fails the stream when none is found.
                output = new CacheStream(
                    controller,
                    entry, 
                    (long size) =>
                {
                    if(Aborted)
                    {
                        throw new Exception("Aborted operation");
                    }

                    entry.Directory = QueryStreamLocation(size);
                    if (entry.Directory == null)
                    {
                        throw new Exception(string.Format("AbortableDownloadTask: No Location Available with enough space {0}", size));
                    }

                    // Runs after Directory is assigned and before the file opens; its result is
                    // not checked here.
                    commit();

					return fileManagerExtension.FileOpenWritableStreamShared(entry.Directory, entry.FileName);
                });

                _taskPromise = worker.TaskScheduler(url, output, cacheOptions);
            }

           
            // On success the entry is marked downloaded and committed again. The entry is
            // dispatched only if that commit returns true; otherwise the task fails.
            _taskPromise.Then(() =>
            {
                entry.HasDownloaded = true;

                if (!commit())
                {
                    ReportFail(new Exception("Failed to commit changes"));
                }
                else
                {
                    Dispatch(entry);
                }
            })
            .Fail(ReportFail)
            .Progress(ReportProgress)
            .Finally(() => output.Close());
        }

        private string QueryStreamLocation(long size)
        {
            return _fileManagerExtension.SuggestLocation(size);
        }

        protected override void OnAbort(string message, Exception innerException)
        {
            _taskPromise.Abort(message, innerException);
        }
    }
}
