// Stand-in for Farseer's FixtureFactory: each call makes a new static body centred at position
// holding one fixture.
using Microsoft.Xna.Framework;
using FarseerPhysics.Dynamics;

namespace FarseerPhysics.Factories
{
	public static class FixtureFactory
	{
		public static Fixture CreateRectangle(World world, float width, float height, float density, Vector2 position, object userData)
		{
			Body body = new Body(world) { Position = position };
			return new Fixture(body, new Shape { HalfSize = new Vector2(width / 2, height / 2) }, userData);
		}

		public static Fixture CreateCircle(World world, float radius, float density, Vector2 position, object userData = null)
		{
			Body body = new Body(world) { Position = position };
			return new Fixture(body, new Shape { Radius = radius, IsCircle = true }, userData);
		}
	}
}
