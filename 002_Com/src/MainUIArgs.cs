/*
 * UI arguments that carry a single working-condition message string.
 */
using UnityEngine;

public class MainUIArgs : UIArgs
{
    public string workingConditionMsg;
}
