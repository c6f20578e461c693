// Stand-in for UnityEngine.Renderer: holds materials and visibility; draws nothing.
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] mats = new Material[0];
		bool instanced;

		public bool enabled = true;

		public Material sharedMaterial
		{
			get { return mats.Length > 0 ? mats[0] : null; }
			set { if (mats.Length > 0) mats[0] = value; else mats = new[] { value }; }
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])mats.Clone(); }
			set { mats = (Material[])value.Clone(); }
		}

		// Like Unity, the first use of material(s) gives this renderer its own copies.
		public Material material
		{
			get { Instance(); return sharedMaterial; }
			set { sharedMaterial = value; }
		}

		public Material[] materials
		{
			get { Instance(); return sharedMaterials; }
			set { sharedMaterials = value; }
		}

		void Instance()
		{
			if (instanced)
				return;
			instanced = true;
			for (int i = 0; i < mats.Length; i++)
				if (mats[i] != null)
					mats[i] = new Material(mats[i]) { name = mats[i].name + " (Instance)" };
		}
	}
}
