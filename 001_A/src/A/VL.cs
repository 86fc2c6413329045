namespace A
{
	// Allocates an int array of the given length.
	public static class VL
	{
		public static int[] E(int length)
		{
			return new int[length];
		}
	}
}
