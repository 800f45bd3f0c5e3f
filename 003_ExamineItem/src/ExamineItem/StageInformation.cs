/*
 * One node of the stage configuration deserialized from JSON, nested through Stages.
 */
using System.Collections.Generic;

namespace ExamineItem
{
    public class StageInformation
    {
       public string StageName { get; set; }

       public List<StageInformation> Stages { get; set; }

       public string ErrorInformationPath { get; set; }

    }
}
