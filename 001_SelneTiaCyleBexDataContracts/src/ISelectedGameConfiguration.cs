/*
 * Launch settings for a selected game, extending IErrorableData: ids, session values, SwfRoot and
 * SwfFile, size, line options, RtpVariant, recovery retries and flag, its IProvider and required
 * assets as a mutable collection.
 */
using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts
{
    public interface ISelectedGameConfiguration : IErrorableData
    {
        string Id { get; }
        string GameId { get; }
        string SwfRoot { get; }
        string SwfFile { get; }
        string GameSession { get; }
        string GameSessionToken { get; }
        string LoadingAssets { get; }
        int Width { get; }
        int Height { get; }
        string LineOptions { get; }
        string RtpVariant { get; }
        int Token { get; }
        int RecoveryRetries { get; }
        IProvider Provider { get; }
        bool ApplyRecover { get; }
        ICollection<ICommonAsset> RequiredAssets { get; } 
    }
}
