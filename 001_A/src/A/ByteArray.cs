namespace A
{
	// Allocates a byte array of the given length.
	public static class ByteArray
	{
		public static byte[] Create(int length)
		{
			return new byte[length];
		}
	}
}
