using UnityEngine;

/// <summary>
/// 选中物体的包围框：BoundRenderManager 点选时加到物体上，取消选择时销毁（这里不画框）
/// </summary>
public class BoundRender : MonoBehaviour
{
}
