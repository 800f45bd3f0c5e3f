/*
 * A stage whose children must be operated strictly in order. A report from a leaf travels up: each
 * SequenceStage first asks its parent whether this branch is the parent's current one, passing its
 * own index among the parent's children. It then checks that the reported number equals its own
 * current index. Success at a leaf advances the parent through CutStage, and finishing a last
 * child advances the grandparent, so completion climbs the tree level by level.
 */
using ToolHelper;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ExamineItem
{
    /// <summary>
    /// 顺序阶段
    /// </summary>
    public class SequenceStage : ItemStage
    {
        //阶段顺序序号
        internal int stageSequenceNumber;
        //当前可操作序号
        private int curentOperateIndex = 0;
        //错误信息提示处理
        private SequenceErrorHandler informHandler;

        internal override void AddStage(ItemStage stage)
        {
            base.AddStage(stage);
            // Only sequence children record their index; it is what this child reports when asking
            // its parent for permission.
            if(stage is SequenceStage sequence)
            sequence.stageSequenceNumber = stages.Count - 1;
        }

        /// <summary>
        /// 增加错误处理信息
        /// </summary>
        internal string Path { set { informHandler = new SequenceErrorHandler(value); } }

        internal override void DisableStage()
        {
        }
        internal override void EnableStage()
        {
            stages[0].EnableStage();
        }
        protected override object[] InformationDispose(object[] args)
        {
            bool isSucceed = (bool)IsHandInToSuperstratum((int)args[0])[0];
            if (isSucceed)
            {
                // Tested before the leaf advances this index. With 3 children, success on child 2
                // advances the parent, then the leaf's CutStage makes this 3. A sequence child's
                // success is only one of its steps: its end reaches this stage through CutStage.
                if (curentOperateIndex >= stages.Count-1 && stages[curentOperateIndex] is StageOperate)//将当前阶段结束
                {
                    if (superstratumStage is SequenceStage sequenceStage)
                    {
                        sequenceStage.CutStage();
                        Debug.Log("阶段结束");
                    }
                }
            }
            return new object[] { isSucceed };
        }
        //阶段切换
        internal void CutStage()
        {
            curentOperateIndex++;
            //最后的子阶段是顺序阶段时，它结束即本阶段结束
            if (curentOperateIndex >= stages.Count && stages[stages.Count - 1] is SequenceStage && superstratumStage is SequenceStage sequenceStage)
                sequenceStage.CutStage();
        }
        /// <summary>
        /// 设置当前可操作阶段
        /// </summary>
        /// <param name="targetStages">阶段集合</param>
        public void SetCurrentStage(List<int> targetStages)
        {
            // The list is a path of child indices from this level down, and it is consumed in
            // place. For [1,0], this index becomes 1, and if child 1 is a sequence, its index
            // becomes 0.
            if (targetStages == null || targetStages.Count <= 0) return;
            curentOperateIndex = targetStages[0];
            targetStages.RemoveAt(0);
            if (stages[curentOperateIndex] is SequenceStage sequenceStage)
                sequenceStage.SetCurrentStage(targetStages);
            else
                return;

        }

        //检查是否可向上汇报
        private object[] IsHandInToSuperstratum(int getNumber) 
        {
            if (superstratumStage != null)
            { 
                bool returnIsSucceed =(bool)superstratumStage.DisposeCurrentStageInformation(stageSequenceNumber)[0];
                // Because of the short-circuit, a rejection higher up skips the local check, so
                // only the ancestor that rejected runs its error handler.
                if (returnIsSucceed)
                    returnIsSucceed = CheckePeersStageSequence(getNumber);
                return new object[] { returnIsSucceed };
            }
            bool isSucceed = CheckePeersStageSequence(getNumber);  
            return new object[] { isSucceed};
        }
        /// <summary>
        /// 检查同级时顺序是否正确
        /// </summary>
        /// <param name="getNumber">操作的物体序号</param>
        /// <returns></returns>
        private bool CheckePeersStageSequence(int getNumber)
        {
            bool isSucceed = curentOperateIndex == getNumber;
            if (!isSucceed && informHandler != null) informHandler.HandleError(curentOperateIndex, getNumber);
            return isSucceed;
        }
    }
}
