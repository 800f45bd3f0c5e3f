/*
 * Reflection helpers: one creates a stage from a type name in this assembly, and the other calls a
 * method on a named component of a scene object.
 */
using System.Reflection;
using UnityEngine;

namespace ToolHelper
{
    internal class ReflectionFactory
    {
        /// <summary>
        /// 用反射创建对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemClassName"></param>
        /// <returns></returns>
        public static T ReflectionCreateStageObject<T>(string itemClassName)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            // The name is matched case-sensitively and must include the namespace; CreateInstance
            // returns null when no type matches.
            return (T)assembly.CreateInstance(itemClassName, false, BindingFlags.Default, null, null, null, null);
        }
        /// <summary>
        /// 反射方法，根据操作调用相应的方法
        /// </summary>
        /// <param name="Gameobj"></param>
        /// <param name="methodName"></param>
        /// <param name="componentName"></param>
        /// <param name="args"></param>
        public static void ReflectionInvokeMethod(Transform Gameobj,string methodName,string componentName,object[] args)
        {
            // Assembly-CSharp is Unity's default assembly for game scripts.
            Assembly assembly = Assembly.Load("Assembly-CSharp");
            System.Type type = assembly.GetType(componentName);
            Component component = Gameobj.GetComponent(componentName);
            // Only a public instance method with a single object[] parameter is found; args is
            // wrapped so the whole array becomes that one argument.
            MethodInfo methodInfo = type.GetMethod(methodName, new System.Type[] { typeof(object[]) });
            methodInfo.Invoke(component, new object[] { args });
        }
    }
}
