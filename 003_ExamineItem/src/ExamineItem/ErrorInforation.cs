/*
 * Runs the feedback for a wrong step in a sequence. The constructor loads an error table from a
 * Resources JSON asset. HandleError picks every StepDispose whose CurrentNumber equals the step
 * the sequence expected, then every ObjNames entry equal to the number actually operated, and runs
 * the message block at that index in RetrunInformation. A block names a target object under
 * SkillExaminationItem, a component type and a method, and its remaining entries become that
 * method's arguments.
 */
using System.Collections.Generic;
using UnityEngine;
using ToolHelper;

namespace ExamineItem
{
    //处理顺序阶段中的错误信息
    internal class SequenceErrorHandler
    {
        ErrorInformation error;
        //错误信息处理
        internal SequenceErrorHandler(string errorInformationJson)
        {
            error = AnalysisTable.StageTableAnalysis<ErrorInformation>(errorInformationJson);
        }

        /// <summary>
        /// 错误信息处理
        /// </summary>
        /// <param name="currentNumber">当前序号</param>
        /// <param name="objNumber">操作物期望序号</param>
        internal void HandleError(int currentNumber, int objNumber)
        {
            //根据当前操作步骤的序号选择相应的调度数据
            for (int i = 0; i < error.StepDisposes.Count; i++)
            {
                // Every matching entry fires, so duplicate CurrentNumber rows each run their
                // branches.
                if (currentNumber == error.StepDisposes[i].CurrentNumber)
                {
                    //根据错误操作的物体选择返回的信息
                    SeletErrorBrach(objNumber, error.StepDisposes[i]);
                }
            }
        }
        /// <summary>
        /// 分支选择
        /// </summary>
        /// <param name="objNumber">操作物期望序号</param>
        /// <param name="stepDispose">信息调度</param>
        private void SeletErrorBrach(int objNumber,StepDispose stepDispose)
        {
            for (int i = 0; i < stepDispose.ObjNames.Count; i++)
            {
                // ObjNames and RetrunInformation are parallel lists: a match at index i runs block
                // i.
                if (objNumber==stepDispose.ObjNames[i])
                {
                    //处理一个信息块
                    DisposeOneBlock(stepDispose.RetrunInformation[i]);
                }
            }
        }
        /// <summary>
        /// 处理一个信息块
        /// </summary>
        /// <param name="messageBlock">信息块</param>
        private void DisposeOneBlock(object [] messageBlock)
        {
            // A block needs at least four entries (target, class, method and one argument);
            // shorter blocks are skipped silently.
            if (messageBlock.Length <= 3) return;

            string traget = messageBlock[0].ToString();
            string className = messageBlock[1].ToString();
            string methodName = messageBlock[2].ToString();
            Transform obj = GameObject.Find("SkillExaminationItem").transform;
            Transform traObj = obj.FindObjChilds(traget);
            //组建新的对象组
            object[] args = new object[messageBlock.Length - 3];
            for (int i = 0; i < args.Length; i++)
            {
                args[i] = messageBlock[i + 3];
            }
            //通过反射调用方法
            ReflectionFactory.ReflectionInvokeMethod(traObj, methodName, className, args);

        }   
    }
    //错误信息处理的表
    internal class ErrorInformation
    {
        public List<StepDispose> StepDisposes { get; set; }

    }
    //调度信息
    internal class StepDispose
    {
        //当期那序号
        public int CurrentNumber { get; set; }
        //期望操作物体的标识
        public List<int> ObjNames { get; set; }
        //错误时返回的对应信息
        public List<object [] >RetrunInformation { get; set; }
    }
}
