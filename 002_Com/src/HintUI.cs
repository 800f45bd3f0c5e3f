/*
 * Shows a message passed in HintUIArgs and closes the hint panel on its own after about four
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HintUIArgs : UIArgs
{
    private string desc;
    /// <param name="_desc">描述文本</param>
    public HintUIArgs(string _desc)
    {
        desc = _desc;
    }

    public string Desc
    {
        get { return desc; }
        set { desc = value; }
    }
}

public class HintUI : BaseUI
{
    private Text txt;
    private Coroutine DestroySelfCor;
    private float timer;

    public override TypeUI selfType
    {
        get { return TypeUI.HintUI; }
    }

    public override void InitUI()
    {
        txt = uiRoot.Find("Bg/Text").GetComponent<Text>();
    }

    public override void InitData(UIArgs args)
    {
        // This is a direct cast, so args must be a HintUIArgs or it throws.
        HintUIArgs part = (HintUIArgs)args;

        txt.text = part.Desc;
        timer = 4;

        // Stopping the previous countdown lets a new message restart the four-second timer instead
        // of being closed early by an older one.
        if (DestroySelfCor != null)
        {
            GameInit.GetInstance().StopCoroutine(DestroySelfCor);
            DestroySelfCor = null;
        }
        DestroySelfCor = GameInit.GetInstance().StartCoroutine(DestroySelf());

    }
    public override void Dispose()
    {
    }
    IEnumerator DestroySelf()
    {
        while (timer > 0)
        {
            yield return new WaitForSeconds(1f);
            timer--;
        }
        UIMgr.GetInstance().CloseUI(TypeUI.HintUI, true);
    }
}
