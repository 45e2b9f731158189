/*
 * Reads one loyalty bonus cell: the loyalty level it belongs to, its text value and its display
 * kind.
 */
using CodeTitans.JSon;
using System;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class LoyaltyBonusCell : ILoyaltyBonusCell
    {
        public LoyaltyBonusCell()
        {
        }

        public int LoyaltyLevelId { get; private set; }

        public string Value { get; private set; }

        public LoyaltyBonusCellType Type { get; private set; }

        public void Read(IJSonObject input)
        {
            LoyaltyLevelId = input["loyalty_level_id"].Int32Value;
            // Value stays a raw string whatever the type is. A "percent" cell, for example, is not
            // parsed as a number here.
            Value = input["value"].StringValue;

            // The match is exact and case-sensitive. Any other string, such as "Tick" or an empty
            // one, maps to Unknown instead of failing.
            switch (input["type"].StringValue)
            {
                case "tick":
                    Type = LoyaltyBonusCellType.Tick;
                    break;

                case "star":
                    Type = LoyaltyBonusCellType.Star;
                    break;

                case "string":
                    Type = LoyaltyBonusCellType.String;
                    break;

                case "x":
                    Type = LoyaltyBonusCellType.X;
                    break;

                case "percent":
                    Type = LoyaltyBonusCellType.Percent;
                    break;

                default:
                    Type = LoyaltyBonusCellType.Unknown;
                    break;
            }
        }
    }
}
