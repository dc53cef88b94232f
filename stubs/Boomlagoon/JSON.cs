// Stand-in for the Boomlagoon JSON library: only its namespace, which src/GetCrystal.cs names in a using
// directive and never uses.
namespace Boomlagoon.JSON
{
	// C# only knows a namespace that declares a type, so this placeholder makes the using resolve.
	internal static class JSONStandIn
	{
	}
}
