// Stand-in for the Unity engine: cameras, materials, textures, renderers, canvas groups and audio hold their state only;
// nothing is drawn and no sound is played (a sound that would play prints "Audio <clip name>").
namespace UnityEngine
{
	public enum TextureFormat { Alpha8, ARGB4444, RGB24, RGBA32, ARGB32 }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class Camera : Behaviour { }
	public class Material : Object { }
	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		/// <summary>
		/// This stub copies no pixels, and Apply does nothing; Unity reads from the active render
		/// target into the texture.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
	}

	public static class RenderSettings
	{
		public static Material skybox { get; set; }
	}

	public class Renderer : Component
	{
		[SerializeField] Material[] materials = new Material[0];
		public Material[] sharedMaterials { get { return (Material[])materials.Clone(); } set { materials = (Material[])value.Clone(); } }
	}

	public class SkinnedMeshRenderer : Renderer { }

	public class CanvasGroup : Component
	{
		public float alpha = 1f;
		public bool interactable = true;
		public bool blocksRaycasts = true;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; Debug.Log("Audio " + (clip == null ? "" : clip.name)); }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip oneShot) { Debug.Log("Audio " + (oneShot == null ? "" : oneShot.name)); }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text = ""; }
	public class Image : Behaviour { public float fillAmount = 1f; }
	public class Button : Behaviour { public bool interactable = true; }
	public class Scrollbar : Behaviour { public float size = 0.2f; public float value; }
}

namespace UnityStandardAssets.ImageEffects
{
	public class MotionBlur : UnityEngine.Behaviour { }
}
