using System;
using System.Collections.Generic;
using UnityEngine;
using ExamineItem;
/// <summary>
/// For push to system dates
/// </summary>
public class SequenceNumber : MonoBehaviour,IDeliveryDateToStage
{
    /// <summary>
    /// Reference ｛Data subscript｝
    /// </summary>
    internal List<int> operateNumbers;

    int index;
    void Awake()
    {
        operateNumbers = new List<int>();
    }

    /// <summary>
    /// For dynamic data output  
    /// </summary>
    /// <param name="stageOperate">Behavior current stage data</param>
    public void DeliveryDate(StageOperate stageOperate)
    {

        // A correct check advances index and a wrong one keeps it. index stops at the last entry,
        // so later calls recheck it. An empty list throws here.
        print(operateNumbers[index]);

       // The stage's result must hold a bool at slot 0, otherwise the cast throws.
       if((bool)stageOperate.DisposeCurrentStageInformation(operateNumbers[index])[0])
       {
            Debug.Log("正确");
            index++;
            if(index>= operateNumbers.Count )
            {
                index = operateNumbers.Count-1;
            }
        }
        else
        {
            Debug.Log("错误");
        }
    }

    public void OutPutResult(object[] connect)
    {
        print(connect[0]);
    }

    /// <summary>
    /// Each element must parse as an int, and the stages are set only when the root is a
    /// SequenceStage.
    /// </summary>
    public void WholeSituationSetStage(object[] targetStages)
    {
      List <int> set=new List<int>();
        for (int i= 0;i< targetStages.Length;i++)
        {
            set.Add(int.Parse(targetStages[i].ToString()));
        }

       var stage = GetComponent<ExamineOperate>().stageOperate.rootStage as SequenceStage;
        if(stage!=null)
        {
            stage.SetCurrentStage(set);
        }
    }
}
