/*
 * Delivers a Notification to every live observer registered under its function name, by calling
 * the observer's method of that name: with the notification's Data when the method takes a
 * parameter, without it when it takes none, and as a coroutine of the observer when it returns
 * IEnumerator. Destroyed observers are dropped.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	public static class NotificationCentre
	{
		#region Private members

		private static Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();
		#endregion

		public static void AddObserver(Component observer, string name)
		{
			List<Component> list;
			if (!observers.TryGetValue(name, out list))
			{
				list = observers[name] = new List<Component>();
			}
			if (!list.Contains(observer))
			{
				list.Add(observer);
			}
		}

		public static void PostNotification(Notification notification)
		{
			List<Component> list;
			if (!observers.TryGetValue(notification.FunctionName, out list))
			{
				return;
			}
			list.RemoveAll(observer => observer == null);
			foreach (Component observer in list.ToArray())
			{
				MethodInfo method = observer.GetType().GetMethod(notification.FunctionName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method == null || observer == null)
				{
					continue;
				}
				object result = method.Invoke(observer, method.GetParameters().Length == 0 ? null : new object[] { notification.Data });
				if (result is IEnumerator)
				{
					((MonoBehaviour)observer).StartCoroutine((IEnumerator)result);
				}
			}
		}
	}
}
