using UnityEngine;

public static class Vector2Helper
{
	public static float DistanceFromLine(Vector2 lineStart, Vector2 lineEnd, Vector2 point)
	{
		float dx = lineEnd.x - lineStart.x;
		float dy = lineEnd.y - lineStart.y;
		float length = Mathf.Sqrt(dx * dx + dy * dy);
		if (length == 0)
		{
			float px = point.x - lineStart.x;
			float py = point.y - lineStart.y;
			return Mathf.Sqrt(px * px + py * py);
		}
		return Mathf.Abs(Cross(lineStart, lineEnd, point)) / length;
	}

	/// <summary>
	/// Left as seen walking from lineStart to lineEnd with y (the world z) ahead and x to the right.
	/// </summary>
	public static bool IsPointLeft(Vector2 lineStart, Vector2 lineEnd, Vector2 point)
	{
		return Cross(lineStart, lineEnd, point) > 0;
	}

	static float Cross(Vector2 a, Vector2 b, Vector2 p)
	{
		return (b.x - a.x) * (p.y - a.y) - (b.y - a.y) * (p.x - a.x);
	}
}
