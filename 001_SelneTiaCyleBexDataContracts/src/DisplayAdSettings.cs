/*
 * Reads display-ad settings from a JSON object. Each key is optional: a missing key leaves its
 * property as it was, which on a new instance means null strings and a zero cool-down, while
 * Enabled is always reassigned and becomes false when "displayad_enabled" is absent.
 */
namespace SelneTia.CyleBex.DataContracts
{
    using System;
    using CodeTitans.JSon;

    internal class DisplayAdSettings : IDisplayAdSettings, IJSonReadable
    {
        private const string ApiKeyKey = "app_key";
        private const string IdentifierKey = "placement_name";
        private const string CoolDownPeriodKey = "cooldown_period";
        private const string EnabledKey = "displayad_enabled";

        public DisplayAdSettings()
        {
        }

        public string ApiKey { get; private set; }

        public TimeSpan CoolDown { get; private set; }

        public bool Enabled { get; private set; }

        public string Identifier { get; private set; }

        public void Read(IJSonObject input)
        {
            if (input.Contains(ApiKeyKey))
            {
                ApiKey = input[ApiKeyKey].StringValue;
            }

            if (input.Contains(IdentifierKey))
            {
                Identifier = input[IdentifierKey].StringValue;
            }

            Enabled = input.Contains(EnabledKey) && input[EnabledKey].BooleanValue;

            if (input.Contains(CoolDownPeriodKey))
            {
                // The value is taken as seconds and may be fractional, so 90 gives 1.5 minutes and
                // 0.5 gives half a second.
                CoolDown = TimeSpan.FromSeconds(input[CoolDownPeriodKey].DoubleValue);
            }
        }
    }
}
