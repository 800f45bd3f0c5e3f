/*
 * The leaf stage bound to one ExamineOperate. It cannot take children. It reports an operation by
 * forwarding its arguments to its parent, and when the parent accepts, it moves that parent to its
 * next child with CutStage.
 */
using UnityEngine;

namespace ExamineItem
{
    /// <summary>
    /// 阶段添加阶段会报错
    /// </summary>
    public class StageOperate : ItemStage
    {
        //末端指向的物体
        private ExamineOperate operateObj;

        public StageOperate ( ExamineOperate operateObj)
        {
            this.operateObj = operateObj;
        }

        internal override void AddStage(ItemStage stage)
        {
            Debug.Log("末端，无法添加");
        }
        protected override object[] InformationDispose(object[] args)
        {
            bool isSucceed = (bool)superstratumStage.DisposeCurrentStageInformation(args)[0];
            if (isSucceed)
            {
                if (superstratumStage is SequenceStage sequenceStage)
                {
                    sequenceStage.CutStage();
                }
            }
            return new object[] { isSucceed};

        }
        internal override void EnableStage()
        {
        }
        internal override void DisableStage()
        {
            // Disabling is done by turning off the object's Collider.
            operateObj.GetComponent<Collider>().enabled = false;
        }

    }
}
