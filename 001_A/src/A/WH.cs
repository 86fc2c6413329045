namespace A
{
	// A record that reads or writes itself through the save-file serializer UH (RH reads, VH writes).
	public interface WH
	{
		void E(UH serializer);
	}
}
