// Stands in for the Unity engine: renderers, materials, text, lights, particles, the camera and quality levels.
// Nothing is drawn; the state is kept for the scripts and the host.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Texture mainTexture;
		public Vector2 mainTextureOffset;

		public Material()
		{
			color = Color.white;
		}

		public Material(Material source)
		{
			name = source.name + " (Instance)";
			colors = new Dictionary<string, Color>(source.colors);
			offsets = new Dictionary<string, Vector2>(source.offsets);
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
		}

		public Color color
		{
			get => GetColor("_Color");
			set => SetColor("_Color", value);
		}

		public Color GetColor(string propertyName) => colors.TryGetValue(propertyName, out Color value) ? value : new Color(0, 0, 0, 0);
		public void SetColor(string propertyName, Color color) => colors[propertyName] = color;
		public void SetTextureOffset(string propertyName, Vector2 offset) => offsets[propertyName] = offset;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		bool owned;

		/// <summary>The first read gives this renderer its own copy of the material it was given.</summary>
		public Material material
		{
			get
			{
				if (!owned && sharedMaterial != null)
				{
					sharedMaterial = new Material(sharedMaterial);
					owned = true;
				}
				return sharedMaterial;
			}
			set
			{
				sharedMaterial = value;
				owned = false;
			}
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
		public float range = 10;
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	/// <summary>An orthographic view of screenWidth by screenHeight pixels, unitsPerPixel world units each, centred on the camera.</summary>
	public class Camera : Behaviour
	{
		public const float screenWidth = 800, screenHeight = 600, unitsPerPixel = 0.05f;

		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				GameObject found = Engine.objects.Find(o => o.isActive && o.tag == "MainCamera" && o.camera != null);
				return found == null ? null : found.camera;
			}
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Quaternion rotation = transform.rotation;
			Vector3 origin = transform.position
				+ rotation * Vector3.right * ((position.x - screenWidth / 2) * unitsPerPixel)
				+ rotation * Vector3.up * ((position.y - screenHeight / 2) * unitsPerPixel);
			return new Ray(origin, transform.forward);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Quaternion rotation = transform.rotation;
			Vector3 offset = position - transform.position;
			return new Vector3(
				Vector3.Dot(offset, rotation * Vector3.right) / unitsPerPixel + screenWidth / 2,
				Vector3.Dot(offset, rotation * Vector3.up) / unitsPerPixel + screenHeight / 2,
				Vector3.Dot(offset, transform.forward));
		}
	}

	public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

	public static class QualitySettings
	{
		public static QualityLevel currentLevel = QualityLevel.Good;
	}
}
