/*
 * Lazily created singleton that opens, reuses and closes UI pages built from prefabs in Resources.
 * Init must run first: it finds the scene object named Canvas and registers one page object per
 * type in uiFactory. OpenUI and OpenPopUI take a page out of recyclePageList if it is there,
 * otherwise from the factory, then append it, so the last node is the newest page. A page whose
 * uiRoot is still null is instantiated from its prefab, laid out and initialised once. CloseCurUI
 * and CloseUI take a page out of the list, hide or destroy its object and dispose it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// UI控制器
/// </summary>
public class UIMgr {
    private static UIMgr _instance;

    /// <summary>
    /// Holds a ready-made page per type rather than a constructor, because RegisterUI invokes the
    /// delegate at once, so every open of a type gets the same BaseUI object.
    /// </summary>
    private Dictionary<TypeUI, BaseUI> uiFactory;
    private BaseUI curUI;
    /// <summary>
    /// Ordered from oldest to newest, and the last node becomes the current page after a close.
    /// Each type appears at most once, because opening a type first removes its existing node.
    /// </summary>
    private LinkedList<BaseUI> recyclePageList;
    /// <summary>
    /// Once the list holds 20 pages, pushing another disposes and drops the oldest.
    /// </summary>
    private int MAX_PAGE_POOL = 20;
    private const string UIPath = "UIModel/";
    private const string UIPrefabSuffix = ".prefab";

    public Canvas _canvas;
    private GameObject cube;
    private Coroutine corTurnEarth;

    private UIMgr() {
        uiFactory = new Dictionary<TypeUI, BaseUI>();
        recyclePageList = new LinkedList<BaseUI>();
    }

    public static UIMgr GetInstance() {
        if (_instance == null) {
            _instance = new UIMgr();
        }
        return _instance;
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init() {
        // GetComponent is called on the Find result, so this throws if no active object named
        // Canvas exists; OpenUI parents its pages to this canvas.
        _canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
        InitUIFactory();
    }
    /// <summary>
    /// 注册工厂
    /// </summary>
    public delegate BaseUI BaseUiNew();
    public void RegisterUI(TypeUI type, BaseUiNew newUIInstance) {
        // The delegate runs here, once, and its result replaces any earlier registration for the
        // same type.
        uiFactory[type] = newUIInstance();
    }
    /// <summary>
    /// 初始化工厂
    /// </summary>
    public void InitUIFactory() {
        RegisterUI(TypeUI.FirstLoginUI, () => new FirstLoginUI());
        RegisterUI(TypeUI.LoginUI, () => new LoginUI());
        RegisterUI(TypeUI.SelectModeUI, () => new SelectModeUI());
        RegisterUI(TypeUI.SelectYiLiuModeUI, () => new SelectYiLiuModeUI());
        RegisterUI(TypeUI.HintUI, () => new HintUI());
        RegisterUI(TypeUI.MainUI, () => new MainUI());
        RegisterUI(TypeUI.LoadingUI, () => new LoadingUI());
    }

    /// <summary>
    /// 打开新的界面
    /// </summary>
    public BaseUI OpenUI(TypeUI typeUi, UIArgs uiArgs = null) {
        if (typeUi == TypeUI.NULL) {
            return null;
        }
        // Taking an existing entry out first means the later PushRecylePage moves it to the end
        // instead of adding a second node.
        curUI = PopRecylePage(typeUi);
        if (curUI == null) {
            curUI = NewPage(typeUi);
        }

        if (curUI == null) {
            Debug.LogError(typeUi.ToString() + "类型的界面未被注册");
            return null;
        }

        PushRecylePage(curUI);

        // A null uiRoot means no prefab has been loaded for this page object yet, so load, layout,
        // InitUI and InitData run only then; an already loaded page is just reactivated, and
        // uiArgs is ignored.
        if (curUI.uiRoot == null) {
            LoadUIResource(curUI);
            SetUIInitStatus(curUI.uiRoot);
            curUI.InitUI();
            curUI.InitData(uiArgs);
        } else if (!curUI.uiRoot.gameObject.activeSelf) {
            curUI.uiRoot.gameObject.SetActive(true);
        }
        // 因为进入的时候隐藏了地球模型，为了更好的显示所以制造的bug ^_^
        if (typeUi != TypeUI.StartUI) {
            if (cube != null) {
                // Once LoadEarth has created the earth model, pages of every type except StartUI
                // are moved 1500 units along local z.
                curUI.uiRoot.transform.localPosition = new Vector3(0, 0, -1500);
            }
        }
        return curUI;
    }


    /// <summary>
    /// Same flow as OpenUI, but the new page goes through SetUIToPop, which gives it no canvas
    /// parent and puts its active transforms on layer 9.
    /// </summary>
    public BaseUI OpenPopUI(TypeUI typeUi, UIArgs uiArgs) {
        if (typeUi == TypeUI.NULL) {
            return null;
        }
        curUI = PopRecylePage(typeUi);
        if (curUI == null) {
            curUI = NewPage(typeUi);
        }

        if (curUI == null) {
            Debug.LogError(typeUi.ToString() + "类型的界面未被注册");
            return null;
        }

        PushRecylePage(curUI);

        if (curUI.uiRoot == null) {

            LoadUIResource(curUI);
            SetUIToPop(curUI.uiRoot);
            curUI.InitUI();
            curUI.InitData(uiArgs);

        } else if (!curUI.uiRoot.gameObject.activeSelf) {
            curUI.uiRoot.gameObject.SetActive(true);
        }
        // 因为进入的时候隐藏了地球模型，为了更好的显示所以制造的bug ^_^
        if (typeUi != TypeUI.StartUI) {
            if (cube != null) {
                curUI.uiRoot.transform.localPosition = new Vector3(0, 0, -1500);
            }
        }
        return curUI;
    }


    /// <summary>
    /// 关闭当前界面
    /// </summary>
    public bool CloseCurUI(bool destoryUIObj = true) {
        if (curUI == null) {
            return false;
        }
        // Hiding keeps uiRoot, so the next open of this type only reactivates it. Either way the
        // page is disposed and the last node is removed, and the node before it becomes the
        // current page.
        if (!destoryUIObj) {
            curUI.uiRoot.gameObject.SetActive(false);
        } else {
            GameObject.Destroy(curUI.uiObjt);
        }
        curUI.Dispose();
        recyclePageList.RemoveLast();
        if (recyclePageList.Last != null)
            curUI = recyclePageList.Last.Value;
        else
            curUI = null;
        return true;
    }

    public bool CloseUI(TypeUI typeUi, bool destoryUIobj = true) {
        // This lookup also removes the node, so unlike CloseCurUI it closes a page at any position
        // in the list.
        BaseUI delUi = PopRecylePage(typeUi);
        if (delUi == null) {
            Debug.Log("hhh CloseUI 不存在指定类型界面" + typeUi.ToString());
            return false;
        }
        if (!destoryUIobj) {
            delUi.uiRoot.gameObject.SetActive(false);
        } else {
            GameObject.Destroy(delUi.uiObjt);
        }
        delUi.Dispose();
        // When the list is left empty, curUI keeps its old value.
        if (recyclePageList != null && recyclePageList.Last != null) {
            curUI = recyclePageList.Last.Value;
        }
        return true;
    }

    #region tool
    /// <summary>
    /// 从工厂获取界面
    /// </summary>
    private BaseUI NewPage(TypeUI windowPage) {
        if (uiFactory.ContainsKey(windowPage)) {
            return uiFactory[windowPage];
        }
        return null;
    }
    /// <summary>
    /// 栈帧回收
    /// </summary>
    /// <param name="page"></param>
    private void PushRecylePage(BaseUI page) {
        // Example: with 20 pages listed, opening a new type disposes and removes the oldest,
        // leaving 20 after the append. Reopening a listed type first drops to 19, so nothing is
        // evicted.
        if (recyclePageList.Count >= MAX_PAGE_POOL) {
            recyclePageList.First.Value.Dispose();
            recyclePageList.RemoveFirst();
        }
        // 最后显示的
        recyclePageList.AddLast(page);
    }
    /// <summary>
    /// 弹出栈帧
    /// </summary>
    private BaseUI PopRecylePage(TypeUI wp) {
        // Linear search from oldest to newest. Returning right after Remove means the enumerator
        // is never advanced over the changed list.
        var enumerator = recyclePageList.GetEnumerator();
        while (enumerator.MoveNext()) {
            if (enumerator.Current.selfType == wp) {
                // 获取节点
                BaseUI baseUI = enumerator.Current;
                recyclePageList.Remove(baseUI);
                return baseUI;
            }
        }
        return null;
    }

    /// <summary>
    /// 加载UI进依赖物体下  搜索路径默认Resources文件夹
    /// </summary>
    private void LoadUIResource(BaseUI baseUi) {
        // 限定在canvas下
        GameObject target = null;
        // Example: TypeUI.LoginUI loads UIModel/LoginUI from a Resources folder. No extension is
        // added because Resources.Load takes paths without one.
        string path = UIPath + baseUi.selfType.ToString();
        target = GameObject.Instantiate(Resources.Load<GameObject>(path));
        if (target == null) {
            Debug.LogError("hhh 未加载到资源：" + baseUi.selfType);
        }
        baseUi.uiRoot = target.transform;
        baseUi.uiObjt = target;
    }

    private void SetUIInitStatus(Transform uiPanel) {
        // The two inset calls pin the top and left edges with zero size, which leaves sizeDelta at
        // zero. Once the anchors span (0,0) to (1,1), the page exactly fills the canvas.
        uiPanel.SetParent(_canvas.transform);
        uiPanel.localScale = Vector2.one;
        uiPanel.localPosition = Vector2.zero;
        RectTransform rect = uiPanel.GetComponent<RectTransform>();
        rect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, 0, 0);
        rect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0, 0);
        rect.anchorMax = new Vector2(1, 1);
        rect.anchorMin = new Vector2(0, 0);
    }

    /// <summary>
    /// 添加悬浮窗口
    /// </summary>
    private void SetUIToPop(Transform uiPanel) {
        // The result includes the panel itself, but with the default argument inactive children
        // are skipped and keep their layer.
        Transform[] childs = uiPanel.GetComponentsInChildren<Transform>();
        foreach (var item in childs) {
            item.gameObject.layer = 9;
        }
        uiPanel.localScale = Vector2.one;
        uiPanel.localPosition = Vector2.zero;
        RectTransform rect = uiPanel.GetComponent<RectTransform>();
        rect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, 0, 0);
        rect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0, 0);
        rect.anchorMax = new Vector2(1, 1);
        rect.anchorMin = new Vector2(0, 0);

    }
    #endregion

    #region 地球模型加载

    /// <summary>
    /// 加载地球模型
    /// </summary>
    public void LoadEarth() {
        // Each call makes a new instance and replaces the cube reference that the open methods
        // check.
        UnityEngine.Object ss = Resources.Load("earthModel/FingerContent", typeof(GameObject));
        cube = UnityEngine.Object.Instantiate(ss) as GameObject;
        cube.transform.position = Vector3.zero;
        if (corTurnEarth != null) {
            corTurnEarth = null;
        }
    }

    IEnumerator TurnEarth() {
        while (true) {
            // Turns the child named earthModel by 1 degree about the axis (0,0,-15) every 0.1
            // seconds, about 10 degrees per second.
            cube.transform.Find("earthModel").Rotate(new Vector3(0, 0, -15), 1);
            yield return new WaitForSeconds(0.1f);
        }
    }
    #endregion
}
