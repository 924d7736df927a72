/*
 * Declares an empty model type with no members for JSON to bind to.
 */
using Newtonsoft.Json;

namespace Brimeto.Solvarix.CoordinateSystem.Model
{
	public class Files
	{
	}
}
