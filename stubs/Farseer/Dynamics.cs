// Stand-in for the Farseer physics engine's World, Body and Fixture: a small working replacement
// with only what the game calls. Bodies move by their velocity; circles collide with circles and
// with turned boxes; there is no friction, mass, joint, sleeping or broad phase.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using FarseerPhysics.Dynamics.Contacts;

namespace FarseerPhysics.Dynamics
{
	public enum BodyType
	{
		Static,
		Kinematic,
		Dynamic
	}

	/// <summary>Returning false lets the two fixtures pass through each other.</summary>
	public delegate bool OnCollisionEventHandler(Fixture fixtureA, Fixture fixtureB, Contact contact);

	public class World
	{
		internal readonly List<Body> Bodies = new List<Body>();
		Vector2 gravity;

		public World(Vector2 gravity)
		{
			this.gravity = gravity;
		}

		public void RemoveBody(Body body)
		{
			Bodies.Remove(body);
		}

		public void Step(float dt)
		{
			foreach (Body b in Bodies)
			{
				if (!b.Enabled || b.BodyType != BodyType.Dynamic) continue;
				if (!b.IgnoreGravity) b.LinearVelocity += gravity * dt;
				b.Position += b.LinearVelocity * dt;
			}

			List<Fixture> fixtures = new List<Fixture>();
			foreach (Body b in Bodies) fixtures.AddRange(b.FixtureList);
			for (int i = 0; i < fixtures.Count; i++)
			{
				for (int j = i + 1; j < fixtures.Count; j++)
				{
					Fixture a = fixtures[i], c = fixtures[j];
					if (a.Body == c.Body || !a.Body.Enabled || !c.Body.Enabled) continue;
					if (a.Body.BodyType != BodyType.Dynamic && c.Body.BodyType != BodyType.Dynamic) continue;
					Vector2 normal;
					float depth;
					if (!Overlap(a, c, out normal, out depth)) continue;

					Contact contact = new Contact();
					bool collide = Report(a, c, contact) & Report(c, a, contact);
					if (!collide) continue;

					float restitution = Math.Max(a.Restitution, c.Restitution);
					bool bothMove = a.Body.BodyType == BodyType.Dynamic && c.Body.BodyType == BodyType.Dynamic;
					float share = bothMove ? 0.5f : 1f;
					Resolve(a.Body, -normal, depth * share, restitution);
					Resolve(c.Body, normal, depth * share, restitution);
				}
			}
		}

		static bool Report(Fixture self, Fixture other, Contact contact)
		{
			if (self.OnCollision == null) return true;
			bool collide = true;
			foreach (OnCollisionEventHandler handler in self.OnCollision.GetInvocationList())
			{
				collide &= handler(self, other, contact);
			}
			return collide;
		}

		/// <summary>Pushes a moving body out along normal and reflects its velocity's normal part.</summary>
		static void Resolve(Body body, Vector2 normal, float depth, float restitution)
		{
			// A body that a callback turned off stays where it is.
			if (!body.Enabled || body.BodyType != BodyType.Dynamic) return;
			body.Position += normal * depth;
			float along = Vector2.Dot(body.LinearVelocity, normal);
			if (along < 0)
			{
				body.LinearVelocity -= (1 + restitution) * along * normal;
			}
		}

		/// <summary>The normal points from a towards c.</summary>
		static bool Overlap(Fixture a, Fixture c, out Vector2 normal, out float depth)
		{
			if (a.Shape.IsCircle && c.Shape.IsCircle)
			{
				Vector2 d = c.Body.Position - a.Body.Position;
				float distance = d.Length();
				depth = a.Shape.Radius + c.Shape.Radius - distance;
				normal = distance > 0 ? d / distance : Vector2.UnitY;
				return depth > 0;
			}
			if (a.Shape.IsCircle && !c.Shape.IsCircle)
			{
				bool hit = CircleBox(a, c, out normal, out depth);
				normal = -normal;
				return hit;
			}
			if (!a.Shape.IsCircle && c.Shape.IsCircle)
			{
				return CircleBox(c, a, out normal, out depth);
			}
			normal = Vector2.Zero;
			depth = 0;
			return false;
		}

		/// <summary>The normal points from the box towards the circle.</summary>
		static bool CircleBox(Fixture circle, Fixture box, out Vector2 normal, out float depth)
		{
			float cos = (float)Math.Cos(box.Body.Rotation), sin = (float)Math.Sin(box.Body.Rotation);
			Vector2 d = circle.Body.Position - box.Body.Position;
			// The circle's centre in the box's own axes.
			Vector2 local = new Vector2(d.X * cos + d.Y * sin, -d.X * sin + d.Y * cos);
			Vector2 half = box.Shape.HalfSize;
			Vector2 localNormal;
			if (Math.Abs(local.X) <= half.X && Math.Abs(local.Y) <= half.Y)
			{
				// The centre is inside: leave by the nearest side.
				float toX = half.X - Math.Abs(local.X), toY = half.Y - Math.Abs(local.Y);
				localNormal = toX < toY ? new Vector2(Math.Sign(local.X) >= 0 ? 1 : -1, 0) : new Vector2(0, Math.Sign(local.Y) >= 0 ? 1 : -1);
				depth = Math.Min(toX, toY) + circle.Shape.Radius;
			}
			else
			{
				Vector2 closest = Vector2.Clamp(local, -half, half);
				Vector2 away = local - closest;
				float distance = away.Length();
				depth = circle.Shape.Radius - distance;
				localNormal = away / distance;
			}
			normal = new Vector2(localNormal.X * cos - localNormal.Y * sin, localNormal.X * sin + localNormal.Y * cos);
			return depth > 0;
		}
	}

	public class Body
	{
		internal readonly List<Fixture> FixtureList = new List<Fixture>();

		public BodyType BodyType = BodyType.Static;
		public Vector2 Position;
		/// <summary>Radians, counter-clockwise; a box turns about its centre.</summary>
		public float Rotation;
		public Vector2 LinearVelocity;
		public bool Enabled = true;
		public bool IgnoreGravity;
		public bool FixedRotation;

		public Body(World world)
		{
			world.Bodies.Add(this);
		}

		/// <summary>Every body is centred on its position.</summary>
		public Vector2 WorldCenter
		{
			get { return Position; }
		}
	}

	public class Fixture
	{
		public Body Body;
		public Shape Shape;
		public object UserData;
		public float Restitution;
		public float Friction = 0.2f;
		public OnCollisionEventHandler OnCollision;

		public Fixture(Body body, Shape shape, object userData)
		{
			Body = body;
			Shape = shape;
			UserData = userData;
			body.FixtureList.Add(this);
		}
	}

	/// <summary>A circle of Radius, or a box of HalfSize.</summary>
	public class Shape
	{
		public float Radius;
		internal bool IsCircle;
		internal Vector2 HalfSize;
	}
}
