/*
 * Turns the character about Y with the Horizontal axis and moves it along its facing with the
 * Vertical axis through the CharacterController. Holding W adds an extra step and sets the
 * Animator's walk or run flag. The isOn flag, flipped by Animated, chooses between walking and
 * running.
 */
using UnityEngine;

public class CharacterController1 : MonoBehaviour
{
    Transform tran;                       //物体的坐标
    public float speed = 1.0f;            //界面上设置的移动速度
    public float rotateSpeed = 1.0f;      //界面上设置的旋转速度
    Animator m_walk;                      //动画组件
    CharacterController controller;       //角色控制器组件

    /// <summary>
    /// false selects the walk branch in Update and true selects the run branch.
    /// </summary>
    bool isOn;

    // Use this for initialization
    void Start()
    {
        tran = gameObject.GetComponent<Transform>();
        m_walk = gameObject.GetComponent<Animator>();
        controller = GetComponent<CharacterController>();           //角色控制器组件

    }

    // Update is called once per frame
    void Update()
    {
        float turn = Input.GetAxis("Horizontal");                     //水平输入
        float move = Input.GetAxis("Vertical");                     //垂直输入

        //绕着Y轴旋转物体
        transform.Rotate(0, turn * rotateSpeed, 0);                  //不用帧率的话，在不同设备上，旋转的速度会有差异的。

        //以物体自身坐标系转向世界坐标系，transform中的Forward属性x,y,z为（0,0,1）
        Vector3 forward = transform.TransformDirection(Vector3.forward);

        // For example, speed 1 and a half-pressed stick (move 0.5) give 0.5; SimpleMove treats
        // this as units per second and applies gravity.
        float curSpeed = speed * move;
        // 0.1 is a dead zone, so small axis noise counts as idle and clears the walk flag here and
        // the run flag below.
        if (Mathf.Abs(turn) > 0.1 || Mathf.Abs(move) > 0.1)
        {
            // 沿着地面移动
            controller.SimpleMove(forward * curSpeed);

            if (Input.GetKey(KeyCode.W) && isOn == false)         //按键"W"
            {
                tran.Translate(Vector3.forward * 0.05f);
                m_walk.SetBool("walk", true);
                m_walk.SetBool("run", false);
            }
        }
        else
        {
            m_walk.SetBool("walk", false);
        }
        if (Mathf.Abs(turn) > 0.1 || Mathf.Abs(move) > 0.1)
        {
            if (Input.GetKey(KeyCode.W) && isOn == true)         //按键"W"
            {
                tran.Translate(Vector3.forward * 0.1f);
                m_walk.SetBool("run", true);
            }
        }
        else
        {
            m_walk.SetBool("run", false);
        }
    }
    //重置位置
    public void Reset()
    {
        this.transform.position = new Vector3(21.0f, 0.0f, 55.0f);
    }
    //角色移动开关
    public void Animated()
    {
        isOn = !isOn;
    }
}
