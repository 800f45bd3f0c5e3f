/*
 * Registers the object's upper-case name and its FlashingController with FindController; an
 * existing entry under that name is kept.
 */
using UnityEngine;
using Common;

public class QuickSearchBase : MonoBehaviour
{
	public virtual void Awake()
	{
		if (!Common.MonoSingleton<FindController>.Instance.FlashingControllerDic.ContainsKey(transform.name.ToUpper()))
		{
			Common.MonoSingleton<FindController>.Instance.FlashingControllerDic.Add(transform.name.ToUpper(), transform.GetComponent<FlashingController>());
		}
	}
}
