/// <summary>
/// Names a color swatch; tests expect it reported as colorName.
/// </summary>
public class ColorSwatch
{
	public string name;
}
