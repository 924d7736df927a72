namespace Brimeto.Solvarix.MapView.Core.Locator
{
	/// <summary>
	/// The map's position locator held in Global.Locator.
	/// </summary>
	public class Locator
	{
	}
}
