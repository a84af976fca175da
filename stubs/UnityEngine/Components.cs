// A plain stand-in for Unity's engine, written for this project's calls: not Unity.
// Assets, the components that the scripts use, the orthographic camera and raycasts.
using System.Linq;

namespace UnityEngine {

	public class Texture : Object {
	}

	public class Texture2D : Texture {
	}

	public class Font : Object {
	}

	public class Shader : Object {

		public static Shader Find (string name) {
			return new Shader { name = name };
		}
	}

	public class Material : Object {

		public Shader shader;
		public Color color = new Color (1f, 1f, 1f, 1f);
	}

	public class Renderer : Component {

		public Material material = new Material ();
	}

	public class MeshRenderer : Renderer {
	}

	public class SkinnedMeshRenderer : Renderer {
	}

	public class GUITexture : Behaviour {

		public Texture texture;
		public Color color = new Color (1f, 1f, 1f, 1f);
		public Rect pixelInset;

		// The inset is placed at the pixel of the position read as a viewport point.
		public bool HitTest (Vector3 screenPoint) {
			float left = transform.position.x * Screen.width + pixelInset.x;
			float bottom = transform.position.y * Screen.height + pixelInset.y;
			return screenPoint.x >= left && screenPoint.x <= left + pixelInset.width
				&& screenPoint.y >= bottom && screenPoint.y <= bottom + pixelInset.height;
		}
	}

	public class GUIText : Behaviour {

		public string text;
		public Font font;
		public Material material = new Material ();
	}

	public class Light : Behaviour {

		public float intensity;
	}

	public class Collider : Component {
	}

	public class BoxCollider : Collider {

		public Vector3 size = new Vector3 (1f, 1f, 1f);
	}

	public class SphereCollider : Collider {

		public float radius = 0.5f;
	}

	// Moved by its velocity each frame by the engine's loop; no gravity, no collisions.
	public class Rigidbody : Component {

		public Vector3 velocity;
	}

	// Orthographic, looking along +z.
	public class Camera : Behaviour {

		public float orthographicSize = 5f;

		public static Camera main {
			get {
				GameObject tagged = GameObject.FindGameObjectWithTag ("MainCamera");
				return tagged == null ? null : tagged.GetComponent<Camera> ();
			}
		}

		public Ray ScreenPointToRay (Vector3 position) {
			float aspect = (float)Screen.width / Screen.height;
			Vector3 offset = new Vector3 ((position.x / Screen.width * 2f - 1f) * orthographicSize * aspect,
			                              (position.y / Screen.height * 2f - 1f) * orthographicSize, 0f);
			return new Ray (transform.position + offset, new Vector3 (0f, 0f, 1f));
		}

		public Vector3 ScreenToViewportPoint (Vector3 position) {
			return new Vector3 (position.x / Screen.width, position.y / Screen.height, position.z);
		}
	}

	public static class Physics {

		// The nearest collider within maxDistance on a layer of the mask: a box is axis-aligned
		// around its position, a sphere a ball of its radius.
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = new RaycastHit ();
			float nearest = maxDistance;
			foreach (GameObject each in Engine.Scene) {
				if ((layerMask & (1 << each.layer)) == 0) {
					continue;
				}
				foreach (Collider collider in each.components.OfType<Collider> ()) {
					float distance = Distance (ray, collider);
					if (distance >= 0f && distance <= nearest) {
						nearest = distance;
						hitInfo.collider = collider;
					}
				}
			}
			return hitInfo.collider != null;
		}

		// Distance along the ray to the collider, or -1 when the ray misses it.
		static float Distance (Ray ray, Collider collider) {
			Vector3 center = collider.transform.position;
			SphereCollider sphere = collider as SphereCollider;
			if (sphere != null) {
				Vector3 toCenter = center - ray.origin;
				float along = Dot (toCenter, ray.direction);
				float across = Dot (toCenter, toCenter) - along * along;
				float radius = sphere.radius;
				return across > radius * radius ? -1f : along - (float)System.Math.Sqrt (radius * radius - across);
			}
			Vector3 half = ((BoxCollider)collider).size / 2f;
			float enter = 0f;
			float exit = float.MaxValue;
			float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z };
			float[] direction = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] low = { center.x - half.x, center.y - half.y, center.z - half.z };
			float[] high = { center.x + half.x, center.y + half.y, center.z + half.z };
			for (int axis = 0; axis < 3; ++axis) {
				if (direction [axis] == 0f) {
					if (origin [axis] < low [axis] || origin [axis] > high [axis]) {
						return -1f;
					}
					continue;
				}
				float first = (low [axis] - origin [axis]) / direction [axis];
				float second = (high [axis] - origin [axis]) / direction [axis];
				enter = System.Math.Max (enter, System.Math.Min (first, second));
				exit = System.Math.Min (exit, System.Math.Max (first, second));
			}
			return enter <= exit ? enter : -1f;
		}

		static float Dot (Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}
	}
}
