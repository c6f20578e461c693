namespace EventExtensions
{
	public delegate void EventDelegate();

	public static class EventExtensions
	{
		/// <summary>
		/// Safe to call on an event with no listeners.
		/// </summary>
		public static void Fire(this EventDelegate eventDelegate)
		{
			if (eventDelegate != null)
			{
				eventDelegate();
			}
		}
	}
}
