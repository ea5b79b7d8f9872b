/*
 * Stand-in for Unity's physics (a plain stand-in, not the engine): Collider, BoxCollider,
 * SphereCollider, CharacterController, Rigidbody, ForceMode, Collision, RaycastHit and the Physics
 * queries. Shapes are oriented boxes (BoxCollider, and the CharacterController as a box of
 * 2r x height x 2r) and spheres, placed by their transform. Each physics step moves the
 * non-kinematic Rigidbodies (gravity, blocked by solid colliders, plain ground friction) and then
 * sends OnTriggerEnter/OnTriggerExit and OnCollisionEnter for the pairs that start or stop touching.
 * Objects on the layer named "NoCollisions" are neither blocked nor block anything; pairs of
 * layers given to IgnoreLayerCollision (the layer collision matrix) neither block nor trigger.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public enum ForceMode
	{
		Impulse
	}

	public class Collider : Component
	{
		[SerializeField]
		private bool m_Enabled = true;
		[SerializeField]
		private bool m_IsTrigger;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		public bool isTrigger
		{
			get { return m_IsTrigger; }
			set { m_IsTrigger = value; }
		}

		// The Rigidbody on this object or the nearest parent that has one.
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; !(t is null); t = t.m_Parent)
				{
					Rigidbody body = t.m_GameObject.GetComponent<Rigidbody>();
					if (!(body is null))
					{
						return body;
					}
				}
				return null;
			}
		}

		// The collider's shape in world space; a bare Collider is a point.
		internal virtual Shape WorldShape()
		{
			return Shape.Box(transform, Vector3.zero, Vector3.zero);
		}
	}

	public class BoxCollider : Collider
	{
		[SerializeField]
		private Vector3 m_Center;
		[SerializeField]
		private Vector3 m_Size = Vector3.one;

		public Vector3 center
		{
			get { return m_Center; }
			set { m_Center = value; }
		}

		public Vector3 size
		{
			get { return m_Size; }
			set { m_Size = value; }
		}

		internal override Shape WorldShape()
		{
			return Shape.Box(transform, m_Center, m_Size);
		}
	}

	public class SphereCollider : Collider
	{
		[SerializeField]
		private Vector3 m_Center;
		[SerializeField]
		private float m_Radius = 0.5f;

		public Vector3 center
		{
			get { return m_Center; }
			set { m_Center = value; }
		}

		public float radius
		{
			get { return m_Radius; }
			set { m_Radius = value; }
		}

		internal override Shape WorldShape()
		{
			return Shape.Sphere(transform, m_Center, m_Radius);
		}
	}

	public class CharacterController : Collider
	{
		[SerializeField]
		private Vector3 m_Center;
		[SerializeField]
		private float m_Radius = 0.5f;
		[SerializeField]
		private float m_Height = 2f;
		private Vector3 m_Velocity;

		public Vector3 center
		{
			get { return m_Center; }
			set { m_Center = value; }
		}

		public float radius
		{
			get { return m_Radius; }
			set { m_Radius = value; }
		}

		public float height
		{
			get { return m_Height; }
			set { m_Height = value; }
		}

		// The last Move's actual displacement divided by the frame time.
		public Vector3 velocity
		{
			get { return m_Velocity; }
		}

		// Moves axis by axis; an axis stops where the controller would start to overlap a solid collider.
		public void Move(Vector3 motion)
		{
			if (!Physics.IsLive(this))
			{
				return;
			}
			var own = new List<Collider> { this };
			Vector3 moved = Physics.Sweep(transform, own, motion, Physics.LiveColliders(), new bool[3]);
			m_Velocity = Time.deltaTime > 0f ? moved / Time.deltaTime : Vector3.zero;
		}

		internal override Shape WorldShape()
		{
			float width = 2f * m_Radius;
			return Shape.Box(transform, m_Center, new Vector3(width, Mathf.Max(m_Height, width), width));
		}
	}

	public class Rigidbody : Component
	{
		[SerializeField]
		private bool m_UseGravity = true;
		[SerializeField]
		private bool m_IsKinematic;
		internal Vector3 m_Velocity;

		public Vector3 velocity
		{
			get { return m_Velocity; }
			set { m_Velocity = value; }
		}

		public bool useGravity
		{
			get { return m_UseGravity; }
			set { m_UseGravity = value; }
		}

		// A kinematic body is not moved by the physics step and gets no OnCollisionEnter of its own.
		public bool isKinematic
		{
			get { return m_IsKinematic; }
			set { m_IsKinematic = value; }
		}

		// An impulse on a body of mass 1.
		public void AddForce(Vector3 force, ForceMode mode)
		{
			m_Velocity += force;
		}
	}

	public class Collision
	{
	}

	public struct RaycastHit
	{
		internal Collider m_Collider;
		internal Vector3 m_Point;

		public Collider collider
		{
			get { return m_Collider; }
		}

		public Vector3 point
		{
			get { return m_Point; }
		}

		// The Transform of the Rigidbody the collider is attached to, or else of the collider.
		public Transform transform
		{
			get
			{
				if (m_Collider is null)
				{
					return null;
				}
				Rigidbody body = m_Collider.attachedRigidbody;
				return body is null ? m_Collider.transform : body.transform;
			}
		}
	}

	// A collider's world-space shape: an oriented box (axes, half extents) or a sphere.
	internal struct Shape
	{
		internal bool m_IsSphere;
		internal Vector3 m_Center;
		internal Vector3 m_AxisX;
		internal Vector3 m_AxisY;
		internal Vector3 m_AxisZ;
		internal Vector3 m_Half;
		internal float m_Radius;

		internal static Shape Box(Transform t, Vector3 center, Vector3 size)
		{
			Quaternion rotation = t.rotation;
			Vector3 scale = t.lossyScale;
			return new Shape
			{
				m_Center = t.TransformPoint(center),
				m_AxisX = rotation * Vector3.right,
				m_AxisY = rotation * Vector3.up,
				m_AxisZ = rotation * Vector3.forward,
				m_Half = new Vector3(Mathf.Abs(size.x * scale.x) * 0.5f, Mathf.Abs(size.y * scale.y) * 0.5f, Mathf.Abs(size.z * scale.z) * 0.5f)
			};
		}

		internal static Shape Sphere(Transform t, Vector3 center, float radius)
		{
			Vector3 scale = t.lossyScale;
			float largest = Mathf.Max(Mathf.Abs(scale.x), Mathf.Max(Mathf.Abs(scale.y), Mathf.Abs(scale.z)));
			return Sphere(t.TransformPoint(center), Mathf.Abs(radius) * largest);
		}

		internal static Shape Sphere(Vector3 center, float radius)
		{
			return new Shape { m_IsSphere = true, m_Center = center, m_Radius = radius };
		}

		// Radius of a sphere around the center that holds the whole shape.
		internal float Bound
		{
			get { return m_IsSphere ? m_Radius : m_Half.magnitude; }
		}

		internal Vector3 Axis(int i)
		{
			return i == 0 ? m_AxisX : i == 1 ? m_AxisY : m_AxisZ;
		}

		internal float HalfExtent(int i)
		{
			return i == 0 ? m_Half.x : i == 1 ? m_Half.y : m_Half.z;
		}

		internal Vector3 ClosestPoint(Vector3 p)
		{
			Vector3 d = p - m_Center;
			if (m_IsSphere)
			{
				float m = d.magnitude;
				return m <= m_Radius ? p : m_Center + d * (m_Radius / m);
			}
			Vector3 q = m_Center;
			for (int i = 0; i < 3; i++)
			{
				float h = HalfExtent(i);
				q += Axis(i) * Mathf.Clamp(Vector3.Dot(d, Axis(i)), -h, h);
			}
			return q;
		}
	}

	public static class Physics
	{
		// Layer 2 is "Ignore Raycast".
		private const int k_DefaultRaycastLayers = ~(1 << 2);
		// Shapes overlap only when they go into each other deeper than this (so resting contact is no overlap).
		private const float k_Penetration = 1e-4f;
		// Solids closer than this are in contact (OnCollisionEnter).
		private const float k_ContactOffset = 0.01f;
		private const float k_Friction = 0.6f;
		private static readonly Vector3 s_Gravity = new Vector3(0f, -9.81f, 0f);

		private static List<Pair> s_Triggers = new List<Pair>();
		private static HashSet<Pair> s_TriggerSet = new HashSet<Pair>();
		private static HashSet<Pair> s_ContactSet = new HashSet<Pair>();
		private static HashSet<(int, int)> s_IgnoredLayers = new HashSet<(int, int)>();

		public static void IgnoreLayerCollision(int layer1, int layer2)
		{
			s_IgnoredLayers.Add((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));
		}

		private static bool Ignored(GameObject a, GameObject b)
		{
			return s_IgnoredLayers.Contains((Math.Min(a.layer, b.layer), Math.Max(a.layer, b.layer)));
		}

		public static bool Raycast(Ray ray, float maxDistance)
		{
			return Cast(ray, 0f, maxDistance, k_DefaultRaycastLayers, out RaycastHit _);
		}

		public static bool Raycast(Ray ray, float maxDistance, int layerMask)
		{
			return Cast(ray, 0f, maxDistance, layerMask, out RaycastHit _);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Cast(ray, 0f, maxDistance, layerMask, out hitInfo);
		}

		public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Cast(ray, radius, maxDistance, layerMask, out hitInfo);
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
		{
			Vector3 line = end - start;
			if (line.sqrMagnitude == 0f)
			{
				hitInfo = default(RaycastHit);
				return false;
			}
			return Cast(new Ray(start, line), 0f, line.magnitude, layerMask, out hitInfo);
		}

		// Unlike the casts, the overlap query's default mask is every layer.
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			Shape sphere = Shape.Sphere(position, radius);
			var found = new List<Collider>();
			foreach (Collider c in LiveColliders())
			{
				if (Separation(sphere, c.WorldShape()) <= 0f)
				{
					found.Add(c);
				}
			}
			return found.ToArray();
		}

		// Called by the host once per frame: moves the bodies, then sends the trigger and collision messages.
		internal static void Step(float dt)
		{
			List<Collider> colliders = LiveColliders();
			foreach (Rigidbody body in LiveBodies())
			{
				if (!body.isKinematic)
				{
					Integrate(body, dt, colliders);
				}
			}

			int count = colliders.Count;
			var shapes = new Shape[count];
			var bodies = new Rigidbody[count];
			var dynamic = new bool[count];
			var dynamicIndices = new List<int>();
			for (int i = 0; i < count; i++)
			{
				shapes[i] = colliders[i].WorldShape();
				bodies[i] = colliders[i].attachedRigidbody;
				dynamic[i] = colliders[i] is CharacterController || !(bodies[i] is null);
				if (dynamic[i])
				{
					dynamicIndices.Add(i);
				}
			}

			var triggers = new List<Pair>();
			var triggerSet = new HashSet<Pair>();
			var contacts = new List<Pair>();
			var contactSet = new HashSet<Pair>();
			foreach (int i in dynamicIndices)
			{
				for (int j = 0; j < count; j++)
				{
					if (j == i || (dynamic[j] && j < i))
					{
						continue;
					}
					Collider a = colliders[i];
					Collider b = colliders[j];
					if (ReferenceEquals(a.gameObject, b.gameObject) || (!(bodies[i] is null) && ReferenceEquals(bodies[i], bodies[j])) || Ignored(a.gameObject, b.gameObject))
					{
						continue;
					}
					bool trigger = a.isTrigger || b.isTrigger;
					if (!trigger && ((!Pushed(bodies[i]) && !Pushed(bodies[j])) || IsGhost(a.gameObject) || IsGhost(b.gameObject)))
					{
						continue;
					}
					float reach = (shapes[i].m_Center - shapes[j].m_Center).magnitude - shapes[i].Bound - shapes[j].Bound;
					if (reach >= k_ContactOffset)
					{
						continue;
					}
					float separation = Separation(shapes[i], shapes[j]);
					var pair = new Pair(a, b);
					if (trigger && separation < -k_Penetration && triggerSet.Add(pair))
					{
						triggers.Add(pair);
					}
					else if (!trigger && separation < k_ContactOffset && contactSet.Add(pair))
					{
						contacts.Add(pair);
					}
				}
			}

			List<Pair> previous = s_Triggers;
			HashSet<Pair> previousSet = s_TriggerSet;
			HashSet<Pair> previousContacts = s_ContactSet;
			s_Triggers = triggers;
			s_TriggerSet = triggerSet;
			s_ContactSet = contactSet;
			foreach (Pair pair in previous)
			{
				if (!triggerSet.Contains(pair))
				{
					Notify(pair.m_A, "OnTriggerExit", pair.m_B);
					Notify(pair.m_B, "OnTriggerExit", pair.m_A);
				}
			}
			foreach (Pair pair in triggers)
			{
				if (!previousSet.Contains(pair))
				{
					Notify(pair.m_A, "OnTriggerEnter", pair.m_B);
					Notify(pair.m_B, "OnTriggerEnter", pair.m_A);
				}
			}
			foreach (Pair pair in contacts)
			{
				if (!previousContacts.Contains(pair))
				{
					Notify(pair.m_A, "OnCollisionEnter", new Collision());
					Notify(pair.m_B, "OnCollisionEnter", new Collision());
				}
			}
		}

		// Forgets the overlapping pairs and the layer matrix (the host calls it when it resets).
		internal static void ResetState()
		{
			s_Triggers = new List<Pair>();
			s_TriggerSet = new HashSet<Pair>();
			s_ContactSet = new HashSet<Pair>();
			s_IgnoredLayers = new HashSet<(int, int)>();
		}

		internal static bool IsLive(Component c)
		{
			GameObject go = c.m_GameObject;
			return !c.m_Destroyed && !(go is null) && !go.m_Destroyed && !go.m_IsPrefab && go.activeInHierarchy;
		}

		// Enabled colliders on active, live objects.
		internal static List<Collider> LiveColliders()
		{
			var list = new List<Collider>();
			foreach (GameObject go in Host.LiveObjects())
			{
				if (!go.activeInHierarchy)
				{
					continue;
				}
				foreach (Component c in go.m_Components)
				{
					if (c is Collider collider && !c.m_Destroyed && collider.enabled)
					{
						list.Add(collider);
					}
				}
			}
			return list;
		}

		private static List<Rigidbody> LiveBodies()
		{
			var list = new List<Rigidbody>();
			foreach (GameObject go in Host.LiveObjects())
			{
				if (!go.activeInHierarchy)
				{
					continue;
				}
				foreach (Component c in go.m_Components)
				{
					if (c is Rigidbody body && !c.m_Destroyed)
					{
						list.Add(body);
					}
				}
			}
			return list;
		}

		// Gravity, then the move (blocked axes lose their speed), then friction while resting on something.
		private static void Integrate(Rigidbody body, float dt, List<Collider> colliders)
		{
			Vector3 velocity = body.m_Velocity;
			if (body.useGravity)
			{
				velocity += s_Gravity * dt;
			}
			var own = new List<Collider>();
			foreach (Collider c in colliders)
			{
				if (!c.isTrigger && ReferenceEquals(c.attachedRigidbody, body))
				{
					own.Add(c);
				}
			}
			var blocked = new bool[3];
			Sweep(body.transform, own, velocity * dt, colliders, blocked);
			bool resting = blocked[1] && velocity.y < 0f;
			if (blocked[0])
			{
				velocity.x = 0f;
			}
			if (blocked[1])
			{
				velocity.y = 0f;
			}
			if (blocked[2])
			{
				velocity.z = 0f;
			}
			if (resting)
			{
				float speed = Mathf.Sqrt(velocity.x * velocity.x + velocity.z * velocity.z);
				float slow = k_Friction * -s_Gravity.y * dt;
				float keep = speed > slow ? (speed - slow) / speed : 0f;
				velocity.x *= keep;
				velocity.z *= keep;
			}
			body.m_Velocity = velocity;
		}

		// Moves the transform by motion one world axis at a time; an axis stops where one of the
		// mover's own colliders would start to overlap a solid collider it did not already overlap.
		// Returns the displacement made; blocked[axis] tells which axes were stopped.
		internal static Vector3 Sweep(Transform mover, List<Collider> own, Vector3 motion, List<Collider> colliders, bool[] blocked)
		{
			Vector3 start = mover.position;
			if (own.Count == 0 || IsGhost(mover.gameObject))
			{
				mover.position = start + motion;
				return motion;
			}
			var ownShapes = new Shape[own.Count];
			for (int i = 0; i < own.Count; i++)
			{
				ownShapes[i] = own[i].WorldShape();
			}
			float travel = motion.magnitude;
			var obstacles = new List<Shape>();
			foreach (Collider c in colliders)
			{
				if (c.isTrigger || IsUnder(c.transform, mover) || IsGhost(c.gameObject) || Ignored(mover.gameObject, c.gameObject))
				{
					continue;
				}
				Shape shape = c.WorldShape();
				foreach (Shape mine in ownShapes)
				{
					if ((mine.m_Center - shape.m_Center).magnitude <= mine.Bound + shape.Bound + travel + k_ContactOffset)
					{
						obstacles.Add(shape);
						break;
					}
				}
			}

			Vector3 offset = Vector3.zero;
			for (int axis = 0; axis < 3; axis++)
			{
				float d = axis == 0 ? motion.x : axis == 1 ? motion.y : motion.z;
				if (d == 0f)
				{
					continue;
				}
				Vector3 step = (axis == 0 ? Vector3.right : axis == 1 ? Vector3.up : Vector3.forward) * d;
				var solid = new List<Shape>();
				foreach (Shape shape in obstacles)
				{
					if (!Overlaps(ownShapes, offset, shape))
					{
						solid.Add(shape);
					}
				}
				if (!Overlaps(ownShapes, offset + step, solid))
				{
					offset += step;
					continue;
				}
				blocked[axis] = true;
				float lo = 0f;
				float hi = 1f;
				for (int i = 0; i < 16; i++)
				{
					float mid = (lo + hi) * 0.5f;
					if (Overlaps(ownShapes, offset + step * mid, solid))
					{
						hi = mid;
					}
					else
					{
						lo = mid;
					}
				}
				offset += step * lo;
			}
			mover.position = start + offset;
			return offset;
		}

		private static bool Overlaps(Shape[] ownShapes, Vector3 offset, List<Shape> others)
		{
			foreach (Shape shape in others)
			{
				if (Overlaps(ownShapes, offset, shape))
				{
					return true;
				}
			}
			return false;
		}

		private static bool Overlaps(Shape[] ownShapes, Vector3 offset, Shape other)
		{
			foreach (Shape mine in ownShapes)
			{
				Shape moved = mine;
				moved.m_Center += offset;
				if (Separation(moved, other) < -k_Penetration)
				{
					return true;
				}
			}
			return false;
		}

		private static bool Pushed(Rigidbody body)
		{
			return !(body is null) && !body.isKinematic;
		}

		private static bool IsGhost(GameObject go)
		{
			return go.layer != 0 && LayerMask.LayerToName(go.layer) == "NoCollisions";
		}

		private static bool IsUnder(Transform t, Transform root)
		{
			for (; !(t is null); t = t.m_Parent)
			{
				if (ReferenceEquals(t, root))
				{
					return true;
				}
			}
			return false;
		}

		// Sends the message to the collider's object and, if elsewhere, to its Rigidbody's object.
		private static void Notify(Collider target, string message, object argument)
		{
			GameObject go = target.m_GameObject;
			Host.SendToObject(go, message, argument);
			Rigidbody body = target.attachedRigidbody;
			if (!(body is null) && !ReferenceEquals(body.m_GameObject, go))
			{
				Host.SendToObject(body.m_GameObject, message, argument);
			}
		}

		// Nearest collider that the ray (or a sphere of the given radius moved along it) reaches;
		// colliders the ray starts inside are not hit.
		private static bool Cast(Ray ray, float radius, float maxDistance, int layerMask, out RaycastHit hitInfo)
		{
			hitInfo = default(RaycastHit);
			Vector3 origin = ray.origin;
			Vector3 direction = ray.direction;
			if (direction.sqrMagnitude == 0f)
			{
				return false;
			}
			float best = maxDistance;
			bool found = false;
			foreach (Collider c in LiveColliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0)
				{
					continue;
				}
				Shape shape = c.WorldShape();
				if (RayEnters(shape, origin, direction, radius, out float t) && t <= best)
				{
					Vector3 at = origin + direction * t;
					best = t;
					found = true;
					hitInfo.m_Collider = c;
					hitInfo.m_Point = radius > 0f ? shape.ClosestPoint(at) : at;
				}
			}
			return found;
		}

		// Where the ray enters the shape grown by inflate; false when it starts inside or misses.
		private static bool RayEnters(Shape shape, Vector3 origin, Vector3 direction, float inflate, out float t)
		{
			t = 0f;
			Vector3 m = origin - shape.m_Center;
			if (shape.m_IsSphere)
			{
				float r = shape.m_Radius + inflate;
				float b = Vector3.Dot(m, direction);
				float c = Vector3.Dot(m, m) - r * r;
				float disc = b * b - c;
				if (c <= 0f || disc < 0f)
				{
					return false;
				}
				t = -b - Mathf.Sqrt(disc);
				return t >= 0f;
			}
			float enter = float.NegativeInfinity;
			float exit = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				Vector3 axis = shape.Axis(i);
				float h = shape.HalfExtent(i) + inflate;
				float e = Vector3.Dot(m, axis);
				float f = Vector3.Dot(direction, axis);
				if (Mathf.Abs(f) < 1e-8f)
				{
					if (Mathf.Abs(e) > h)
					{
						return false;
					}
					continue;
				}
				float t1 = (-h - e) / f;
				float t2 = (h - e) / f;
				if (t1 > t2)
				{
					float swap = t1;
					t1 = t2;
					t2 = swap;
				}
				enter = Mathf.Max(enter, t1);
				exit = Mathf.Min(exit, t2);
				if (enter > exit)
				{
					return false;
				}
			}
			t = enter;
			return enter >= 0f;
		}

		// Signed gap between two shapes: positive when apart, negative when they go into each other.
		private static float Separation(Shape a, Shape b)
		{
			if (a.m_IsSphere && b.m_IsSphere)
			{
				return (a.m_Center - b.m_Center).magnitude - a.m_Radius - b.m_Radius;
			}
			if (a.m_IsSphere || b.m_IsSphere)
			{
				Shape box = a.m_IsSphere ? b : a;
				Shape sphere = a.m_IsSphere ? a : b;
				Vector3 d = sphere.m_Center - box.m_Center;
				float inside = float.PositiveInfinity;
				for (int i = 0; i < 3; i++)
				{
					inside = Mathf.Min(inside, box.HalfExtent(i) - Mathf.Abs(Vector3.Dot(d, box.Axis(i))));
				}
				if (inside > 0f)
				{
					return -inside - sphere.m_Radius;
				}
				return (sphere.m_Center - box.ClosestPoint(sphere.m_Center)).magnitude - sphere.m_Radius;
			}
			// Two oriented boxes: the separating axes are the six face normals and their nine cross products.
			Vector3 between = b.m_Center - a.m_Center;
			float gap = float.NegativeInfinity;
			for (int i = 0; i < 15; i++)
			{
				Vector3 axis;
				if (i < 3)
				{
					axis = a.Axis(i);
				}
				else if (i < 6)
				{
					axis = b.Axis(i - 3);
				}
				else
				{
					axis = Vector3.Cross(a.Axis((i - 6) / 3), b.Axis((i - 6) % 3));
					float length = axis.magnitude;
					if (length < 1e-4f)
					{
						continue;
					}
					axis /= length;
				}
				float ra = 0f;
				float rb = 0f;
				for (int k = 0; k < 3; k++)
				{
					ra += a.HalfExtent(k) * Mathf.Abs(Vector3.Dot(a.Axis(k), axis));
					rb += b.HalfExtent(k) * Mathf.Abs(Vector3.Dot(b.Axis(k), axis));
				}
				gap = Mathf.Max(gap, Mathf.Abs(Vector3.Dot(between, axis)) - ra - rb);
			}
			return gap;
		}

		// Two colliders, in either order, compared by reference.
		private readonly struct Pair : IEquatable<Pair>
		{
			internal readonly Collider m_A;
			internal readonly Collider m_B;

			internal Pair(Collider a, Collider b)
			{
				m_A = a;
				m_B = b;
			}

			public bool Equals(Pair other)
			{
				return (ReferenceEquals(m_A, other.m_A) && ReferenceEquals(m_B, other.m_B))
					|| (ReferenceEquals(m_A, other.m_B) && ReferenceEquals(m_B, other.m_A));
			}

			public override bool Equals(object obj)
			{
				return obj is Pair other && Equals(other);
			}

			public override int GetHashCode()
			{
				return RuntimeHelpers.GetHashCode(m_A) ^ RuntimeHelpers.GetHashCode(m_B);
			}
		}
	}
}
