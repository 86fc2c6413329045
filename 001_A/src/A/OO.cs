namespace A
{
	// Allocates a byte array of the given length.
	public static class OO
	{
		public static byte[] E(int length)
		{
			return new byte[length];
		}
	}
}
