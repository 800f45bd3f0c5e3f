/*
 * Turns a left click on a valve wheel into opening the valve settings dialog. Each frame it checks
 * for a click not on the UI, casts a ray from the main camera and, when the hit collider is named
 * "famen_lun" and has a FanmenZT, passes the parent's name to ValveOpeningUIControl. Clicks are
 * dropped while any valve tween runs.
 */
using UnityEngine;
using DG.Tweening;
using JALSAVO;


/// <summary>
/// 射线管理器，  点击模型产生的能力
/// </summary>
public class RayManager : MonoBehaviour
{
    /// <summary>
    /// The object whose Awake ran last; the setter of GetInstance ignores assignments.
    /// </summary>
    private static RayManager _rayManager = null;
    private Ray ray;
    private RaycastHit hit;

    private bool isrotate = false;
    private float fXuanZhuanJiaoDu;
    private float NewValue = 100;
    private float OldValue = 0;

    public GameObject[] _uigameobjects;

    private string fmname = string.Empty;
    public static bool setFMKT;
    bool setfmktbool = false;
    private float jinchu = 1;
    public static RayManager GetInstance
    {
        get
        {
            return _rayManager;
        }
        set { }
    }

    void Awake()
    {
        _rayManager = this;
    }
    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// 判断不打开的bool
    /// </summary>
    /// <returns></returns>
    public bool isCanOPen()
    {
        // Returns false as soon as any listed UI object is active in the hierarchy, and true for
        // an empty list.
        for (int i = 0; i < _uigameobjects.Length; i++)
        {
            if (_uigameobjects[i].activeInHierarchy == true)
            {
                return false;
            }
        }
        return true;
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))//鼠标左键
        {
            // Clicks over a UGUI element never reach the 3D scene.
            if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject()) return;//判断是否点击到UGUI界面上
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out hit))
            {
                // Checked after the hit, so clicks during a valve tween are dropped, not queued.
                if (FanmenZT.isRotate == true)
                {
                    return;
                }
                string hitObjName = hit.collider.name;
                // The parent's name is the valve name, the same key FanmenZT registers under.
                if (hitObjName.Equals("famen_lun") && hit.collider.GetComponent<FanmenZT>() != null)
                {
                    fmname = hit.collider.transform.parent.name;
                    UnityEngine.Object.FindObjectOfType<ValveOpeningUIControl>().OpenOPSetting(fmname);
                }
            }
        }
    }

    /// <summary>
    /// Clears the static flag so a later scene starts with it off.
    /// </summary>
    void OnDestroy()
    {
        setFMKT = false;
    }
}
