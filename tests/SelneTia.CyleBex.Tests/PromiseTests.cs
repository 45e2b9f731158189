/*
 * Tests the Promise types and PromiseResultDriver by logging each handler call into _events and
 * comparing the full sequence. The driver hands queued scripted payloads to promises in order: it
 * resolves them with values, fails them with exceptions, or fails them when no payload is left.
 * Other tests cover handlers attached after settling, first-settle-wins, abort handling, and a
 * race between settling and attaching handlers.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SelneTia.CyleBex.Core.Promises;
using SelneTia.CyleBex.Infrastructure.Utility.Driver;
using Xunit;

namespace SelneTia.CyleBex.Tests
{
    public class PromiseTests
    {
        private readonly List<string> _events = new List<string>();

        /// <summary>
        /// Records the message and inner exception message passed to OnAbort; calling base keeps
        /// the normal abort behaviour.
        /// </summary>
        private sealed class AbortRecorder : Promise
        {
            public string AbortMessage;

            protected override void OnAbort(string message, Exception innerException)
            {
                // This dereferences innerException, so the recorder is only used with a non-null
                // inner exception.
                AbortMessage = message + "/" + innerException.Message;
                base.OnAbort(message, innerException);
            }
        }

        /// <summary>
        /// Chains all four handler kinds so the logged order shows which of then, fail, progress
        /// and finally fired.
        /// </summary>
        private IPromise Observe(IPromise promise)
        {
            return promise.Then(() => _events.Add("then"))
                          .Fail(e => _events.Add("fail " + e.GetType().Name + " " + e.Message))
                          .Progress(p => _events.Add("progress " + p))
                          .Finally(() => _events.Add("finally"));
        }

        [Fact]
        public void DriverSettlesPromisesWithTheScriptedOutcomesInOrder()
        {
            // The payload tagged "other" never reaches a promise: by the expected events, the
            // second promise receives (1, "a") from the payload after it.
            var driver = new PromiseResultDriver("lobby");
            driver.Enqueue(new ScriptedAsyncPayload<int>(7));
            driver.Enqueue(new ScriptedAsyncPayload<int>(8, "other"));
            driver.Enqueue(new ScriptedAsyncPayload<int, string>(1, "a", "lobby"));
            driver.Enqueue(new ScriptedAsyncPayload<int, string, bool>(2, "b", true));
            driver.Enqueue(new ScriptedAsyncPayload(new TimeoutException("late")));
            driver.Enqueue(new ScriptedAsyncPayload());

            // one is driven directly, while two and three are driven through the promise that Then
            // returns.
            var one = new Promise<int>();
            one.Then(v => _events.Add("one " + v));
            driver.Drive(one);
            var two = new Promise<int, string>().Then((a, b) => _events.Add("two " + a + b));
            driver.Drive(two);
            var three = new Promise<int, string, bool>().Then((a, b, c) => _events.Add("three " + a + b + c));
            driver.Drive(three);
            // The three observed promises take the timeout payload, the empty payload, and then an
            // empty queue, in that order.
            driver.Drive(Observe(new Promise()));
            driver.Drive(Observe(new Promise()));
            driver.Drive(Observe(new Promise()));

            // The empty queue surfaces as an ArgumentException with the message "No response set
            // up", followed by finally.
            Assert.Equal(new[]
            {
                "one 7", "two 1a", "three 2bTrue",
                "fail TimeoutException late", "finally",
                "then", "finally",
                "fail ArgumentException No response set up", "finally"
            }, _events);
        }

        [Fact]
        public void PayloadOfTheWrongShapeFailsThePromise()
        {
            var driver = new PromiseResultDriver("lobby");
            // A two-value payload given to a single-value promise fails it rather than throwing
            // out of Drive.
            driver.Enqueue(new ScriptedAsyncPayload<int, string>(1, "a"));
            var promise = new Promise<int>();
            Exception error = null;
            promise.Fail(e => error = e);

            driver.Drive(promise);
            Assert.IsType<NullReferenceException>(error);
        }

        [Fact]
        public void HandlersAttachedAfterSettlingStillRun()
        {
            // Each promise is settled before its handlers are attached, and the handlers still run
            // at once, in the order they were attached.
            var resolved = new Promise();
            resolved.Dispatch();
            Observe(resolved);
            var failed = new Promise();
            failed.ReportFail(new InvalidOperationException("boom"));
            Observe(failed);
            var value = new Promise<string>();
            value.Dispatch("v");
            value.Then(v => _events.Add(v));

            Assert.Equal(new[] { "then", "finally", "fail InvalidOperationException boom", "finally", "v" }, _events);
        }

        [Fact]
        public void FirstSettleWinsAndProgressStopsThere()
        {
            var promise = new Promise();
            Observe(promise);
            // Progress before settling reaches the handler. After the first Dispatch, the
            // ReportFail, the second Dispatch and the later progress are all ignored.
            promise.ReportProgress(0.5f);
            promise.Dispatch();
            promise.ReportFail(new Exception("ignored"));
            promise.Dispatch();
            promise.ReportProgress(1f);
            var value = new Promise<int>();
            value.Dispatch(1);
            // The second value is dropped, so the handler attached later sees 1.
            value.Dispatch(2);
            value.Then(v => _events.Add("value " + v));

            Assert.Equal(new[] { "progress 0.5", "then", "finally", "value 1" }, _events);
            Assert.True(promise.Resolved);
        }

        [Fact]
        public void AbortCallsOnAbortAndReachesFailAndFinally()
        {
            var promise = new AbortRecorder();
            Observe(promise);
            // Abort fails the promise with an OperationCanceledException carrying the abort
            // message and then runs finally; the later Dispatch and second Abort change nothing.
            promise.Abort("stop", new Exception("inner"));
            promise.Dispatch();
            promise.Abort("again", new Exception("inner"));

            Assert.True(promise.Aborted);
            Assert.False(promise.Resolved);
            Assert.Equal("stop/inner", promise.AbortMessage);
            Assert.Equal(new[] { "fail OperationCanceledException stop", "finally" }, _events);

            var settled = new AbortRecorder();
            // Aborting an already resolved promise neither marks it aborted nor calls OnAbort.
            settled.Dispatch();
            settled.Abort("late", new Exception("inner"));
            Assert.False(settled.Aborted);
            Assert.Null(settled.AbortMessage);

            // The action given to the constructor runs on Abort; it lands at index 2 because the
            // first promise logged two events.
            var withAction = new Promise<int>(() => _events.Add("abort action"));
            withAction.Abort("stop", null);
            Assert.Equal("abort action", _events[2]);
        }

        [Fact]
        public void ConcurrentSettleAndAttachRunEachHandlerOnce()
        {
            var runs = 0;
            // 2000 rounds each race a Dispatch on another task against attaching Then; a total of
            // exactly 2000 means no handler was lost or run twice.
            Parallel.For(0, 2000, i =>
            {
                var promise = new Promise();
                var settle = Task.Run(() => promise.Dispatch());
                promise.Then(() => System.Threading.Interlocked.Increment(ref runs));
                settle.Wait();
            });
            Assert.Equal(2000, runs);
        }
    }
}
