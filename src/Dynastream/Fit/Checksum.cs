namespace Dynastream.Fit
{
	/// <summary>
	/// Implements the Checksum profile type.
	/// </summary>
	public static class Checksum
	{
		/// <summary>
		/// Plain byte constants: Clear is 0 and Ok is 1.
		/// </summary>
		public const byte Clear = 0x00;
		public const byte Ok = 0x01;
		public const byte Invalid = Fit.UInt8Invalid;	
	}
} // namespace
