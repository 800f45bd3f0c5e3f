using Newtonsoft.Json;


namespace ToolHelper
{
    /// <summary>
    /// 读取Json数据
    /// </summary>
    public class AnalysisTable
    {
        /// <summary>
        /// 解析阶段配置
        /// </summary>
        /// <typeparam name="T">类型</typeparam>
        /// <param name="path">文件路径</param>
        /// <returns></returns>
        public static T StageTableAnalysis<T>(string path)
        {
            // Path is relative to a Resources folder and has no file extension. If no asset is
            // found, Load returns null and reading .text throws.
            string jsonData = UnityEngine.Resources.Load<UnityEngine.TextAsset>(path).text;
            return JsonConvert.DeserializeObject<T>(jsonData);
        }
    }
}
