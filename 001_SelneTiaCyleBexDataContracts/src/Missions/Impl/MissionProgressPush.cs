/*
 * Reads a mission progress message into a list of MissionObjective items and an optional Player.
 * Both keys are optional: a missing or non-array objectives key leaves Objectives null, and a
 * missing user key leaves User null.
 */
using System.Collections.Generic;

using CodeTitans.JSon;

using SelneTia.CyleBex.DataContracts.Impl;

namespace SelneTia.CyleBex.DataContracts.Missions.Impl
{
	internal class MissionProgressPush : IMissionProgressPush, IJSonReadable
	{
		#region IMissionProgressPush Members

		public ICollection<IMissionObjective> Objectives { get; private set; }

		public IPlayer User { get; private set; }

		#endregion

		#region IJSonReadable Members

		public void Read(IJSonObject input)
		{
			if (input.Contains(ObjectivesKey) && (input[ObjectivesKey].IsArray))
			{
				Objectives = new List<IMissionObjective>();
				foreach (IJSonObject item in input[ObjectivesKey].ArrayItems)
				{
					// Each objective is parsed by MissionObjective.Read, which tolerates missing
					// keys.
					Objectives.Add(Json.ToObject<MissionObjective>(item));
				}
			}

			if (input.Contains(UserKey))
			{
				User = Json.ToObject<Player>(input[UserKey]);
			}
		}

		#endregion

		#region Input Json document keys

		private const string ObjectivesKey = "objectives";
		private const string UserKey = "user";

		#endregion
	}
}
