/*
 * Drives this 3D view from global events: it sets the youche transform's height and spins the
 * top-drive spindle, and each frame it casts a short ray downward from the lift sub. Init must run
 * first, because it finds the scene objects by path, hooks Update into GameManage's per-frame
 * delegate and registers the event handlers. Dispose removes those handlers.
 */
using UnityEngine;

/// <summary>
/// 3D视图
/// </summary>
public class ThreeDView : TF_Singleton<ThreeDView>
{
    private Transform liftSubRayPoint;//吊卡射线
   
    public Transform youche;
    public Transform TopGripSpindle;
    public Transform rotatingShaft;
    public Transform liftSub;

    Ray ray;

    private bool canOperate = true;
    public void Init()
    {
        // Each Find path must exist in the scene, or reading .transform on the null result throws.
        youche = GameObject.Find("dagou").transform;
        TopGripSpindle = GameObject.Find("dagou/旋转/顶驱转轴").transform;
        liftSubRayPoint = GameObject.Find("dagou/旋转/吊环/吊卡/RayPoint").transform;
        liftSub = GameObject.Find("dagou/旋转/吊环/吊卡").transform;
        rotatingShaft = GameObject.Find("dagou/旋转").transform;
        GameManage._update += Update;
        GlobalEvent.AddEvent(PropertyConst.GetRunnerWagonHeight, YoucheMove, false);
        GlobalEvent.AddEvent(PropertyConst.SetRotatingShaftRotate, SetRotatingShaftRotate, false);
        GlobalEvent.AddEvent(PropertyConst.GetTopDriveRotSpeed, TopDriveRotSpeed, false);
    }

    public void Update()
    {
        RayCheck();
    }
   
    //射线检查
    private void RayCheck()
    {
        //发射一条射线
        ray = new Ray(liftSubRayPoint.transform.position, -Vector3.up);
        Debug.DrawRay(liftSubRayPoint.transform.position, -Vector3.up, Color.green);
        RaycastHit hitResut;
        // The ray reaches only 0.1 units down and only hits colliders on the heightListen layer.
        if (Physics.Raycast(ray, out hitResut, 0.1f, 1 << LayerMask.NameToLayer("heightListen")))
        {
           
            Debug.LogError(hitResut.transform.name);
        }
    }

    public void Dispose()
    {
        GlobalEvent.RemoveEvent(PropertyConst.GetRunnerWagonHeight, YoucheMove);
        GlobalEvent.RemoveEvent(PropertyConst.SetRotatingShaftRotate, SetRotatingShaftRotate);
        GlobalEvent.RemoveEvent(PropertyConst.GetTopDriveRotSpeed, TopDriveRotSpeed);
    }
    /// <summary>
    /// 游车的移动
    /// </summary>
    private void YoucheMove(params object[] values)
    {
        // values[0] must be a boxed float, or the cast throws. A negative height clamps to 0 (-1.5
        // becomes 0), and only local y changes.
        float height = (float)values[0];
        height = height > 0 ? height : 0;
        youche.transform.localPosition = new Vector3(youche.transform.localPosition.x, height, youche.transform.localPosition.z);
    }

    private void SetRotatingShaftRotate(params object[] values)
    {

    }

    private void SaveState(string value)
    {

    }

    /// <summary>
    ///  顶驱转速
    /// </summary>
    /// <param name="values"></param>
    private void TopDriveRotSpeed(params object[] values)
    {
        float speed = (float)values[0];
        // direction must be a boxed int. speed is clamped at 0, so only direction can reverse the
        // spin.
        int direction = (int)values[1];
        speed = speed > 0 ? speed : 0;
        // values[1] gives direction by its sign. E.g. speed 30, direction 1 at 60 fps: 30*1*10/60
        // = 5 degrees per call, about the spindle's own y axis only.
        TopGripSpindle.transform.Rotate(new Vector3(0, speed * direction * 10 * Time.deltaTime, 0));
    }

}
