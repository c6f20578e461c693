// Stand-in for UnityEngine.Camera: holds its view settings; draws nothing.
namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public float[] layerCullDistances = new float[32];
		public RenderTexture targetTexture;
	}
}
