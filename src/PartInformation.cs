/// <summary>
/// Describes a part: category, name, MSRP, hero flag and maker, reported on selection.
/// </summary>
public class PartInformation
{
	public Category category;
	public string displayName;
	public float msrp;
	public bool isHeroPart;
	public Manufacturer manufacturer;
}
