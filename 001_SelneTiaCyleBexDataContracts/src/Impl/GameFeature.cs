/*
 * Fills a game feature's icon, description, title and localised description. Every key is
 * optional, and a missing key leaves its property null.
 */
using CodeTitans.JSon;
using SelneTia.CyleBex.Core.Logging;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class GameFeature : IGameFeature
    {
		#region Implementation of IGameFeature
		public string Description { get; private set; }

		public string IconName { get; private set; }

		public string Title { get; private set; }

        public string LocalisedDescription { get; private set; }
        #endregion

        #region Implementation of IJSonReadable

		public void Read(IJSonObject input)
        {
			if (input.Contains("icon_name"))
            {
				IconName = input["icon_name"].StringValue;
            }

			if (input.Contains("desc"))
            {
				Description = input["desc"].StringValue;
            }

			if (input.Contains("title"))
            {
				Title = input["title"].StringValue;
			}

            if (input.Contains("localised_desc"))
            {
                LocalisedDescription = input["localised_desc"].StringValue;
            }
        }

        #endregion
    }
}
