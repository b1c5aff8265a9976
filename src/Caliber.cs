/// <summary>
/// Holds a caliber name, which getString returns unchanged.
/// </summary>
public class Caliber
{
	public string name;

	public string getString()
	{
		return name;
	}
}
