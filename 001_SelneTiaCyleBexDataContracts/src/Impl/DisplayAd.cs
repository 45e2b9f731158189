/*
 * Reads the display-ad switch from JSON. AdEnabled keeps its default of false when
 * displayad_ad_enabled is absent.
 */
using SelneTia.CyleBex.DataContracts.Impl;
using System;
using System.Linq;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    public class DisplayAd : IDisplayAd, CodeTitans.JSon.IJSonReadable
    {
        public bool AdEnabled { get; private set; }

        public void Read(CodeTitans.JSon.IJSonObject input)
        {
            if (input.Contains("displayad_ad_enabled"))
            {
                AdEnabled = input["displayad_ad_enabled"].BooleanValue;
            }
        }
    }
}
