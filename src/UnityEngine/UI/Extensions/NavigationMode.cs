/*
 * Two navigation modes, automatic or manual, as a plain enum.
 */
using UnityEngine;


namespace UnityEngine.UI.Extensions
{
	public enum NavigationMode
	{
		Auto,
		Manual,
	}

}
