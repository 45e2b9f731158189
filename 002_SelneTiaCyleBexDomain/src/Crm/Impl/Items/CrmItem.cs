/*
 * Base type for a CRM offer held by the manager. On creation it records when the offer should be
 * delivered and by when. When shown, it loads any downloadable assets or interstitial ad, then
 * pushes the offer to the client and schedules its expiry. Client callbacks (shown, clicked,
 * closed) and internal failures all go through Apply, which asks the manager's state machine for
 * the transition, calls Remove on reaching Closed, and logs the action before settling the
 * returned promise. Subclasses supply Suspend and Remove and may rename logged actions. Items sort
 * by the top-priority flag, then priority, then creation order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using SelneTia.CyleBex.Core.Logging;
using SelneTia.CyleBex.Core.Promises;
using SelneTia.CyleBex.DataContracts;
using SelneTia.CyleBex.Domain.Crm.Exceptions;

namespace SelneTia.CyleBex.Domain.Crm.Impl.Items
{
    internal abstract class CrmItem : ICrmItem, IComparable<CrmItem>, IDisposable
    {
        // id's used for comparison
        private static int _nextId;

        /// <summary>
        /// Seconds an item may spend loading after its scheduled delivery time before
        /// ProcessCrmItem fails it; it does not limit how long the item stays on the client.
        /// </summary>
        internal static double DefaultExpiration = 300;

        /// <summary>
        /// Action names passed to the action logger; FailedToLoadAction is also matched in Apply to
        /// pick LogEvent over Log.
        /// </summary>
        protected const string ShownAction = "shown";
        protected const string ClickedAction = "clicked";
        protected const string ClosedAction = "closed";
        protected const string ExpiredAction = "expired";
        protected const string FailedToLoadAction = "crm_failed_to_load";
        protected const string ReceivedAction = "crm_received";
        protected const string RemovedAction = "crm_removed";

        protected readonly CrmManager Manager;

        private CrmState _state;
        /// <summary>
        /// Set only by the constructor; makes CompareTo place this item ahead of any item without
        /// the flag.
        /// </summary>
        private readonly bool _topPriority;

        public readonly Type DeliveryMethodType;
        public readonly Type TargetType;

        private const string CantChangeStateMessage = "Can't change crm state.";

        // CrmItem constructor and helper properties
        protected CrmItem(DataContracts.ICrm crm, CrmManager manager, Type deliveryMethodType, Type targetType, bool topPriority = false)
        {
            IsShown = false;
            if (crm == null)
            {
                throw new ArgumentNullException("crm");
            }
            if (manager == null)
            {
                throw new ArgumentNullException("manager");
            }
            // Ids come from a class-wide counter so that CompareTo can break priority ties by
            // creation order.
            Id = _nextId++;
            Crm = crm;
            Manager = manager;
            DeliveryMethodType = deliveryMethodType;
            TargetType = targetType;
            _state = CrmState.Pending;
            _topPriority = topPriority;

            // A positive Delay pushes delivery back: Delay 10 gives a schedule of now+10 s and,
            // with the default 300 s window, a deadline of now+310 s. Zero or a negative Delay
            // means now.
            var now = DateTime.UtcNow;
            ScheduledDeliveryTime = Crm.Delay > 0 ? now + TimeSpan.FromSeconds(Crm.Delay) : now;
            DeliveryDeadline = ScheduledDeliveryTime + TimeSpan.FromSeconds(DefaultExpiration);

            // The received event is logged once per item, here; every later action is logged
            // through Apply.
            if (Manager.ActionLogger != null)
            {
                Manager.ActionLogger.LogEvent(ReceivedAction, crm.OfferId);
            }
        }

        private int Id { get; set; }

        public DataContracts.ICrm Crm { get; private set; }
        public DateTime DeliveryDeadline { get; private set; }
        public DateTime ScheduledDeliveryTime { get; private set; }
        public DateTime ExpirationTime { get; private set; }
        public ICrmAssets Assets { get; private set; }
        public bool IsShown { get; private set; }
        public string OfferId
        {
            get { return Crm.OfferId; }
        }

        public ICrmDeliveryMethod DeliveryMethod
        {
            get { return Crm.DeliveryMethod; }
        }

        /// <summary>
        /// Ready and Open are the states between SendToTheClient and a close; the expiry callback
        /// relies on this to skip items that have already left.
        /// </summary>
        public bool IsOnTheClient
        {
            get { return _state == CrmState.Ready || _state == CrmState.Open; }
        }

        public bool HasListeners
        {
            get { return Manager.HasListenersFor(this); }
        }

        public bool IsDefault
        {
            get { return Crm.IsDefault; }
        }

        protected virtual bool IsEnabled
        {
            get { return Manager.IsEnabled; }
        }

        /// <summary>
        /// An Expiration of 0 means the offer never expires, and SendToTheClient then schedules no
        /// removal. Until SendToTheClient sets ExpirationTime it holds DateTime.MinValue, so a
        /// nonzero Expiration reports zero time left.
        /// </summary>
        public TimeSpan TimeLeft
        {
            get
            {
                if (Crm.Expiration == 0)
                {
                    return TimeSpan.MaxValue;
                }
                var now = DateTime.UtcNow;
                return now > ExpirationTime ? TimeSpan.Zero : ExpirationTime - now;
            }
        }

        // CrmItem core

        protected abstract void Suspend();

        protected abstract void Remove();

        // CrmItem local comparator

        public int CompareTo(CrmItem other)
        {
            // Top-priority items sort first. Among equals a lower Priority sorts first, e.g. 2
            // against 5 gives -3. Equal priorities fall back to Id, so the item created earlier
            // comes first.
            if (_topPriority)
            {
                if (!other._topPriority)
                {
                    return -1;
                }
            }
            else if (other._topPriority)
            {
                return 1;
            }
            return (Crm.Priority == other.Crm.Priority)
                ? Id - other.Id
                : Crm.Priority - other.Crm.Priority;
        }

        // IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Unlike Apply, this moves to Closed without calling Remove or logging, and the state
        /// machine's answer is not checked.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && Assets != null)
            {
                Assets.Dispose();
            }
            ChangeState(CrmState.Closed);
        }

        // utility

        static bool IsValidEmail(string email)
        {
            // A name, an @ and a dotted domain, with no spaces. For example, "ann@example.org" matches.
            var emailRegex = @"^[^@\s]+@[^@\s]+\.[^@\s.]+$";
            var regex = new Regex(emailRegex);
            return regex.IsMatch(email);
        }

        /// <summary>
        /// Accepts an optional + or 00 prefix with a 1-3 digit code, an optional bracketed 3-5
        /// digit area code, then three or four groups of 2-4 digits split by optional spaces or
        /// hyphens; for example "+1 555 123 4567" matches.
        /// </summary>
        internal static bool IsValidPhoneNumber(string phoneNumber)
        {
            var phoneRegex = @"^((\+|0{2})?\d{1,3}([ -]?\(\d\))?[ -]?)?(\(\d{3,5}\)[ -]?)?((\d{2,4}[ -]?){2,3}\d{2,4})$";
            var regex = new Regex(phoneRegex);
            return regex.IsMatch(phoneNumber);
        }

        /// <summary>
        /// Keyed by the data field name that Clicked receives; fields with any other name pass
        /// unchecked.
        /// </summary>
        private static readonly IDictionary<string, Func<string, bool>> _validators =
            new Dictionary<string, Func<string, bool>> {
            { "phone", IsValidPhoneNumber },
            { "email", IsValidEmail },
        };

        // CrmManager side triggers

        public void Show()
        {
            // Show acts once: any state other than Pending, including Ready after a first call,
            // makes it a no-op.
            if (_state != CrmState.Pending)
            {
                return;
            }
            var downloadable = DeliveryMethod as ICrmDownloadableDeliveryMethod;
            var interstitial = DeliveryMethod as ICrmDisplayInterstitialAdDeliveryMethod;
            // Assets are downloaded only when a downloader is configured and none are held yet;
            // otherwise a downloadable offer falls through to the interstitial check or is sent at
            // once.
            if (downloadable != null && Assets == null && Manager.Downloader != null)
            {
                Manager.Downloader.Download(downloadable)
                       .Then((streams) =>
                       {
                           // Streams that come after the item left Pending, or after another
                           // download, are only disposed.
                           if (_state != CrmState.Pending || Assets != null)
                           {
                               new CrmAssets(streams).Dispose();
                               return;
                           }
                           Assets = new CrmAssets(streams);
                           // ProcessCrmItem re-checks the deadline, because the download may
                           // finish after the delivery window.
                           ProcessCrmItem();
                       })
                       .Fail((error) =>
                       {
                           FailLoading();
                       });
            }
            else if (interstitial != null)
            {
                if (Manager.AdsLoader != null)
                {
                    // The loaded ad is not kept here; success only resumes processing through
                    // ProcessCrmItem.
                    Manager.AdsLoader.LoadInterstitial()
                        .Then(ProcessCrmItem)
                        .Fail((error) =>
                              {
                                  FailLoading();
                              });
                }
                else
                {
                    // Without a loader an interstitial offer can never show, so it is closed as
                    // failed at once.
                    Log.Error(this, "No configured loader for interstitial ads!");
                    FailLoading();
                }
            }
            else
            {
                SendToTheClient();
            }
        }

        /// <summary>
        /// Runs after asynchronous loading, so it re-checks Pending, and a close during the load
        /// wins. A missed deadline fails the item, a disabled manager suspends it, and otherwise it
        /// goes to the client.
        /// </summary>
        private void ProcessCrmItem()
        {
            if (_state != CrmState.Pending)
            {
                return;
            }
            if (DateTime.UtcNow > DeliveryDeadline)
            {
                FailLoading();
            }
            else if (IsEnabled)
            {
                SendToTheClient();
            }
            else
            {
                Suspend();
            }
        }

        /// <summary>
        /// ExpirationTime is set before TimeLeft is read, so the delay handed to DeferredCall is
        /// the full Expiration. With Expiration 60, removal is queued for 60 s later, and the
        /// callback logs expired and removes the item only if it is still Ready or Open.
        /// </summary>
        protected virtual void SendToTheClient()
        {
            ChangeState(CrmState.Ready);
            ExpirationTime = DateTime.UtcNow + TimeSpan.FromSeconds(Crm.Expiration);

            Manager.Show(this);
            if (TimeLeft != TimeSpan.MaxValue)
            {
                Manager.DeferredCall.Execute(TimeLeft, () =>
                {
                    if (IsOnTheClient)
                    {
                        if (Manager.ActionLogger != null)
                        {
                            Manager.ActionLogger.Log(ExpiredAction, Crm.OfferId, null, null);
                        }
                        Manager.Remove(this);
                    }
                });
            }
        }

        /// <summary>
        /// Succeeds once: a second call, or a call while Open, fails with the can't-change-state
        /// message. IsShown turns true only when the state machine accepts Open.
        /// </summary>
        public virtual IPromise Shown(CrmAction action = CrmAction.Primary)
        {
            var output = new Promise();
            if (_state != CrmState.Open && !IsShown)
            {
                IsShown = Apply(CrmState.Open, ShownAction, output);
            }
            else
            {
                output.ReportFail(new Exception(CantChangeStateMessage));
            }

            return output;
        }

        /// <summary>
        /// Queued items move to Clicked, and other items close. When validation fails the state
        /// does not change and the promise fails, listing each bad field as "key -&gt; value".
        /// </summary>
        public virtual IPromise Clicked(IDictionary<string, string> data = null, CrmAction action = CrmAction.Primary)
        {
            var output = new Promise();

            IList<string> invalid;
            if (IsDataValid(data, out invalid))
            {
                Apply(this is CrmQueuedItem ? CrmState.Clicked : CrmState.Closed, ClickedAction, output, data);
            }
            else
            {
                output.ReportFail(new CrmValidationException(Crm, "Invalid data provided: " + string.Join(", ", invalid)));
            }
            return output;
        }

        /// <summary>
        /// The index is ignored; every item click counts as a click on the whole item.
        /// </summary>
        public IPromise ItemClicked(int index = 0, IDictionary<string, string> data = null, CrmAction action = CrmAction.Primary)
        {
            return Clicked(data, action);
        }

        public virtual IPromise Closed()
        {
            return ForcedClosed();
        }

        internal IPromise ForcedClosed()
        {
            var output = new Promise();
            Apply(CrmState.Closed, ClosedAction, output);
            return output;
        }

        /// <summary>
        /// Logs expired and closes through Apply, whereas the timer in SendToTheClient logs and
        /// calls Manager.Remove directly.
        /// </summary>
        public IPromise Expire()
        {
            Log.Debug(this, "Expired crm, offer ID: {0}", Crm.OfferId);
            var output = new Promise();
            Apply(CrmState.Closed, ExpiredAction, output);
            return output;
        }

        private IPromise FailLoading()
        {
            Log.Debug(this, "Failed to load crm, offer ID: {0}", Crm.OfferId);
            var output = new Promise();
            Apply(CrmState.Closed, FailedToLoadAction, output);
            return output;
        }

        /// <summary>
        /// Returns false only when the state machine refuses the change, and the promise then fails
        /// at once. Otherwise it returns true, even though logging, and so the promise, may still
        /// fail later.
        /// </summary>
        protected bool Apply(CrmState state, string actionName, IPromise output, IDictionary<string, string> data = null)
        {
            if (!ChangeState(state))
            {
                output.ReportFail(new Exception(CantChangeStateMessage));
                return false;
            }
            // Remove runs before the log call, so it happens even if logging later fails.
            if (_state == CrmState.Closed)
            {
                Remove();
            }
            if (Manager.ActionLogger != null)
            {
                actionName = ModifyActionName(actionName);
                // The failed-to-load event goes through LogEvent, without data or target token;
                // every other action goes through Log via DispatchLog.
                if (actionName == FailedToLoadAction)
                {
                    Manager.ActionLogger.LogEvent(FailedToLoadAction, Crm.OfferId)
                                   .Then(output.Dispatch)
                                   .Fail(output.ReportFail);
                }
                else
                {
                    DispatchLog(actionName, data)
                                   .Then(output.Dispatch)
                                   .Fail(output.ReportFail);
                }
            }
            else
            {
                // With no logger, the promise settles right after the state change.
                output.Dispatch();
            }
            return true;
        }

        /// <summary>
        /// Hook for subclasses to rename the logged action; the rename happens before the
        /// FailedToLoad comparison, so a renamed failure goes through Log.
        /// </summary>
        protected virtual string ModifyActionName(string actionName)
        {
            return actionName;
        }

        protected IPromise DispatchLog(string eventType, IDictionary<string, string> data = null)
        {
            // The token is null when there is no delivery method or no target.
            var token = DeliveryMethod?.Target?.Token;
            return Manager.ActionLogger.Log(eventType, Crm.OfferId, data, token);
        }

        /// <summary>
        /// The state machine decides whether the move from the current state to next is allowed,
        /// and writes the new state through the ref.
        /// </summary>
        private bool ChangeState(CrmState next)
        {
            return Manager.StateMachine.Change(ref _state, next);
        }

        bool IsDataValid(IDictionary<string, string> data, out IList<string> invalid)
        {
            // Only user-detail targets are validated. For them, null data is refused.
            if (Crm?.DeliveryMethod?.Target is ICrmUserProvidedDetailTarget)
            {
                invalid = new List<string>();
                if (data == null)
                {
                    return false;
                }
                // Only keys with a registered validator are checked: {"email": "ann"} adds "email
                // -> ann", while an unknown key passes.
                foreach (var item in data)
                {
                    if (_validators.ContainsKey(item.Key) && !_validators[item.Key](item.Value))
                    {
                        invalid.Add(string.Format("{0} -> {1}", item.Key, item.Value));
                    }
                }
                return invalid.Count == 0;
            }
            // invalid stays null here; Clicked reads it only when validation fails, and this
            // branch never fails.
            invalid = null;
            return true;
        }
    }
}
