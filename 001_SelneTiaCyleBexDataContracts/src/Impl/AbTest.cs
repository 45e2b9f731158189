/*
 * Fills an A/B test record from a JSON object: the experiment name and the chosen value as
 * strings, plus an optional list of parameters built by AbTestParameterFactory.
 */
using System.Collections.Generic;

using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
	internal class AbTest : IAbTest
	{
		public AbTest()
		{
		}

		public string ExperimentName { get; private set; }

		public IList<IAbTestParameter> Parameters { get; private set; }

		public string Value { get; private set; }

		public void Read(IJSonObject input)
		{
			ExperimentName = input["experiment_name"].StringValue;
			Value = input["value"].StringValue;

			// Parameters stays null when the key is missing or JSON null. Entries the factory
			// returns null for are dropped rather than added.
			if (input.Contains("parameters") && !input["parameters"].IsNull)
			{
				Parameters = new List<IAbTestParameter>();

				foreach (var param in input["parameters"].ArrayItems)
				{
					var parameter = AbTestParameterFactory.Create(param);
					if (parameter != null)
					{
						Parameters.Add(parameter);
					}
				}
			}
			
		}
	}
}
