/*
 * Finds a descendant by name: a direct lookup with Transform.Find comes first, then a depth-first
 * search through the children in order, returning the first match or null.
 */
using UnityEngine;

namespace ToolHelper
{
    public static class TransformHelper
    {
        /// <summary>
        /// 获取目标名字的物体
        /// </summary>
        /// <param name="parent">父物体</param>
        /// <param name="objName">目标名字</param>
        /// <returns></returns>
        public static Transform FindObjChilds(this Transform parent, string objName)
        {
            Transform targetObj = parent.Find(objName);
            if (!targetObj)
            {
                for (int i = 0; i < parent.childCount; i++)
                {
                    // Each child's whole subtree is searched before the next child is tried.
                    targetObj = parent.GetChild(i).FindObjChilds(objName);
                    if (targetObj) break;
                }
            }
            return targetObj;
        }
    }
}
