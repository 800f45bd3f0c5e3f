using UnityEngine;

/// <summary>
/// 触摸拖动标记：带它的零件按下时连子零件的影子一起显示（见 MeshMethod）
/// </summary>
public class TouchMove : MonoBehaviour
{
}
