// Stand-in for the Unity engine (UnityEngine): Camera, orthographic: maps screen points from its position, orthographicSize and the screen size.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic { get; set; } = true;
		public float orthographicSize { get; set; } = 5f;
		public float nearClipPlane { get; set; } = 0.3f;
		public int cullingMask { get; set; } = -1;

		// The first enabled camera on a live object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (Camera c in allCameras) if (c.m_GameObject.tag == "MainCamera") return c;
				return null;
			}
		}

		public static Camera[] allCameras
		{
			get
			{
				List<Camera> list = new List<Camera>();
				foreach (GameObject go in GameObject.s_All) if (go.m_Live) foreach (Component c in go.m_Components) if (c is Camera cam && cam.m_Enabled) list.Add(cam);
				return list.ToArray();
			}
		}

		float Unit => orthographicSize / (Screen.height * 0.5f);

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Transform t = transform;
			return t.position + t.rotation * new Vector3((p.x - Screen.width * 0.5f) * Unit, (p.y - Screen.height * 0.5f) * Unit, p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Transform t = transform;
			Vector3 l = Quaternion.Inverse(t.rotation) * (p - t.position);
			return new Vector3(l.x / Unit + Screen.width * 0.5f, l.y / Unit + Screen.height * 0.5f, l.z);
		}

		public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), transform.forward);
	}
}
