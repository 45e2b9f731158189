/*
 * Referral bonus: a PerFriend integer, NumberOfFriends, and the friends listed as strings.
 */
using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts
{
    public interface IFriendsReferralBonus : IBonus
    {
        int PerFriend { get; }
        int NumberOfFriends { get; }
        IEnumerable<string> Friends { get; }
    }
}
