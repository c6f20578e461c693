using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Invoke and coroutine calls that take a method instead of its name.
/// </summary>
public static class MonoBehaviourExtensions
{
	public static void Invoke(this MonoBehaviour behaviour, Action method, float time)
	{
		behaviour.Invoke(method.Method.Name, time);
	}

	public static void InvokeRepeating(this MonoBehaviour behaviour, Action method, float time, float repeatRate)
	{
		behaviour.InvokeRepeating(method.Method.Name, time, repeatRate);
	}

	public static void CancelInvoke(this MonoBehaviour behaviour, Action method)
	{
		behaviour.CancelInvoke(method.Method.Name);
	}

	/// <summary>
	/// Like Invoke, but a pending call of the same method is cancelled first.
	/// </summary>
	public static void Reinvoke(this MonoBehaviour behaviour, Action method, float time)
	{
		behaviour.CancelInvoke(method);
		behaviour.Invoke(method, time);
	}

	public static void ReinvokeRepeating(this MonoBehaviour behaviour, Action method, float time, float repeatRate)
	{
		behaviour.CancelInvoke(method);
		behaviour.InvokeRepeating(method, time, repeatRate);
	}

	public static Coroutine StartCoroutine(this MonoBehaviour behaviour, Func<IEnumerator> routine)
	{
		return behaviour.StartCoroutine(routine());
	}
}
