/*
 * Link feature kinds numbered implicitly from 0; None is the default value.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public enum LinkType
    {
        None,
        LightningLink,
        CashExpressGoldClass,
        LightningCash,
        GoodFortune,
        MapProgression,
        MightyCash,
        FastCash
    }
}
