namespace MELTAVO
{
	/// <summary>
	/// ROM writer program sent to the device during a firmware update.
	/// The real program cannot be had: this is a blank placeholder table of three 56-byte chunks.
	/// </summary>
	internal class FWriteR18u
	{
		public byte[] byFWriteR18uMS = new byte[56 * 3];
	}
}
