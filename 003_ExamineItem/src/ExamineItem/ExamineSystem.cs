/*
 * Builds the exam's stage tree on Start from the Resources JSON asset StageConfig.
 * DealWithStageInfor recurses over the config: a node with a Stages list becomes a stage created
 * by reflection from its StageName, with its children built and attached in order. A node without
 * Stages becomes the leaf stage of the descendant object named StageName.
 */
using ToolHelper;
using UnityEngine;
//挂载物体
namespace ExamineItem
{
    public class ExamineSystem : MonoBehaviour
    {
        private void Start()
        {
            //考试系统构建
            StageInformation stage = AnalysisTable.StageTableAnalysis<StageInformation>("StageConfig");
            DealWithStageInfor(stage);
        }
        //处理阶段信息
        private ItemStage DealWithStageInfor(StageInformation stageInfor)
        {
            if (stageInfor.Stages != null)//不为空，添加阶段
            {
                // Here StageName is a type name in this assembly, such as
                // ExamineItem.SequenceStage.
                var  itemStage = ReflectionFactory.ReflectionCreateStageObject<ItemStage>(stageInfor.StageName);
                if (itemStage is SequenceStage sequence&&stageInfor.ErrorInformationPath != null) sequence.Path = stageInfor.ErrorInformationPath; //增加错误处理信息
                for (int i = 0; i < stageInfor.Stages.Count; i++)
                {
                    ItemStage childStage = DealWithStageInfor(stageInfor.Stages[i]);//处理子阶段
                    if (childStage != null) itemStage.AddStage(childStage);//将子阶段添加到阶段中
                }
                return itemStage;
            }
            else//是空的，就选择一个目标物，添加操作器
            {
                    Transform  targetObj= transform.FindObjChilds(stageInfor.StageName);
                if (targetObj)
                {
                    var operate = targetObj.GetComponent<ExamineOperate>();
                     
                    // AddComponent runs Awake at once on an active object, so the new component's
                    // stageOperate is already set when read here.
                    if (operate) return operate.stageOperate;
                    else return targetObj.gameObject.AddComponent<ExamineOperate>().stageOperate;
                }
                else
                {
                    Debug.LogError("未找到物体" + stageInfor.StageName);
                    return null;
                }
            }
        }    
    }
}
