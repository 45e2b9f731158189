/*
 * Static logging helpers that tag each message with a level and write it to standard error.
 */
using System;

namespace SelneTia.CyleBex.Core.Logging
{
    /// <summary>
    /// Writes one plain line a message: level, sender type and the formatted message.
    /// </summary>
    public static class Log
    {
        public static void Debug(object sender, string format, params object[] args)
        {
            Write("DEBUG", sender, format, args);
        }

        public static void Info(object sender, string format, params object[] args)
        {
            Write("INFO", sender, format, args);
        }

        public static void Warn(object sender, string format, params object[] args)
        {
            Write("WARN", sender, format, args);
        }

        public static void Error(object sender, string format, params object[] args)
        {
            Write("ERROR", sender, format, args);
        }

        private static void Write(string level, object sender, string format, params object[] args)
        {
            // A string sender is used as the source text itself, any other sender gives its type
            // name, and null gives an empty source.
            var source = sender as string ?? sender?.GetType().Name ?? string.Empty;
            // Format is applied only when args are given, so a message with literal braces and no
            // args prints as is instead of throwing FormatException.
            var message = args == null || args.Length == 0 ? format : string.Format(format, args);
            // For example, Warn(this, "x {0}", 5) called from a Worker prints [WARN] Worker: x 5.
            Console.Error.WriteLine("[{0}] {1}: {2}", level, source, message);
        }
    }
}
