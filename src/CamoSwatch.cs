/// <summary>
/// Names a camouflage swatch; tests expect it reported as camoName.
/// </summary>
public class CamoSwatch
{
	public string name;
}
