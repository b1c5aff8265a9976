/// <summary>
/// Plain record of a bundle, whose fields are read when bundle selections are reported.
/// </summary>
public class BundleInformation
{
	public Category category;
	public string displayName;
	public float msrp;
	public Manufacturer manufacturer;
	public bool isHeroBundle;
}
