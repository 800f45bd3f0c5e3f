/*
 * Turns a valve model to show its opening. On Awake the component registers its parent's
 * upper-case name with FindController, then after a delay reads that valve's opening from
 * Communication and turns to it. SetRotating turns a change in opening, in percent, into a DOTween
 * rotation whose angle and time depend on the valve type. The static isRotate flag is raised while
 * any tween runs and cleared on completion; RayManager ignores clicks while it is set.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System;
using JALSAVO;
using Common;

/// <summary>
/// 阀转动
/// </summary>
public class FanmenZT : MonoBehaviour
{

	public RotateMode _rotate = RotateMode.FastBeyond360;
	public RotateAxisType type = RotateAxisType.Axis_Z;
	public FamenType _famenType;
	public float OpenRotateCount = 5;
	public float timeOneCount = 1.5f;
	/// <summary>
	/// Shared by every valve, so one turning valve blocks clicks on all of them.
	/// </summary>
	public static bool isRotate = false;
	public bool isZT = false;


	private float OldValue;
	private float NewValue;
	private float currentOp;

	/// <summary>
	/// Requires a parent transform; its name, upper-cased, is the lookup key, and the first
	/// registration under a name is kept.
	/// </summary>
	public void Awake()
	{
		_rotate = DG.Tweening.RotateMode.FastBeyond360;
		//将手阀途加入到 查找组件中去
		if (!Common.MonoSingleton<FindController>.Instance.FlashingControllerDic.ContainsKey(transform.parent.name.ToUpper()))
		{
			// Registers this object's own FlashingController, so FindController reaches this
			// component with GetComponentInChildren.
			Common.MonoSingleton<FindController>.Instance.FlashingControllerDic.Add(transform.parent.name.ToUpper(), base.GetComponent<FlashingController>());
		}
		StartCoroutine(WaitInit());
	}

	void Update()
	{
	}


	public System.Collections.IEnumerator WaitInit()
	{
		// The opening is read only after two seconds instead of at once in Awake.
		yield return new WaitForSeconds(2);
		float opening = 0;
		// When parsing fails, opening is left at 0, so the turn below is zero.
		if (float.TryParse(Communication.Instance.GetShouFaKaiDu(transform.parent.name.ToUpper()), out opening))
		{

		}
		SetRotating(opening, 0);
		currentOp = opening;
	}

	private void Reset()
	{

	}


	#region [手阀旋转]

	/// <summary>
	/// 手阀设置旋转
	/// </summary>
	public void SetRotating(float op,float oldOP)
	{
		// op and oldOP are openings in percent; the tween runs from the change between them.
		NewValue = op;
		OldValue = oldOP;
		float FangXiang = NewValue - OldValue;//开度变化方向   正数代表顺时针 负数代表逆时针
		// Number of full turns: with OpenRotateCount 5, going from 0 to 50 gives 2.5.
		float AngleAll = OpenRotateCount * (FangXiang / 100);

		Vector3 RotateVV = Vector3.zero;
		// The B axis types turn the same way about the negated axis.
		switch (type)
		{
			case RotateAxisType.Axis_X:
				RotateVV = Vector3.right;
				break;
			case RotateAxisType.Axis_Y:
				RotateVV = Vector3.up;
				break;
			case RotateAxisType.Axis_Z:
				RotateVV = Vector3.forward;
				break;
			case RotateAxisType.BAxis_X:
				RotateVV = -Vector3.right;
				break;
			case RotateAxisType.BAxis_Y:
				RotateVV = -Vector3.up;
				break;
			case RotateAxisType.BAxis_Z:
				RotateVV = -Vector3.forward;
				break;
			default:
				break;
		}

		switch (_famenType)
		{

			
			
			case FamenType.Wheel:
				if(base.transform.childCount > 0)
				{
					// The target is 360 * -AngleAll degrees on the axis, here -900 for 2.5 turns,
					// taking timeOneCount times the turn count, 3.75 s at the default 1.5.
					Tweener ts = base.transform.DORotate(360 * -AngleAll * RotateVV, timeOneCount * (Mathf.Abs(-AngleAll)), _rotate).OnComplete(() =>
					{
						isRotate = false;
						OldValue = op;
						currentOp = oldOP + FangXiang / 100 * Time.deltaTime;
					});

					isRotate = true;
				}
				else{

					Tweener ts = base.transform.DORotate(360 * -AngleAll * RotateVV, timeOneCount * (Mathf.Abs(-AngleAll)), _rotate).OnComplete(() =>
					{
						isRotate = false;
						OldValue = op;
					});

					isRotate = true;
				}

				break;


			
			// A Right valve turns at most a quarter turn: 0 to 100 percent gives -90 degrees,
			// always in timeOneCount seconds.
			case FamenType.Right:
				if(base.transform.childCount > 0)
				{
					float kk = 1 * (FangXiang / 100);
					Tweener ts = base.transform.DORotate(90 * -kk * RotateVV, timeOneCount * (Mathf.Abs(1)), _rotate).OnComplete(() =>
					{
						isRotate = false;
						OldValue = op;
					});

					isRotate = true;

				}
				else{

					float kk = 1 * (FangXiang / 100);
					Tweener ts = base.transform.DORotate(90 * -kk * RotateVV, timeOneCount * (Mathf.Abs(1)), _rotate).OnComplete(() =>
					{
						OldValue = op;
						isRotate = false;
					});

					isRotate = true;
				}
				break;


		

				
				
			default:
				break;
		}

		
		
	
	}
	#endregion
}
