/*
 * Contract for box-selectable objects: selected and pre-selected flags plus a transform.
 */
using UnityEngine;

namespace UnityEngine.UI.Extensions 
{
	public interface IBoxSelectable 
	{
		bool selected
		{
			set;
			get;
		}
		bool preSelected
		{
			set;
			get;
		}
		Transform transform
		{
			get;
		}
	}
}
