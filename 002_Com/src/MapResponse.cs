/*
 * Sets up a clickable minimap panel. At Awake it shows the sprite whose name matches the active
 * scene and sizes the panel to 90% of that sprite. It also caches the UI camera and a helper
 * object placed beside the object named Play. On a pointer press it moves the OrPoint marker to
 * the clicked spot, clears the MiniMapDrawLine.isClearLine flag, and converts that spot to scene
 * coordinates at one fifth scale.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
public class MapResponse : MonoBehaviour, IPointerDownHandler
{
    private Transform OrPoint;

    //地图真实的实际尺寸
    private Vector3 mapSize;
    //小地图尺寸
    private Vector2 miniMapSize;

    private GameObject tempTrans;
    private Camera camera;

    public Sprite[] sps;
    private Dictionary<string, Sprite> spsDic = new Dictionary<string, Sprite>();

    void Awake()
    {
        // The first sprite with a given name wins and later duplicates are skipped; the lookup by
        // active scene name below throws KeyNotFoundException if no sprite carries that name.
        for (int i = 0; i < sps.Length; i++)
        {
            if (!spsDic.ContainsKey(sps[i].name))
            {
                spsDic.Add(sps[i].name, sps[i]);
            }
        }

        //设置不同场景的图片
        GetComponent<Image>().sprite = spsDic[SceneManager.GetActiveScene().name];

        this.transform.localPosition = new Vector3(0, 100, 0);
        //根据图片大小调整容器大小
        GetComponent<RectTransform>().sizeDelta = new Vector2(GetComponent<Image>().sprite.rect.width * 0.9f, GetComponent<Image>().sprite.rect.height * 0.9f);
        OrPoint = transform.Find("OrPoint");

        tempTrans = new GameObject("dd");
        // GameObject.Find returns null when no active object named Play exists, so Awake then
        // fails here with a NullReferenceException.
        tempTrans.transform.parent = GameObject.Find("Play").transform.parent;

        // mapSize is miniMapSize divided by 5, so a 600x500 rect gives miniMapSize 540x450 and
        // mapSize 108x90, a 1:5 ratio on both axes.
        mapSize = new Vector3(GetComponent<RectTransform>().rect.width * 0.9f / 5, 0.01f, GetComponent<RectTransform>().rect.height * 0.9f / 5);
        miniMapSize = new Vector2((GetComponent<RectTransform>().rect.width) * 0.9f, GetComponent<RectTransform>().rect.height * 0.9f);

        camera = GameObject.Find("UICamera").GetComponent<Camera>();
    }

    /// <summary>
    /// 点击导航地图
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        //点击导航图画线
        MiniMapDrawLine.isClearLine = false;

        // Converts the screen pixel to a position relative to the screen centre, then to the
        // panel: on a 1920x1080 screen with the panel at (0,100), a click at (1060,640) gives
        // (100,0).
        OrPoint.localPosition = new Vector2(eventData.position.x - Screen.width / 2f - transform.localPosition.x, eventData.position.y - Screen.height / 2f - transform.localPosition.y);
        SetTargetPosition(OrPoint.localPosition);
    }

    /// <summary>
    /// Scales UI units by mapSize/miniMapSize, which is 1/5, so the click at (100,0) maps to scene
    /// (20,0,0).
    /// </summary>
    private void SetTargetPosition(Vector2 vector2)
    {
        //将ui上位置信息转换为实际地图场景坐标位置
        Vector3 vector = new Vector3(vector2.x * mapSize.x / miniMapSize.x, 0, vector2.y * mapSize.z / miniMapSize.y);
    }

    /// <summary>
    /// 使用图片画连线
    /// </summary>
    public void CreatMapLineWithUI()
    {
    }
}
