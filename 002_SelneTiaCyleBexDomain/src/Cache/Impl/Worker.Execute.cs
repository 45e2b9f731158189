using System;
using System.Collections.Generic;

namespace SelneTia.CyleBex.Domain.Cache.Impl
{
    internal partial class Worker
    {
        /// <summary>
        /// Used when the caller handed in no downloader.
        /// </summary>
        private readonly IAssistedDownloader _nativeDownloader = new NativeDownloader();

        /// <summary>
        /// Downloads that ended (with their error, null on success), settled on the next ExecuteNext
        /// so that outcomes reach the caller on the thread that updates the cache.
        /// </summary>
        private readonly Queue<KeyValuePair<DownloadToken, Exception>> _finished = new Queue<KeyValuePair<DownloadToken, Exception>>();

        public void ExecuteNext()
        {
            var finished = new List<KeyValuePair<DownloadToken, Exception>>();
            lock (_finished)
            {
                finished.AddRange(_finished);
                _finished.Clear();
            }

            var started = new List<DownloadToken>();
            lock (_downloadTasks)
            {
                // Each ended download gives its slot back.
                _parallelDownloads += finished.Count;

                var now = (int)TimeSpan.FromTicks(DateTime.UtcNow.Ticks - _timeBase).TotalSeconds;
                while (_downloadDelays.Count > 0 && _downloadDelays.PeekPriority() <= now)
                {
                    var delayed = _downloadDelays.Dequeue();
                    _downloadTasks.Enqueue((int)delayed.Options.Priority, delayed);
                }

                while (_parallelDownloads > 0 && _downloadTasks.Count > 0)
                {
                    var task = _downloadTasks.Dequeue();
                    if (task.Outcome.Aborted)
                        continue;
                    _parallelDownloads--;
                    started.Add(task);
                }
            }

            foreach (var ended in finished)
            {
                if (ended.Value == null)
                    ended.Key.Outcome.Dispatch();
                else
                    Reschedule(ended.Value, ended.Key);
            }

            foreach (var task in started)
                Start(task);
        }

        private void Start(DownloadToken task)
        {
            try
            {
                // A resumable download goes on after what an earlier attempt wrote.
                task.Output.Position = task.Options.IsResumable ? task.Output.Length : 0;
                (_assistedDownloader ?? _nativeDownloader).Download(task.Url, task.Output)
                    .Then(() => Finished(task, null))
                    .Fail(ex => Finished(task, ex));
            }
            catch (Exception e)
            {
                Finished(task, e);
            }
        }

        private void Finished(DownloadToken task, Exception ex)
        {
            lock (_finished)
            {
                _finished.Enqueue(new KeyValuePair<DownloadToken, Exception>(task, ex));
            }
        }
    }
}
