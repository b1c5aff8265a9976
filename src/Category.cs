/// <summary>
/// Names a part category, reported as the category property of events.
/// </summary>
public class Category
{
	public string name;
}
