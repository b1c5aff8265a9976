public class GunModel
{
	public static Caliber activeCaliber;
	public static GunModel currentGun;

	/// <summary>
	/// The summed MSRP of the gun's parts.
	/// </summary>
	public float gunTotalMSRP;
}
