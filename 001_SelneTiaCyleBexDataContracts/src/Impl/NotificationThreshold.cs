/*
 * Reads one notification threshold: its name from threshold_name and its percentage, as a float,
 * from threshold_percentage.
 */
using CodeTitans.JSon;
using SelneTia.CyleBex.DataContracts;
using System;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    class NotificationThreshold : INotificationThreshold
    {
        public String ThresholdName { get; private set; }
        public float ThresholdPercentage { get; private set; }

        public void Read(IJSonObject input)
        {
            ThresholdName = input["threshold_name"].StringValue;
            ThresholdPercentage = input["threshold_percentage"].SingleValue;
        }
    }
}
