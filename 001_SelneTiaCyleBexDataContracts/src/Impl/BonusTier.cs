/*
 * Reads one bonus tier: a required start, a nullable end and total, the current-tier flag, the
 * tier number and an optional per-unit amount.
 */
using System;
using System.Linq;

using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    class BonusTier : IBonusTier
    {
        public BonusTier()
        {
        }

        public long Start { get; private set; }
        public long? End { get; private set; }
        public long? Total { get; private set; }
        public long? PerUnit { get; private set; }
        public bool Current { get; private set; }
        public int Number { get; private set; }

        public void Read(IJSonObject input)
        {
            Start = input["start"].Int64Value;
            // The end and total members are indexed without a Contains check. A JSON null in
            // either one maps to a null property.
            if (input["end"].IsNull)
                End = null;
            else
                End = input["end"].Int64Value;
            if (input["total"].IsNull)
                Total = null;
            else
                Total = input["total"].Int64Value;
            Current = input["current"].BooleanValue;
            Number = input["number"].Int32Value;
            // PerUnit prefers per_day over per_friend. For example, {"per_day": null,
            // "per_friend": 50} gives 50, while two non-null values give per_day. Resetting to
            // null first means a tier with neither member reports null.
            PerUnit = null;
            if (input.Contains("per_day") && !input["per_day"].IsNull)
                PerUnit = input["per_day"].Int64Value;
            else if (input.Contains("per_friend") && !input["per_friend"].IsNull)
                PerUnit = input["per_friend"].Int64Value;
        }
    }
}
