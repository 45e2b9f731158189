namespace SelneTia.CyleBex.DataContracts
{
    public enum JackpotWinType
    {
        /// <summary>
        /// The default is 0, not an Unknown member as in the sibling jackpot enums.
        /// </summary>
        Default,
        Single,
        Multi,
        Sap, //Special case
        Wap, //Randomly occurrance 
        Fixed //Jackpot which allways rewards same amount.
    }
}
