/*
 * Recovery log record: its id, account and version ids, game name, log file path, client id, and
 * created and updated times.
 */
using System;

namespace SelneTia.CyleBex.DataContracts
{
    public interface IGdkRecoveryLogResponse
    {
        int Id { get; }
        int GameAccountId { get; }
        string GameName { get; }
        string LogFilePath { get; }
        DateTime CreatedAt { get; }
        DateTime UpdatedAt { get; }
        int PlatformAccountId { get; }
        string ClientId { get; }
        int VersionId { get; }
    }
}
