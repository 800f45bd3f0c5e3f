/*
 * Attaches a leaf stage to a scene object: Awake creates a StageOperate bound to this component
 * and finds an IDeliveryDateToStage on the same object, and SendDateToStage hands that leaf to it.
 */
using UnityEngine;

namespace ExamineItem
{
    //挂载物体
    public interface IDeliveryDateToStage
    {
         void DeliveryDate(StageOperate stageOperate);
    }

    public class ExamineOperate : MonoBehaviour
    {
        public StageOperate  stageOperate;
        IDeliveryDateToStage deliveryDate;

        private void Awake()
        {
            stageOperate = new StageOperate(this);
            deliveryDate = GetComponent<IDeliveryDateToStage>();
        }

        /// <summary>
        /// 将数据发送到阶段管理中
        /// </summary>
        public void SendDateToStage()
        {
            if (deliveryDate != null)
            deliveryDate.DeliveryDate(stageOperate);
            else
            Debug.LogError(name+"未找传递数据的接口");
        }
        /// <summary>
        /// Walks up parent links to the top of the stage tree.
        /// </summary>
        public ItemStage RootStage { get { return stageOperate.rootStage; } }
    }
}
