/*
 * Spins the object slowly until the right mouse button is held, then lets horizontal mouse motion
 * steer its yaw. Three seconds after release, the idle spin resumes. Update applies the spin first
 * and then runs Around.
 */
using UnityEngine;
namespace Com.GalneRel.prisator
{
    public class prisatorRotateNormal : MonoBehaviour
    {

        public bool isRotate;
        private float xSpeed = 200.0f;
        private float damping = 5f;
        private float x;
        private float timer;
        private float num;
        float speed = 0.08f;
        // Use this for initialization
        void Start()
        {
            isRotate = true;
        }

        // Update is called once per frame
        void Update()
        {
            if (isRotate)
            {
                // Turns 10 degrees per second about the local up axis.
                transform.Rotate(Vector3.up * Time.deltaTime * 10);
            }
            Around();
        }

        void Around()
        {
            if (Input.GetMouseButton(1))
            {
                isRotate = false;
                timer = 0f;

                // x accumulates the target yaw: a Mouse X of 1 changes it by -200 * 0.02 = -4
                // degrees.
                x += Input.GetAxis("Mouse X") * -xSpeed * 0.02f;



                if (Input.GetAxis("Mouse X") < 0)
                {
                    speed = 0.5f;
                }
                else if (Input.GetAxis("Mouse X") > 0)
                {
                    speed = -0.5f;
                }
            }
            else
            {

                if (speed > 0.02f)
                {
                    speed -= 0.6f * Time.deltaTime;
                }
                else if (speed < 0.02f)
                {
                    speed += 0.6f * Time.deltaTime;
                }

                // The timer counts only while the button is up, because holding the button resets
                // it every frame.
                timer += Time.deltaTime;
            }
            if (timer > 3f)
            {
                isRotate = true;
                timer = 0f;
            }
            if (!isRotate && x != 0)
            {
                Quaternion rotation = Quaternion.Euler(0, x, 0);
                // Eases toward yaw x. Because x is never reset, the next drag continues from the
                // last target.
                transform.rotation = Quaternion.Lerp(transform.rotation, rotation, Time.deltaTime * damping);

            }
        }


    }
}
