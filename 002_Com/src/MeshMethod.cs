/*
 * Gives a part a ghost copy, the shadow, that stays at the part's starting pose and is shown only
 * while the part is pressed. CreateShadow must run before Update or the mouse handlers, because
 * they all read _shadow; MeshManager calls it in Awake. Update measures the part's distance from
 * its shadow every frame.
 */
using UnityEngine;

public class MeshMethod : MonoBehaviour {

    Transform _shadow;
    Material _material;
    public float distance;
    Vector3 v3rot;
    Vector3 v3pos;

    public Transform shadow//影子
    {
        get { return _shadow; }
        set { _shadow = value; }
    }

    public Material material//材质
    {
        get { return _material; }
        set { _material = value; }
    }

    void Update()
    {
        ReturnMethod();
    }

    /// <summary>
    /// 零件回归 
    /// </summary>      
    public void ReturnMethod()
    {
        distance = UnityEngine.Vector3.Distance(transform.position, _shadow.position);
        if (distance < 0.2f)//如果距离小于一定值
        {

        }
        if (distance == 0)//如果距离等于0
        {

        }

    }




    /// <summary>
    /// 数据判断
    /// </summary> 
    void OnMouseDown()
    {
        if (transform.GetComponent<TouchMove>()) //判断是否有该脚本
        {
            foreach (Transform item in transform) //遍历子物体
            {
                // The search runs among this part's siblings, not under the part, because
                // CreateShadow places shadows under a parent or grandparent.
                if (transform.parent.Find(item.name + "_shadow"))//如果子物体有阴影，则阴影显示
                {
                    transform.parent.Find(item.name + "_shadow").gameObject.SetActive(true);
                }
            }
        }
        _shadow.gameObject.SetActive(true);//自己的阴影显示

    }



    /// <summary>
    /// 拖拽结束
    /// </summary>
    void OnMouseUp()
    {

        if (transform.GetComponent<TouchMove>())
        {
            foreach (Transform item in transform)
            {
                if (transform.parent.Find(item.name + "_shadow"))
                {
                    transform.parent.Find(item.name + "_shadow").gameObject.SetActive(false);
                }
            }
        }
        _shadow.gameObject.SetActive(false);

    }
    /// <summary>
    /// 阴影
    /// </summary>
    public void CreateShadow()
    {

        // The pose is captured here, so the shadow marks where the part was when this ran.
        v3rot = transform.eulerAngles;
        v3pos = transform.position;
        GameObject obj = new GameObject(name + "_shadow");
        _shadow = obj.transform;
        // Only parts with a MeshRenderer get visible geometry; the others get an empty object that
        // still marks the pose.
        if (transform.GetComponent<MeshRenderer>())
        {
            MeshFilter filter = obj.AddComponent<MeshFilter>();
            filter.mesh = transform.GetComponent<MeshFilter>().mesh;
            MeshRenderer renderer = obj.AddComponent<MeshRenderer>();
            if (!_material)
            {
                _material = new Material(Shader.Find("Standard"));
            }
            renderer.material = _material;
        }
        if (transform.parent.GetComponent<MeshManager>())
        {
            obj.transform.SetParent(transform.parent);
        }
        // This check runs second, so when both the parent and the grandparent hold a MeshManager,
        // the grandparent wins.
        if (transform.parent.parent && transform.parent.parent.GetComponent<MeshManager>())
        {
            obj.transform.SetParent(transform.parent.parent);
        }
        // Position and rotation are set in world space after parenting, so they match the part
        // whatever the new parent is.
        obj.transform.position = v3pos;
        obj.transform.eulerAngles = v3rot;
        obj.transform.localScale = transform.localScale;
    }
}
