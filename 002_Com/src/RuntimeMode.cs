/*
 * Lazily creates one shared holder for a mode number, a name and an ID. The private constructor
 * keeps outside code from making other instances.
 */
using UnityEngine;

public class RuntimeMode
{
    private static RuntimeMode instance;

    public static RuntimeMode Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new RuntimeMode();
            }
            return instance;
        }
    }

    public int modeNumber;

    public string name;

    public string ID;
    private RuntimeMode()
    {
    }


}
