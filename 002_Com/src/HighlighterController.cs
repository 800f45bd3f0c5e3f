using UnityEngine;
using HighlightingSystem;

/// <summary>
/// 高亮脚本的基类：Awake取得或添加Highlighter，子类在Start/Update里设置高亮
/// </summary>
public class HighlighterController : MonoBehaviour
{
	protected Highlighter h;

	protected void Awake()
	{
		h = GetComponent<Highlighter>();
		if (h == null)
		{
			h = gameObject.AddComponent<Highlighter>();
		}
	}

	protected virtual void Start() { }

	protected void Update() { }
}
