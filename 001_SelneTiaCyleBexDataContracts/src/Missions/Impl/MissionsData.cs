/*
 * Reads the "missions" array into Mission objects through Json.ToObject, one per array item. If
 * the key is missing or is not an array, Missions stays null rather than becoming an empty list.
 */
using System.Collections.Generic;

using CodeTitans.JSon;

using SelneTia.CyleBex.DataContracts.Impl;

namespace SelneTia.CyleBex.DataContracts.Missions.Impl
{
	internal class MissionsData : IMissionsData, IJSonReadable
	{
		private const string MissionsKey = "missions";

		#region IMissionsData Members

		public ICollection<IMission> Missions { get; private set; }

		#endregion

		#region IJSonReadable Members

		public void Read(IJSonObject input)
		{
			if (input.Contains(MissionsKey) && (input[MissionsKey].IsArray))
			{
				Missions = new List<IMission>();
				foreach (IJSonObject item in input[MissionsKey].ArrayItems)
				{
					Missions.Add(Json.ToObject<Mission>(item));
				}
			}
		}

		#endregion
	}
}
