/*
 * Walks the object along hypPathPoints at 5 units per second, turning toward each point in order
 * and stopping with the "run" animation off at the last one.
 */
using UnityEngine;
public class NavigationHyp : MonoBehaviour
{
    public GameObject[] hypPathPoints;
    //往返巡回Array
    private int hypNextPathPointsIndex = 1;

    private Animator ani;
    void Start()
    {
        ani = GetComponent<Animator>();

        transform.position = hypPathPoints[0].transform.position;
        // Needs at least two path points, since it starts at index 0 and faces index 1.
        transform.forward = hypPathPoints[hypNextPathPointsIndex].transform.position - transform.position;
    }
    void Update()
    {
        // Arrival counts within 0.5 units; the index only increases and stays capped at the last
        // point.
        if (Vector3.Distance(hypPathPoints[hypNextPathPointsIndex].transform.position, transform.position) < 0.5f)
        {
            if (hypNextPathPointsIndex != hypPathPoints.Length - 1)
            {
                hypNextPathPointsIndex++;
            }

            if (Vector3.Distance(hypPathPoints[hypPathPoints.Length - 1].transform.position, transform.position) < 0.5f)
            {
                transform.position = hypPathPoints[hypPathPoints.Length - 1].transform.position;
                ani.SetBool("run", false);
                // Once snapped to the final point, each later frame returns here before
                // translating, so the object stays put.
                return;
            }
            else
            {
                transform.forward = hypPathPoints[hypNextPathPointsIndex].transform.position - transform.position;
            }

        }
        transform.Translate(Vector3.forward * 5 * Time.deltaTime);

    }
}
