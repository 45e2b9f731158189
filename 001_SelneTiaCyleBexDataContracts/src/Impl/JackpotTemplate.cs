/*
 * Holds the shared fields of a jackpot template and fills them from a JSON object through the
 * virtual Read method. Type is fixed by the constructor. Read does not change it. The keys id,
 * min_wager and max_wager are read with no presence check. All other keys are optional, and each
 * is guarded by Contains. Display type, requirements and link type are built through their
 * factories. Each notification threshold is a NotificationThreshold that reads its own JSON item.
 */
using System.Collections.Generic;
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
	internal abstract class JackpotTemplate : IJackpotTemplate, IJSonReadable
	{
		#region Constructor
		
		public JackpotTemplate( JackpotTemplateType type )
		{
			Type = type;
		}

		#endregion

		#region IJackpotTemplate members

		public int Id
		{
			get;
			private set;
		}

		public JackpotTemplateType Type
		{
			get;
			private set;
		}

		public long MinWager
		{
			get;
			private set;
		}

		public long MaxWager
		{
			get;
			private set;
		}

		public string NotificationText
		{
			get;
			private set;
		}

		public bool IsScalable
		{
			get;
			private set;
		}

		public long MaxJackpotAmount
		{
			get;
			private set;
		}

		public JackpotDisplayType DisplayType
		{
			get;
			private set;
		}

		public ICollection<IRequirement> Requirements
		{
			get;
			private set;
		}

		public ICollection<INotificationThreshold> NotificationThresholds
		{
			get;
			private set;
		}

		public LinkType LinkType
		{
			get;
			private set;
		}

		#endregion

		#region Private static members

		private const string IdKey							= "id";
		private const string MinWagerKey					= "min_wager";
		private const string MaxWagerKey					= "max_wager";
		private const string NotificationTextKey			= "notification_text";
		private const string ScalableKey					= "scalable";
		private const string DisplayTypeKey					= "display_type";
		private const string RequirementsKey				= "requirements";
		private const string MaxJackpotAmountKey			= "max_jackpot_amount";
		private const string NotificationThresholdsKey		= "notification_thresholds";
		private const string LinkTypeKey					= "link_type";

		
		#endregion

		#region IJSonReadable members

		public virtual void Read( IJSonObject input )
		{
			// These three keys are indexed directly, so the input must contain them.
			Id			= input[ IdKey ].Int32Value;
			MinWager	= input[ MinWagerKey ].Int64Value;
			MaxWager	= input[ MaxWagerKey ].Int64Value;
			
			if (input.Contains( NotificationTextKey ) )
			{
				NotificationText	= input[ NotificationTextKey ].StringValue;
			}

			// The && short-circuits, so a missing "scalable" key gives false and is never indexed.
			IsScalable				= input.Contains( ScalableKey ) && input[ ScalableKey ].BooleanValue;

			if (input.Contains( MaxJackpotAmountKey ) )
			{
				MaxJackpotAmount	= input[ MaxJackpotAmountKey ].Int64Value;
			}

			if (input.Contains( DisplayTypeKey ) )
			{
				DisplayType			= JackpotDisplayTypeFactory.Create( input[ DisplayTypeKey ].StringValue );
			}

			// If the key is missing or is not an array, Requirements keeps its earlier value,
			// which is null on a new instance, not an empty list.
			if (input.Contains( RequirementsKey ) && input[ RequirementsKey ].IsArray)
			{
				var requirements = new List<IRequirement>();
				foreach (var requirement in input[ RequirementsKey ].ArrayItems)
				{
					requirements.Add( RequirementsFactory.Create( requirement ) );
				}

				Requirements = requirements;
			}

			// Like Requirements, this collection stays null when the key is absent or is not an
			// array.
			if (input.Contains( NotificationThresholdsKey ) && input[ NotificationThresholdsKey ].IsArray)
			{
				var notificationThresholds = new List<INotificationThreshold>();
				foreach (var notificationThreshold in input[ NotificationThresholdsKey ].ArrayItems)
				{
					var threshold = new NotificationThreshold();
					threshold.Read( notificationThreshold );

					notificationThresholds.Add( threshold );
				}

				NotificationThresholds = notificationThresholds;
			}
			
			// Unlike the other optional fields, LinkType is always assigned, and it falls back to
			// LinkType.None when the key is absent.
			LinkType			= input.Contains(LinkTypeKey) ? LinkTypeFactory.Create( input[ LinkTypeKey ] ) : LinkType.None;
		}

		#endregion
	}
}
