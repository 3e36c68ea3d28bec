/*
 * XML binding types for the error block of a Spot feed response: responseErrors holds one
 * responseErrorsError, which carries code, text and description strings. Both are marked as
 * anonymous schema types, so they map to inline element definitions rather than named schema
 * types.
 */
namespace LanraVia.Live.Spot.Xml
{
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	public class responseErrors
	{
			private responseErrorsError errorField;

			/// <summary>
			/// With no XML attribute on it, this property binds to a child element named "error".
			/// </summary>
			public responseErrorsError error
			{
				// NoInlining keeps each accessor as a separate method call; it has no effect on
				// the XML form.
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return this.errorField;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
					this.errorField = value;
				}
			}
	}

	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	public class responseErrorsError
	{
		/// <summary>
		/// All three values are kept as strings, so a numeric code is never parsed or checked.
		/// </summary>
		private string codeField;
		
		private string textField;
		
		private string descriptionField;

		public string code
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.codeField;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.codeField = value;
			}
		}
		
		public string text
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.textField;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.textField = value;
			}
		}
			
			public string description
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return this.descriptionField;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
					this.descriptionField = value;
				}
			}
	}
}
