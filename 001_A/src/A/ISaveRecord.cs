namespace A
{
	// A record that reads or writes itself through the save-file Serializer (SaveReader reads, SaveWriter writes).
	public interface ISaveRecord
	{
		void Serialize(Serializer serializer);
	}
}
