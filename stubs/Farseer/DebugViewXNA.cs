// Stand-in for Farseer's debug renderer: the game declares one and never draws it.
namespace FarseerPhysics.DebugViews
{
	public class DebugViewXNA
	{
	}
}
