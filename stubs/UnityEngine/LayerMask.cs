// Stand-in for UnityEngine.LayerMask: layer names and masks.
namespace UnityEngine
{
	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

		public static int NameToLayer(string layerName)
		{
			return Player.layerNames.TryGetValue(layerName, out int layer) ? layer : -1;
		}
	}
}
