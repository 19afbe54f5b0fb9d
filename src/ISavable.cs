/// <summary>
/// Contract for objects that give their state as a string through Save and take a string back
/// through Load.
/// </summary>
public interface ISavable
{
	string Save();
	void Load(string serializedData);
}
