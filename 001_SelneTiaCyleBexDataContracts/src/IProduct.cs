/*
 * Purchasable product record pairing game-currency amounts and loyalty points with a main IPrice
 * and further prices. It carries three separate identifiers, Id, ProductId and StoreProductId, so
 * callers must pick the one their lookup expects.
 */
using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts
{
    public interface IProduct
    {
        /// <summary>
        /// Same as sku.
        /// </summary>
        string Id { get; }
        string ProductId { get; }
        string Name { get; }
        string Description { get; }
        string MetaUrl { get; }
        long GameAmount { get; }
        long OldGameAmount { get; }
        long CoinBonusAmountPercent { get; }
        string GameCurrency { get; }
        long LoyaltyPoints { get; }
        bool IsBestValue { get; }
        bool IsMostPopular { get; }
        IPrice Price { get; }
        IEnumerable<IPrice> AdditionalPrices { get; }
        bool IsFirstTimeDeposit { get; }
        float BonusPercent { get; }
        string StoreProductId { get; }
    }
}
