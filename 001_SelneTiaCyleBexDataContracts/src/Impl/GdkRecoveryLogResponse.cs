using System;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    /// <summary>
    /// Log message response from Stats Service for GDK Log Recovery
    /// </summary>
    public class GdkRecoveryLogResponse:IGdkRecoveryLogResponse, CodeTitans.JSon.IJSonReadable
    {
        private const string IdKey = "id";
        private const string GameAccountIdKey = "game_account_id";
        private const string GameNameKey = "game_name";
        private const string LogFilePathKey = "log_file_path";
        private const string CreatedAtKey = "created_at";
        private const string UpdatedAtKey = "updated_at";
        private const string PlatformAccountIdKey = "platform_account_id";
        private const string ClientIdKey = "client_id";
        private const string VersionIdKey = "version_id";

        /// <summary>
        /// Default constructor
        /// </summary>
        public GdkRecoveryLogResponse()
        {
        }
        #region Implementation of IGdkRecoveryLogResponse

        /// <summary>
        /// Gets the id of the log file recovery record
        /// </summary>
        public int Id { get; private set; }

        /// <summary>
        /// Gets the game account id of the recovery log record
        /// </summary>
        public int GameAccountId { get; private set; }

        /// <summary>
        /// Gets the game name of the recovery record
        /// </summary>
        public string GameName { get; private set; }

        /// <summary>
        /// Gets the file path of the recovery record
        /// </summary>
        public string LogFilePath { get; private set; }

        /// <summary>
        /// Gets the date and time the record was created at
        /// </summary>
        public DateTime CreatedAt { get; private set; }

        /// <summary>
        /// Gets the date and time the record was updated at
        /// </summary>
        public DateTime UpdatedAt { get; private set; }

        /// <summary>
        /// The platform account id for which the record belongs to
        /// </summary>
        public int PlatformAccountId { get; private set; }

        /// <summary>
        /// The client id of the recovery log record
        /// </summary>
        public string ClientId { get; private set; }

        /// <summary>
        /// The version id of the recovery log record
        /// </summary>
        public int VersionId { get; private set; }
        #endregion
        public void Read(CodeTitans.JSon.IJSonObject input)
        {
            // Each field is optional; a missing key leaves the default, 0, null or
            // DateTime.MinValue.
            if (input.Contains(IdKey)) Id = input[IdKey].Int32Value;
            if (input.Contains(GameAccountIdKey)) GameAccountId = input[GameAccountIdKey].Int32Value;
            if (input.Contains(GameNameKey)) GameName = input[GameNameKey].StringValue;
            if (input.Contains(LogFilePathKey)) LogFilePath = input[LogFilePathKey].StringValue;
            // DateTime.Parse uses the current culture and throws on text it cannot read, which
            // fails the whole record.
            if (input.Contains(CreatedAtKey))  CreatedAt = DateTime.Parse(input[CreatedAtKey].StringValue);
            if (input.Contains(UpdatedAtKey)) UpdatedAt = DateTime.Parse(input[UpdatedAtKey].StringValue);
            if (input.Contains(PlatformAccountIdKey)) PlatformAccountId = input[PlatformAccountIdKey].Int32Value;
            if (input.Contains(ClientIdKey)) ClientId = input[ClientIdKey].StringValue;
            if (input.Contains(VersionIdKey)) VersionId = input[VersionIdKey].Int32Value;
        }
    }
}
