// Stand-in for UnityEngine.Projector: a projected shadow; draws nothing.
namespace UnityEngine
{
	public sealed class Projector : Behaviour { }
}
