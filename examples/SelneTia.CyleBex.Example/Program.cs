/*
 * A console example that reads the init JSON from the file named by the first argument and
 * deserializes it. It then prints the user's loyalty level, the games the jackpot manager knows,
 * and any cashback bonus. It returns 1 after printing the parse error, or 0 on success.
 */
using System;
using System.IO;
using System.Linq;
using SelneTia.CyleBex.DataContracts;
using SelneTia.CyleBex.Domain.Bonuses.v2;
using SelneTia.CyleBex.Domain.Jackpots.v2;
using SelneTia.CyleBex.Domain.Loyalty;

namespace SelneTia.CyleBex.Example
{
    /// <summary>
    /// Parses a server init payload and feeds the loyalty, jackpot and bonus managers with it.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            ParseException error;
            // args[0] must be given: with no arguments this indexing throws before any file is
            // read.
            var init = Factory<IInitData>.Deserialize(File.ReadAllText(args[0]), out error);
            if (init == null)
            {
                Console.Error.WriteLine(error);
                return 1;
            }

            var loyalty = new LoyaltyManager();
            // The loyalty metadata goes in first, and the user is placed against it on the next
            // line.
            loyalty.UpdateLoyaltyMetaData(init.Settings.Loyalty, init.LoyaltyLevels, init.LoyaltyBonusTable);
            loyalty.UpdateLoyaltyLevel(init.User);
            // P0 multiplies by 100 and rounds, so a value of 0.375 prints as about 38%.
            Console.WriteLine("Loyalty: {0}, {1:P0} of the way to the next level",
                loyalty.UserLevel.LoyaltyLevel.Name, loyalty.UserLevel.PercentComplete);

            var jackpots = new JackpotManager();
            jackpots.Init(init.JackpotsTemplates, init.GamesConfiguration.Games.Values);
            foreach (var game in init.GamesConfiguration.Games.Values)
            {
                IJackpotGame jackpotGame;
                // Only games that TryGetJackpotGame finds are printed, each with the ids of its
                // jackpot templates.
                if (jackpots.TryGetJackpotGame(game.GameId, out jackpotGame))
                    Console.WriteLine("Game {0}: jackpot templates {1}", game.GameId,
                        string.Join(", ", game.GameJackpotTemplates.Select(t => t.Id)));
            }

            var bonuses = new BonusManager();
            bonuses.PopulateStore(init.Bonuses);
            // The null check skips printing when no cashback bonus is returned.
            var cashback = bonuses.GetBonusWithType<ICashbackBonus>();
            if (cashback != null)
                Console.WriteLine("Cashback balance: {0}, can collect: {1}", cashback.GetBalance(), cashback.GetCanCollect());
            return 0;
        }
    }
}
