/*
 * Describes one jackpot tier and fills its properties from a JSON object in Read. Every key is
 * optional. A missing key leaves its property unchanged: 0, false or null on a new instance. The
 * constructor sets Type, but a recognised "tier_type" value replaces it.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
	internal class JackpotTier : IJSonReadable, IJackpotTier
	{
		#region Constructor

		public JackpotTier( JackpotTemplateType type )
		{
			Type = type;
		}

		#endregion

		#region IJackpotTier members

		public JackpotTemplateType Type
		{
			get;
			private set;
		}

		public int Position
		{
			get;
			private set;
		}

		public long MaxJackpotAmount
		{
			get;
			private set;
		}

		public string Name
		{
			get;
			private set;
		}

		public bool NotifyWins
		{
			get;
			private set;
		}

		public long QualifyingBet
		{
			get;
			private set;
		}

		#endregion

		#region Private static members

		private const string PositionKey			= "tier_position";
		private const string MaxJackpotAmountKey	= "max_jackpot_amount";
		private const string NameKey				= "tier_name";
		private const string NotifyWinsKey			= "notify_wins";
		private const string TierTypeKey			= "tier_type";
		private const string QualifyingBetKey		= "qualifying_bet";

		#endregion

		#region IJSonReadable members

		public virtual void Read( IJSonObject input )
		{
			if (input.Contains( PositionKey ) )
			{
				Position			= input[ PositionKey ].Int32Value;
			}

			if (input.Contains( MaxJackpotAmountKey ) )
			{
				MaxJackpotAmount	= input[ MaxJackpotAmountKey ].Int64Value;
			}

			if (input.Contains( NameKey ) )
			{
				Name				= input[ NameKey ].StringValue;
			}

			if (input.Contains( NotifyWinsKey ) )
			{
				NotifyWins			= input[ NotifyWinsKey ].BooleanValue;
			}

			if (input.Contains( TierTypeKey ) )
			{
				// Only the exact strings "sap", "wap" and "fixed" match. Any other value, such as
				// "SAP", leaves the Type from the constructor as it is.
				switch( input[ TierTypeKey ].StringValue )
				{
					case "sap":
						Type		= JackpotTemplateType.Sap;
						break;
						
					case "wap":
						Type		= JackpotTemplateType.Wap;
						break;
						
					case "fixed":
						Type		= JackpotTemplateType.Fixed;
						break;
				}
			}

			// If "qualifying_bet" is absent, QualifyingBet stays 0 on a new instance.
			if (input.Contains( QualifyingBetKey ) )
			{
				QualifyingBet		= input[ QualifyingBetKey ].Int64Value;
			}
		}

		#endregion
	}
}
