/*
 * XML binding type for one message in a Spot feed response. XmlSerializer fills it from child
 * elements named like its properties, with clientUnixTime as the only XML attribute. Coordinates
 * and altitude are decimals, ids and times mix numeric and string types, and each public property
 * reads or writes one private backing field.
 */
namespace LanraVia.Live.Spot.Xml
{
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class responseFeedMessageResponseMessage
		{
			/// <summary>
			/// As uint, the id element must hold a non-negative integer up to 4294967295, or
			/// deserialization fails.
			/// </summary>
			private uint idField;
			
			private string messengerIdField;
			
			private string messengerNameField;
			
			/// <summary>
			/// As uint, negative or fractional text in unixTime fails to deserialize.
			/// </summary>
			private uint unixTimeField;
			
			private string messageTypeField;
			
			/// <summary>
			/// Decimal keeps the base-10 digits of the XML text, so 47.3769 is read exactly,
			/// without binary rounding.
			/// </summary>
			private decimal altitudeField;
			
			private decimal latitudeField;
			
			private decimal longitudeField;
			
			private string modelIdField;
			
			private string showCustomMsgField;
			
			private string messageContentField;
			
			/// <summary>
			/// Kept as raw text; nothing here parses it into a date.
			/// </summary>
			private string dateTimeField;
			
			private string batteryStateField;
			
			/// <summary>
			/// Byte limits hidden to whole numbers from 0 to 255.
			/// </summary>
			private byte hiddenField;
			
			/// <summary>
			/// Byte limits this value to 0 to 255; any larger number in the attribute fails to
			/// deserialize.
			/// </summary>
			private byte clientUnixTimeField;

			public uint id
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return this.idField;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
					this.idField = value;
				}
			}
			
			/// <summary>
			/// messengerId and messengerName are plain strings, so any text is accepted.
			/// </summary>
			public string messengerId
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return this.messengerIdField;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
					this.messengerIdField = value;
				}
			}
			
			public string messengerName
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return this.messengerNameField;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
					this.messengerNameField = value;
				}
			}
			
			/// <summary>
			/// messageContent is read as text, whether or not showCustomMsg is set.
			/// </summary>
			public string messageContent
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return this.messageContentField;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
					this.messageContentField = value;
				}
			}
			
			public uint unixTime
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return this.unixTimeField;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
					this.unixTimeField = value;
				}
			}
			
			public string messageType
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return this.messageTypeField;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
					this.messageTypeField = value;
				}
			}
			
			public decimal altitude
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return this.altitudeField;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
					this.altitudeField = value;
				}
			}
			
			public decimal latitude
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return this.latitudeField;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
					this.latitudeField = value;
				}
			}
			
			public decimal longitude
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return this.longitudeField;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
					this.longitudeField = value;
				}
			}
			
			public string modelId
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return this.modelIdField;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
					this.modelIdField = value;
				}
			}
			
			public string showCustomMsg
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return this.showCustomMsgField;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
					this.showCustomMsgField = value;
				}
			}
			
			public string dateTime
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return this.dateTimeField;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
					this.dateTimeField = value;
				}
			}
			
			public string batteryState
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return this.batteryStateField;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
					this.batteryStateField = value;
				}
			}
			
			public byte hidden
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return this.hiddenField;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
					this.hiddenField = value;
				}
			}
			
			/// <summary>
			/// Read from an attribute on the message element rather than from a child element.
			/// </summary>
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public byte clientUnixTime
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return this.clientUnixTimeField;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
					this.clientUnixTimeField = value;
				}
			}
		}
}
