// Stand-in for UnityEngine.Material: holds the colours, numbers and textures set on it.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		static readonly string[] known = { "_Color", "_MainTex", "_TintColor", "_Emission" };

		readonly Dictionary<string, object> props = new Dictionary<string, object>();

		public Shader shader;
		public Vector2 mainTextureScale = Vector2.one;

		public Material(Shader shader) { this.shader = shader; }

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			mainTextureScale = source.mainTextureScale;
			props = new Dictionary<string, object>(source.props);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

		public bool HasProperty(string propertyName)
		{
			// These names count as present whatever the shader, while Unity answers from the
			// material's shader.
			return props.ContainsKey(propertyName) || System.Array.IndexOf(known, propertyName) >= 0;
		}

		public void SetFloat(string propertyName, float value) { props[propertyName] = value; }
		public float GetFloat(string propertyName) { return props.TryGetValue(propertyName, out object v) && v is float f ? f : 0f; }
		public void SetColor(string propertyName, Color value) { props[propertyName] = value; }
		/// <summary>
		/// An unset colour gives white, and an unset float gives 0, while Unity returns the
		/// shader's value for them.
		/// </summary>
		public Color GetColor(string propertyName) { return props.TryGetValue(propertyName, out object v) && v is Color c ? c : Color.white; }
		public void SetTexture(string propertyName, Texture value) { props[propertyName] = value; }
	}
}
