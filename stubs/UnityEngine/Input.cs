// Stand-in for the Unity engine (not rebuilt): mouse, touch and 2D raycasts, fed by the host.
namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		static bool held, wasHeld;

		/// <summary>The host's side: where the mouse is and whether its button is held from the next frame on.</summary>
		public static void SetMouse(Vector3 position, bool buttonHeld)
		{
			mousePosition = position;
			held = buttonHeld;
		}

		internal static void EndFrame() { wasHeld = held; }

		public static bool GetMouseButtonDown(int button) { return held && !wasHeld; }

		public static bool GetMouseButton(int button) { return held; }

		public static bool GetMouseButtonUp(int button) { return !held && wasHeld; }
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
		public static implicit operator int(LayerMask mask) { return mask.value; }
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Transform transform;
	}

	public static class Physics2D
	{
		/// <summary>Tests the point at origin against the active box colliders: the game casts with a zero direction.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			foreach (GameObject g in Engine.scene)
			{
				BoxCollider2D box = g.GetComponent<BoxCollider2D>();
				Transform t = g.transform;
				if (box != null && g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0
					&& Mathf.Abs(origin.x - t.position.x) <= box.size.x * t.localScale.x / 2
					&& Mathf.Abs(origin.y - t.position.y) <= box.size.y * t.localScale.y / 2)
				{
					return new RaycastHit2D { collider = box, transform = t };
				}
			}
			return new RaycastHit2D();
		}
	}
}
