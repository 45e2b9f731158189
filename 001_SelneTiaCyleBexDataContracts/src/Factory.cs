using System;
using System.Collections.Generic;
using CodeTitans.JSon;
using SelneTia.CyleBex.DataContracts.Impl;
using SelneTia.CyleBex.DataContracts.GDPR.Impl;
using SelneTia.CyleBex.DataContracts.Jackpots.Impl;
using SelneTia.CyleBex.DataContracts.Missions;
using SelneTia.CyleBex.DataContracts.Missions.Impl;

using SelneTia.CyleBex.DataContracts.Rewards.Impl;
using ITournamentUpdate = SelneTia.CyleBex.DataContracts.Tournaments.ITournamentUpdate;
using TournamentUpdate = SelneTia.CyleBex.DataContracts.Tournaments.Impl.TournamentUpdate;
using ITournamentWin = SelneTia.CyleBex.DataContracts.Tournaments.ITournamentWin;
using TournamentWin = SelneTia.CyleBex.DataContracts.Tournaments.Impl.TournamentWin;
using ITournamentContributionResultPush = SelneTia.CyleBex.DataContracts.Tournaments.ITournamentContributionResultPush;
using TournamentContributionResultPush = SelneTia.CyleBex.DataContracts.Tournaments.Impl.TournamentContributionResultPush;
using ITournamentWinCollectedData = SelneTia.CyleBex.DataContracts.Tournaments.ITournamentWinCollectedData;
using TournamentWinCollectedData = SelneTia.CyleBex.DataContracts.Tournaments.Impl.TournamentWinCollectedData;
using IGDPRConsentData = SelneTia.CyleBex.DataContracts.GDPR.IGDPRConsentData;
using GDPRConsentData = SelneTia.CyleBex.DataContracts.GDPR.Impl.GDPRConsentData;

namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Dynamic factory for Deserializing Data Contracts
    /// </summary>
    /// <typeparam name="TType">Type of input class that you wish to Deserialize</typeparam>
    public class Factory<TType> where TType : class
    {
        /// <summary>
        /// Raised only by the obsolete Parse overload, with the exception, the full name of TType
        /// and the compact JSON text; the out overload never raises it.
        /// </summary>
        public static event Action<Exception, string, string> DataContractsErrors; 

        delegate IJSonReadable Parser(IJSonObject obj);
        /// <summary>
        /// Static fields of a generic class exist once per closed type, so each
        /// Factory&lt;TType&gt; keeps its own registry and fills it on first use.
        /// </summary>
        static readonly IDictionary<Type, Parser> Parsers = new Dictionary<Type, Parser>();
        #region Parser registrations
        /// <summary>
        /// The runtime runs this once per closed type and holds back every other thread until it
        /// is done, so concurrent first calls never fill or read a half-filled table.
        /// </summary>
        static Factory()
        {
            Initialize();
        }

        static void Initialize()
        {
            // Any entry means registration already ran; a second run would throw because
            // Dictionary.Add rejects duplicate keys.
            if (Parsers.Count > 0)
                return;
            // Initialize standard types
            AddParser<IInstallData, InstallData>();
            AddParser<IInitData, InitData>();
            AddParser<IAfterSpinUpdateData, AfterSpinUpdateData>();
            AddParser<ISelectedGameConfiguration, SelectedGameConfiguration>();
            AddParser<IPaymentCreatedData, PaymentCreatedData>();
            AddParser<ICatalogData, CatalogData>();
            AddParser<IPaymentsConsumedData, PaymentsConsumedData>();
            AddParser<IBonusesCollectedData, BonusesCollectedData>();
            AddParser<IBonusesStatus, BonusesStatus>();
            AddParser<ILeaderboard, Leaderboard>();
            AddParser<IProcessedSpinData, ProcessedSpinData>();
            AddParser<IFacebookConnectedData, FacebookConnectedData>();
            AddParser<IMobilePayloadSentData, MobilePayloadSentData>();
            AddParser<IPlatformAccountDeactivatedData, PlatformAccountDeactivatedData>();
            AddParser<ICrmActionLoggedData, CrmActionLoggedData>();
            AddParser<IPromotionTriggeredData, PromotionTriggeredData>();
            AddParser<IBetPlacedData, BetPlacedData>();
            AddParser<IBetSettledData, BetSettledData>();
            AddParser<ICrm, Crm>();
            AddParser<IVersionControl, VersionControl>();
            AddParser<IJackpotWinCollectedData, JackpotWinCollectedData>();
            AddParser<IJackpotsUpdate, JackpotsUpdate>();
            AddParser<IJackpotsWinData, JackpotsWinData>();
            AddParser<ILevelUpBonusNotification, LevelUpBonusNotification>();
            AddParser<IBonusUpdateNotification, BonusUpdateNotification>();
            AddParser<IRewardBonusInfoNotification, RewardBonusInfoNotification>();
            AddParser<IGameUpdate, GameUpdate>();
            AddParser<IJackpotWinInfoPush, JackpotWinInfoPush>();
            AddParser<IWebCacheData, WebCacheData>();
            AddParser<ICacheEntry, CacheEntry>();
            AddParser<ICacheEntryData, CacheEntryData>();
            AddParser<IPlayerProfile, PlayerProfile>();

            AddEmptyParser<IGeotrackingData>();
            AddEmptyParser<ITutorialSeenData>();
            AddEmptyParser<ILogEventsData>();
            AddEmptyParser<IToggleSoundData>();
            AddEmptyParser<IDeviceInfoSavedData>();
            AddEmptyParser<IFavouriteGameAddedData>();
            AddEmptyParser<IFavouriteGameRemovedData>();
            AddEmptyParser<IPermissionsUpdatedData>();
            AddEmptyParser<IErrorLoggedData>();
            AddParser<IMissionProgressPush, MissionProgressPush>();
            AddParser<IMissionsData, MissionsData>();
            AddParser<IFeatureTotalWinChangedData, FeatureTotalWinChangedData>();
            AddParser<IFacebookLogout, FacebookLogout>();

            AddParser<IProgressionMeterRewardPush, ProgressionMeterRewardPush>();
            AddParser<IProgressionMeterCollectedData, ProgressionMeterCollectedData>();



            // These fill TypeMakers, not Parsers, so ICacheEntryData, IWebCacheData and
            // ICacheEntry can be both parsed and created empty through CreateType.
            AddType<IEventData, EventData>();
            AddType<ICacheEntryData, CacheEntryData>();
            AddType<IWebCacheData, WebCacheData>();
            AddType<ICacheEntry, CacheEntry>();

            // GDK
            AddParser<IGdkRecoveryLogResponse, GdkRecoveryLogResponse>();

            //Tournaments
            AddParser<ITournamentUpdate, TournamentUpdate>();
            AddParser<ITournamentWin, TournamentWin>();
            AddParser<ITournamentContributionResultPush, TournamentContributionResultPush>();
            AddParser<ITournamentWinCollectedData, TournamentWinCollectedData>();

            AddParser<IGDPRConsentData, GDPRConsentData>();
            AddParser<IRewardsCollectedData, RewardsCollectedData>();

        }
        #endregion

        /// <summary>
        /// Deserializes the passed IJSonObject
        /// </summary>
        /// <param name="obj">JSon input object</param>
        /// <returns>Object of the specified TType or <c>null</c> if deserialization fails</returns>
        [Obsolete("Use Parse(IJSonObject, out ParserException) to prevent having to add/remove callback")]
        public static TType Parse(IJSonObject obj)
        {
            // Registration must run before the lookup, or the first call for any TType would find
            // an empty table.
            Initialize();
            try
            {
                if (Parsers.ContainsKey(typeof(TType)))
                    return Parsers[typeof(TType)](obj) as TType;
                // Thrown inside the try so that an unregistered type reports through the same
                // error path as a failed read.
                throw new Exception("No parser registered for type");
            }
            catch (Exception ex)
            {
                // obj.ToString is evaluated here, so a null obj throws a NullReferenceException
                // out of the catch instead of returning null.
                OnDataContractsErrors(ex, typeof(TType).FullName, obj.ToString("c"));
            }
            // Reached only after a failure; callers tell failure from success by the null result.
            return null;
        }

        /// <summary>
        /// Deserializes the passed IJSonObject
        /// </summary>
        /// <param name="obj">JSon input object</param>
        /// <param name="ex">ParseException that occured</param>
        /// <returns>Object of the specified TType or <c>null</c> if deserialization fails</returns>
        public static TType Parse(IJSonObject obj, out ParseException ex)
        {
            Initialize();
            // Cleared first so a successful parse always leaves ex null.
            ex = null;
            try
            {
                if (Parsers.ContainsKey(typeof(TType)))
                    return Parsers[typeof(TType)](obj) as TType;
                throw new Exception("No parser registered for type");
            }
            catch (Exception e)
            {
                // A null obj throws here as well, escaping the method rather than filling ex.
                ex = new ParseException(e, typeof(TType).FullName, obj.ToString("c"));
            }
            return null;
        }

        delegate GenericSpecialization TypeMaker();
        static readonly IDictionary<Type, TypeMaker> TypeMakers = new Dictionary<Type, TypeMaker>();

        public static TType CreateType()
        {
            Initialize();
            // Only types registered with AddType have a maker; any other TType yields null rather
            // than an exception.
            if (!TypeMakers.ContainsKey(typeof(TType)))
                return null;
            // Each call builds a new specialization, so every CreateType result is a separate
            // instance.
            var spec = TypeMakers[typeof(TType)]();
            spec.MakeType();
            return spec.Data as TType;
        }

        /// <summary>
        /// Deserializes the JSon input string
        /// </summary>
        /// <param name="source">JSon input string</param>
        /// <returns>Object of the specified TType or <c>null</c> if deserialization fails</returns>
        [Obsolete("Use Deserialize(string, out ParserException) to get exception")]
        public static TType Deserialize(string source)
        {
            // A malformed string makes ReadAsJSonObject throw before Parse runs, so the error
            // event is not raised and the exception reaches the caller.
            return Parse(new JSonReader().ReadAsJSonObject(source));
        }

        /// <summary>
        /// Deserializes the JSon input string
        /// </summary>
        /// <param name="source">JSon input string</param>
        /// <param name="ex">ParseException that occured</param>
        /// <returns>Object of the specified TType or <c>null</c> if deserialization fails</returns>
        public static TType Deserialize(string source, out ParseException ex)
        {
            // Reader errors happen outside Parse's try, so they propagate instead of being
            // returned through ex.
            return Parse(new JSonReader().ReadAsJSonObject(source), out ex);
        }


        /// <summary>
        /// Serializes the passed instance to string using <see cref="JSonWriter"/>
        /// </summary>
        /// <param name="source">Object that you want to serialize</param>
        /// <returns>String representation of the passed type</returns>
        /// <remarks>Use <see cref="JSonWriter.ToString"/> to format to your preference</remarks>
        public static string Serialize(TType source)
        {
            var writer = new JSonWriter();
            // The writer opens an object before writing source and closes it after, so the output
            // is always wrapped in one enclosing object.
            writer.WriteObjectBegin();
            writer.Write(source);
            writer.WriteObjectEnd();
            return writer.ToString();
        }

        /// <summary>
        /// Registers parser, overriding any previous occurences
        /// </summary>
        /// <typeparam name="TInterface">Interface that class will implement</typeparam>
        /// <typeparam name="TClass">Class that implements interface not being abstract</typeparam>
        static void AddParser<TInterface, TClass>() where TClass : IJSonReadable, new()
        {
            // Add throws on a duplicate interface, so each interface may be registered with a
            // parser only once.
            Parsers.Add(typeof(TInterface), obj =>
            {
                // A new instance per call, so parsed results never share state.
                var t = new TClass();
                t.Read(obj);
                return t;
            });
        }

        /// <summary>
        /// Adds Parser that returns default <see cref="EmptyData"/>
        /// </summary>
        /// <typeparam name="TInterface">Type that should be registered</typeparam>
        static void AddEmptyParser<TInterface>()
        {
            // The parser ignores content beyond what EmptyData reads, for replies that carry no
            // payload worth keeping.
            AddParser<TInterface, EmptyData>();
        }


        static void AddType<TInterface, TClass>() where TClass : class, new()
        {
            // Add throws on a duplicate, so each interface may be registered for creation only
            // once.
            TypeMakers.Add(typeof(TInterface), delegate
            {
                return new GenericSpecialization<TClass>();
            });
        }

        private static void OnDataContractsErrors(Exception ex, string type, string json)
        {
            // Copying the handler into a local first would stop a handler removed on another
            // thread from producing a null call here.
            if(DataContractsErrors != null)
                DataContractsErrors(ex, type, json);
        }
    }

    public class ParseException : Exception
    {
        public readonly string Type;
        public readonly string Json;
        private string msg;

        /// <summary>
        /// Type holds the full name of the requested type and Json the compact input text, kept for
        /// logging.
        /// </summary>
        public ParseException(Exception ex, string type, string json):base("Unable to parse data contract", ex)
        {
            Type = type;
            Json = json;
        }

        public override string Message
        {
            get
            {
                // Built once and cached; InnerException is always set by the constructor, so it
                // cannot be null here.
                if (msg == null)
                    msg = base.Message + " of type: " + Type + " with " + InnerException.Message;
                return msg;
            }
        } 
    }
}
