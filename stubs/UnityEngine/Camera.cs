// Stand-in for Unity's engine: the Camera and its screen <-> world mappings (nothing is drawn).
using System.Linq;

namespace UnityEngine
{
	public enum CameraClearFlags { Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public float depth;
		public CameraClearFlags clearFlags;
		public int cullingMask = -1;

		public float aspect => (float)Screen.width / Screen.height;

		public static Camera main =>
			Object.FindSceneComponents<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");

		// Half the view's height at the given distance in front of the camera.
		float HalfHeight(float distance) =>
			orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * distance;

		// Screen pixels (y up) with z = distance in front of the camera -> world.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float halfH = HalfHeight(position.z), halfW = halfH * aspect;
			var local = new Vector3((position.x / Screen.width * 2f - 1f) * halfW, (position.y / Screen.height * 2f - 1f) * halfH, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfH = HalfHeight(local.z), halfW = halfH * aspect;
			return new Vector3((local.x / halfW + 1f) * 0.5f * Screen.width, (local.y / halfH + 1f) * 0.5f * Screen.height, local.z);
		}

		// The ray starts on the near plane, as Unity's does.
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			return new Ray(origin, orthographic ? transform.forward : origin - transform.position);
		}
	}
}
