/// <summary>
/// Holds a manufacturer's name and numeric id, both expected in vendor events.
/// </summary>
public class Manufacturer
{
	public string name;
	public int id;
}
