// Stand-in for UnityEngine.Behaviour: a component that can be enabled and disabled.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool isEnabled = true;
		// OnEnable has been sent and OnDisable not yet.
		internal bool live;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value)
					return;
				isEnabled = value;
				if (awoken && !destroyed && go.activeInHierarchy)
					Lifecycle.SetLive(this, value);
			}
		}

		public bool isActiveAndEnabled { get { return isEnabled && go != null && go.activeInHierarchy; } }
	}
}
