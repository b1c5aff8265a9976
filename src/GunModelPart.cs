/// <summary>
/// Ties a part placed on the gun model to its part information.
/// </summary>
public class GunModelPart
{
	public PartInformation partInfo;
}
