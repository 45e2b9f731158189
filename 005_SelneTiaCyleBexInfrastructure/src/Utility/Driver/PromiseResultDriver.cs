/*
 * Feeds prepared results to promises in order. Enqueue stores payloads for this driver's channel,
 * and Drive takes the oldest one and applies it to a promise. When nothing is queued, Drive fails
 * the promise with an ArgumentException. Both methods lock the queue, so enqueuing and driving are
 * serialised.
 */
using System;
using System.Collections.Generic;
using SelneTia.CyleBex.Core.Promises;

namespace SelneTia.CyleBex.Infrastructure.Utility.Driver
{
    public class PromiseResultDriver
    {
        private readonly string _channel;
        private readonly Queue<ScriptedAsyncPayload> _queue = new Queue<ScriptedAsyncPayload>();

        public PromiseResultDriver(string channel)
        {
            _channel = channel;
        }

        public void Enqueue(ScriptedAsyncPayload response)
        {
            // A payload with no channel is accepted by any driver. A payload tagged with another
            // channel is dropped without notice.
            if (response.Channel != null && response.Channel != _channel)
            {
                return;
            }

            lock (_queue)
            {
                _queue.Enqueue(response);
            }
        }

        public void Drive<T>(T promise) where T : IBasePromise
        {
            lock (_queue)
            {
                if (_queue.Count > 0)
                {
                    _queue.Dequeue().ApplyTo(promise);
                }
                else
                {
                    promise.ReportFail(new ArgumentException("No response set up"));
                }
            }
        }
    }
}
