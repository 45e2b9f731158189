/*
 * Reads a jackpot win push that may carry the jackpot's current status, the win details, or both.
 * A part that is absent stays null.
 */
using CodeTitans.JSon;
using SelneTia.CyleBex.DataContracts.Jackpots.Impl;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    public class JackpotWinInfoPush : IJackpotWinInfoPush, IJSonReadable
    {
        private const string JackpotKey = "jackpot";
        private const string WinInfoKey = "win_info";

        public JackpotWinInfoPush()
        {
        }

        public IJackpotStatus Jackpot { get; private set; }

        public IJackpotWinInfo WinInfo { get; private set; }

        public void Read(IJSonObject input)
        {
            if (input.Contains(JackpotKey))
            {
                var jsonJackpot = input[JackpotKey];
                // The timestamp is taken from the outer push object, not from the "jackpot" child,
                // and is passed to JackpotStatus before that child is read.
                var timestamp = JackpotDataTimestampParser.GetTimestamp(input);                    
                var jackpot = new JackpotStatus(timestamp);
                jackpot.Read(jsonJackpot);                                            
                Jackpot = jackpot;
            }

            if (input.Contains(WinInfoKey))
            {
                var winInfo = new JackpotWinInfo();
                winInfo.Read(input[WinInfoKey]);
                WinInfo = winInfo;
            }
        }
    }
}
