/*
 * Reads a lightning tier: id, name, the from value, an optional badge and its list of milestones,
 * each milestone read by LightningMilestone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CodeTitans.JSon;


namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class LightningTier : ILightningTier, IJSonReadable
    {
        private const string IdKey = "id";
        private const string NameKey = "name";
        private const string FromKey = "from";
        private const string BadgeKey = "badge";

        public LightningTier()
        {}

        public int Id { get; private set; }
        public string Name { get; private set; }
        public int From { get; private set; }
        public IBadge Badge { get; private set; }

        public IEnumerable<ILightningMilestone> Milestones { get; private set; }

        public void Read(IJSonObject input)
        {
            if (input.Contains(IdKey))
			{
                Id = input[IdKey].Int32Value;
			}

            if (input.Contains(NameKey))
			{
                Name = input[NameKey].StringValue;
			}

            if (input.Contains(FromKey))
			{
                From = input[FromKey].Int32Value;
			}

            if (input.Contains(BadgeKey))
			{
                // The badge is converted with Json.ToObject and stays null when the key is absent.
                Badge = Json.ToObject<Badge>(input[BadgeKey]);
			}

            // Milestones, unlike the keys above, are read without a Contains check, and a new list
            // replaces any earlier one on each Read; an empty array gives an empty sequence.
            var milestones = new List<ILightningMilestone>();

            foreach (var item in input["milestones"].ArrayItems)
            {
                var milestone = new LightningMilestone();
                milestone.Read(item);

                milestones.Add(milestone);
            }

            Milestones = milestones;
        }

    }
}
