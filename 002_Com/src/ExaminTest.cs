/*
 * Adds an examine system, loads the stage table and walks its stage tree recursively. For each
 * leaf stage, the child object with the leaf's name gets a SequenceNumber that records the leaf's
 * index among its siblings.
 */
using ExamineItem;
using ToolHelper;
using UnityEngine;

public class ExaminTest : MonoBehaviour
{

    void Start()
    {

    }


    void Awake()
    {

      gameObject.AddComponent<ExamineSystem>();


           var info =AnalysisTable.StageTableAnalysis<StageInformation>("StageConfig");

        // The root call passes int.MinValue, so a root that is itself a leaf records that value.
        MatchingDate(info, int.MinValue);
    }

    void MatchingDate(StageInformation stageInformation, int sequence = int.MinValue)
    {
        if (stageInformation.Stages != null)
        {
            for (int i = 0; i < stageInformation.Stages.Count; i++)
            {
                MatchingDate(stageInformation.Stages[i], i);
            }
        }
        else
        {
            Transform transform = TransformHelper.FindObjChilds(gameObject.transform, stageInformation.StageName);

            if (transform == null)
            {
                Debug.Log("添加数据接口未找到物体：" + stageInformation.StageName);
                return;
            }

            // An object named by several leaves keeps one SequenceNumber and collects every index
            // in its list.
            SequenceNumber ser = transform.gameObject.GetComponent<SequenceNumber>();
            if (ser)
            {
                ser.operateNumbers.Add(sequence);
            }
            else
            {
              transform.gameObject.AddComponent<SequenceNumber>(). operateNumbers.Add(sequence);
            }
        }


    }
}
