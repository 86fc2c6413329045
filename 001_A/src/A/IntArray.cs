namespace A
{
	// Allocates an int array of the given length.
	public static class IntArray
	{
		public static int[] Create(int length)
		{
			return new int[length];
		}
	}
}
