/*
 * Display ad settings: an API key, a TimeSpan cool-down, an enabled flag and an identifier.
 */
using System;

namespace SelneTia.CyleBex.DataContracts
{
    public interface IDisplayAdSettings
    {
        string ApiKey { get; }
        TimeSpan CoolDown { get; }
        bool Enabled { get; }
        string Identifier { get; }
    }
}
