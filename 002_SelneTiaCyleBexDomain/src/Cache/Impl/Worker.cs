/*
 * Schedules downloads as DownloadTokens in priority queues, all guarded by the lock on
 * _downloadTasks. TaskScheduler enqueues each token by the integer value of its cache options'
 * Priority, calls ExecuteNext and returns the token's promise. Reschedule handles a failed
 * attempt. It either fails the promise, as the retry strategy decides, or parks the reset token in
 * a delay queue.
 */
using System;
using System.IO;
using SelneTia.CyleBex.Core.Promises;
using SelneTia.CyleBex.Core.Types;

namespace SelneTia.CyleBex.Domain.Cache.Impl
{
    internal partial class Worker : IWorker
    {
        /// <summary>
        /// Ticks at construction; delay keys are seconds counted from this point, so they fit in an
        /// int.
        /// </summary>
        private readonly long _timeBase = DateTime.UtcNow.Ticks;
        /// <summary>
        /// Shared lock object for both queues, including _downloadDelays.
        /// </summary>
        private readonly PriorityQueue<DownloadToken> _downloadTasks = new PriorityQueue<DownloadToken>();

        private readonly PriorityQueue<DownloadToken> _downloadDelays = new PriorityQueue<DownloadToken>();

        private int _parallelDownloads;

        private readonly IAssistedDownloader _assistedDownloader;

        /// <summary>
        /// Creates instance of Worker
        /// </summary>
        /// <param name="downloader">object implementing platform dependent mechanism to download data</param>
        /// <param name="parallelDownloads">Number of parallel downloads</param>
        public Worker(IAssistedDownloader downloader, int parallelDownloads)
        {
            _assistedDownloader = downloader;
            _parallelDownloads = parallelDownloads;
        }

        public IPromise TaskScheduler(string url, Stream output, ICacheOptions cacheOptions)
        {
            var task = new DownloadToken(url, output, cacheOptions);

            lock (_downloadTasks)
            {
                _downloadTasks.Enqueue((int)cacheOptions.Priority, task);
            }

            ExecuteNext();

            return task.Outcome;
        }

        private void Reschedule(Exception ex, DownloadToken task)
        {
            // Aborted tasks are dropped with no failure report and no retry.
            if (task.Outcome.Aborted)
            {
                return;
            }

            // Reset runs before the retry check, so a task that will not retry is still reset.
            task.Reset();

            if (!task.Options.RetryStrategy.ShouldRetry(task.RetryNumber))
            {
                task.Outcome.ReportFail(ex);

                return;
            }

            // Key is the retry time in whole seconds since construction. Example: a worker created
            // 100 s ago and a backoff of 30 s give a key of 130.
            var delay = (int)TimeSpan.FromTicks(DateTime.UtcNow.Add(task.Options.BackoffStrategy.TimeForRetry(task.RetryNumber)).Ticks -
                        _timeBase).TotalSeconds;

            lock (_downloadTasks)
            {
                _downloadDelays.Enqueue(delay, task);
            }
        }
    }
}
