/*
 * Orbits the camera around cameraPivot. FixedUpdate decides through bo whether the camera may
 * move: any key, mouse button or scroll enables it, and idle input or a right-click on a collider
 * tagged Part disables it. Nothing changes while the pointer is over UI. When bo is set,
 * LateUpdate turns input into smoothed orbit angles and a zoom distance, places the camera on a
 * sphere around the pivot, and faces it toward the pivot when bo1 is set.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RPG_Camera1 : MonoBehaviour
{
    public static RPG_Camera1 instance;
    //Camera view and position stuff.
    public Transform cameraPivot;
    private Vector3 desiredPosition;
    public float distance = 5.0f;
    public float distanceMax = 30f;
    private float desiredDistance;
    private float lastDistance;
    public float mouseSpeed = 8.0f;
    public float mouseScroll = 15.0f;
    private float mouseX = 0.0f;
    private float mouseXSmooth = 0.0f;
    private float mouseXVel = 0.0f;
    private float mouseY = 0.0f;
    private float mouseYSmooth = 0.0f;
    private float mouseYVel = 0.0f;
    /// <summary>
    /// GetInput replaces this every frame: it becomes the current pitch over terrain and -45
    /// otherwise.
    /// </summary>
    private float mouseYMin = -45f;
    private float mouseYMax = 89.5f;
    private float distanceVel = 0.0f;
    //Camera Walls
    private bool camBottom = false;
    public bool bo = true;

    public Transform[] dian;
    public bool bo1 = true;



    /// <summary>
    /// 初始设置
    /// </summary>
    void Awake()
    {
    }


    /// <summary>
    /// 游戏开始
    /// </summary>
    void Start()
    {
        //Set initial Camera Views.
        transform.position = new Vector3(0f, 0.9246382f, -1.931852f);
        transform.eulerAngles = new Vector3(15f, 0f, 0f);
        bo = true;
        distance = Mathf.Clamp(distance, 1f, distanceMax);
        desiredDistance = Mathf.Abs(Vector3.Distance(transform.position, cameraPivot.position));
        mouseX = 0;
        mouseY = 15;
    }

    /// <summary>
    /// 固定帧
    /// </summary>
    void FixedUpdate()
    {

        if (EventSystem.current.IsPointerOverGameObject())
        {
            return;
        }
        if (Input.anyKey || Input.GetAxis("Mouse ScrollWheel") != 0)
        {
            bo = true;
        }
        else
        {
            // While input is idle, the zoom target is resynced to the actual distance, so the next
            // movement starts from where the camera is.
            desiredDistance = Mathf.Abs(Vector3.Distance(transform.position, cameraPivot.position));
            bo = false;
        }
        if (Input.GetMouseButtonDown(1))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                // A right-click landing on a Part turns movement off for this step, even if a key
                // set bo earlier in the same step.
                if (hit.collider.tag == "Part")
                {
                    bo = false;
                }
            }
        }
    }


    /// <summary>
    /// 在最后更新
    /// </summary>
    void LateUpdate()
    {
        if (bo)
        {
            GetInput();
            GetDesiredPosition();
        }
    }

    /// <summary>
    /// 当鼠标按下
    /// </summary>
    void OnMouseDown()
    {
        bo = false;
    }


    /// <summary>
    /// 获得输入
    /// </summary>
    void GetInput()
    {

        //Get Camera Collision Raycast
        if (distance > 1f)
        {
            //Check if there is something 
            camBottom = Physics.Linecast(transform.position, transform.position - Vector3.up);
        }

        // True when something lies within one unit below the camera and the camera is at or under
        // the pivot's height. camBottom keeps its last value while distance is 1 or less.
        bool overTerrain = camBottom && ((transform.position.y - cameraPivot.transform.position.y) <= 0f);

        //Mouse buttons.
        //Right mouse button - Orbit the player
        if (Input.GetMouseButton(1))
        {
            mouseX += Input.GetAxis("Mouse X") * mouseSpeed;

            //only allowed to go a little lower than the player, so that we don't hit the ground
            if (overTerrain)
            {
                if (Input.GetAxis("Mouse Y") < 0)
                {
                    // Over terrain, only downward mouse motion is applied; it raises mouseY and so
                    // lifts the camera.
                    mouseY -= Input.GetAxis("Mouse Y") * mouseSpeed;
                }
            }
            else
            {
                mouseY -= Input.GetAxis("Mouse Y") * mouseSpeed;
            }
        }
        // The raw pitch is held between 0 and 89.5, so the target never drops below the pivot's
        // height.
        mouseY = ClampAngle(mouseY, 0, mouseYMax);

        mouseXSmooth = Mathf.SmoothDamp(mouseXSmooth, mouseX, ref mouseXVel, 0.08f);
        mouseYSmooth = Mathf.SmoothDamp(mouseYSmooth, mouseY, ref mouseYVel, 0.08f);

        if (overTerrain)
        {
            mouseYMin = mouseY;
        }
        else
        {
            mouseYMin = -45f;
        }
        mouseYSmooth = ClampAngle(mouseYSmooth, mouseYMin, mouseYMax);

        //Mouse Scroll - Zoom In / Out
        desiredDistance = desiredDistance - Input.GetAxis("Mouse ScrollWheel") * mouseScroll;

        if (desiredDistance < 1.8)
        {
            desiredDistance = 1.8f;
        }
        if (desiredDistance > 6)
        {
            desiredDistance = 6;
        }

    }


    /// <summary>
    /// 计算相机的位置[降低闪烁]-
    /// </summary>
    void GetDesiredPosition()
    {
        distance = desiredDistance;
        //Get the desired position
        desiredPosition = GetCameraPosition(mouseYSmooth, mouseXSmooth, distance);

        distance -= Camera.main.nearClipPlane;

        distance = Mathf.SmoothDamp(lastDistance, distance, ref distanceVel, 0.7f);
        //Keep the distance the same, but smooth out the camera movement.
        if (distance < 1.8)
        {
            distance = 1.8f;
        }
        lastDistance = distance;

        //Update the camera's position.
        transform.position = GetCameraPosition(mouseYSmooth, mouseXSmooth, desiredDistance);
        // When bo1 is off, LookAt is skipped, so the position still orbits but the rotation is
        // left unchanged.
        if (bo1)
            transform.LookAt(cameraPivot);
    }

    //Returns the orbit position around the pivot
    Vector3 GetCameraPosition(float xAxis, float yAxis, float distance)
    {
        // Starts one distance behind the pivot on -z, then xAxis pitches and yAxis yaws it;
        // callers therefore pass the Y-mouse angle first. A pitch of 90 puts the camera straight
        // above the pivot.
        Vector3 direction = new Vector3(0, 0, -distance);
        Quaternion rotation = Quaternion.Euler(xAxis, yAxis, 0);
        return cameraPivot.position + rotation * direction;
    }

    //Wraps the angle into -360..360 and clamps it
    float ClampAngle(float angle, float min, float max)
    {
        // Removes whole turns before clamping: 725 becomes 365 and then 5.
        while (angle < -360 || angle > 360)
        {
            if (angle < -360)
            {
                angle += 360;
            }
            if (angle > 360)
            {
                angle -= 360;
            }
        }
        return Mathf.Clamp(angle, min, max);
    }
}
