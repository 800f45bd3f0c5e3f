/*
 * Drives a device introduction panel. On every enable it moves mainCamera to a fixed view and
 * disables its AroundAlignCamera. When XuznZheLei.monomerName is not the empty string and names a
 * child, it hides every child except 反射探头, shows the named child if it is tagged danti, and fills
 * the name and description texts. In either case it then scans StreamingAssets/Movies for a video
 * of that name. Finding the video sets bo, which GongZuoYuanLi uses to choose between zhizuoUI and
 * YuanLiUI; OnDisable clears bo.
 */
using Mogoson.UCamera;
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class Jieshao : MonoBehaviour {

    public Text jstext;
    public Text nametext;
    public GameObject zhizuoUI;
    public GameObject YuanLiUI;
    private bool bo;

    private const string vedioPath = "/Movies";

    [SerializeField]
    private List<string> vedioPaths = new List<string>();

    Dictionary<string, VideoClip> videoDic = new Dictionary<string, VideoClip>();

    public VideoPlayer mesdia;

    public GameObject mainCamera;

    GameObject equipRawImage;

    Button WoringPrinciple;

    void Awake()
    {
        // Both lookups are relative to the parent, so this object must sit beside showEquipImage
        // and 工作原理.
        equipRawImage = transform.parent.Find("showEquipImage").gameObject;
        WoringPrinciple = transform.parent.Find("工作原理/退出").GetComponent<Button>();

        WoringPrinciple.onClick.AddListener(WoringPrincipleBtnClick);
    }

    /// <summary>
    /// 工作原理界面关闭按钮.
    /// </summary>
    void WoringPrincipleBtnClick()
    {
        equipRawImage.SetActive(true);
    }

    void OnEnable()
    {
        
        mainCamera.transform.position = new Vector3(0.03744266f, 1.693931f, -4.17405f);
        mainCamera.transform.eulerAngles = new Vector3(9.557f, 0f, 0f);
        mainCamera.GetComponent<AroundAlignCamera>().enabled = false;

        print("000000000000000000000");

        if (XuznZheLei.monomerName != string.Empty)
        {
            
            print("XuznZheLei.name :" + XuznZheLei.monomerName);
            if (transform.Find(XuznZheLei.monomerName))
            {
                print("222222222222222222");
                foreach (Transform item in transform)
                {
                    if(item.name != "反射探头")
                    {
                        item.gameObject.SetActive(false);
                    }

                }
                if (transform.Find(XuznZheLei.monomerName).tag == "danti")
                {
                    transform.Find(XuznZheLei.monomerName).gameObject.SetActive(true);
                    Debug.Log(XuznZheLei.monomerName);
                }
                if (nametext)
                {
                    nametext.text = XuznZheLei.monomerName;
                    // The description file is named after the device: selecting Pump reads
                    // Produce/Pump.txt.
                    jstext.text = FileHelper.ReadAllText(Application.streamingAssetsPath + "/Produce/" + XuznZheLei.monomerName + ".txt");
                }
            }

            GetVedioPaths();
        }




    }
    public void GongZuoYuanLi()
    {
        if (bo == false)
        {
            zhizuoUI.SetActive(true);
        }
        else
        {
            YuanLiUI.SetActive(true);
            // With a video found, the equipment image is hidden while the principle panel shows.
            // The 退出 listener added in Awake shows it again.
            equipRawImage.SetActive(false);
        }
    }

    /// <summary>
    /// 在路径里面找视频
    /// </summary>
    void GetVedioPaths()
    {
        DirectoryInfo direc = new DirectoryInfo(Application.streamingAssetsPath + vedioPath);

        if (!Directory.Exists(Application.streamingAssetsPath + vedioPath))
        {
            Directory.CreateDirectory(Application.streamingAssetsPath + vedioPath);
        }

        string[] str = new string[] { "*.mp4", "*.AVI", "*.mov" };

        for (int j = 0; j < str.Length; j++)
        {
            //文件名筛选
            FileInfo[] files = direc.GetFiles(str[j]);
            foreach (FileInfo item in files)
            {
                // Every matching file name is recorded. The list is a serialized field, so it can
                // be seen in the Inspector.
                vedioPaths.Add(item.Name);
                // Only the text before the first dot is compared: for "Pump.v2.mp4" that is
                // "Pump", which matches a device named Pump.
                if (item.Name.Split('.')[0].Equals(XuznZheLei.monomerName))
                {
                    bo = true;
                    // The FileInfo is turned into its path string and set as the player URL. With
                    // several matches, the last one found wins.
                    mesdia.url = item + string.Empty;
                }
            }
        }
    }

    void OnDisable()
    {
        bo = false;
    }
    void shipin()
    {
        bo = true;
        mesdia.clip = videoDic[XuznZheLei.monomerName];
    }
}
