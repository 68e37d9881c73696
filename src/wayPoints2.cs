/*
 * Drives a vehicle along waypoints by moving its transform directly, and feeds a legacy particle
 * emitter from its speed every frame. Objects named tank or Heli1 turn to face the player at the
 * last waypoint and loop back to the first; any other object stays at its last waypoint. Start
 * needs an object named Stats that has a gamecmanager, and an object tagged Player.
 */
using UnityEngine;
using System.Collections;

public class wayPoints2 : MonoBehaviour 
{
    private NavMeshAgent nav;
    public float moveSpeed = 3f;
    public int rotationSpeed = 120;
    public float range = 100;
    public float range2 = 100;
    private Transform player;
    private Transform targetobj;
    public float stop;
    public Transform myTransform;
    public GameObject[] Points;
    public GameObject currentPoint;
    private int index;
    public gamecmanager gamecmanager;
    private bool isrun;
    public Transform engineSpume; //use for tank 

    void Start()
    {
        isrun = true;
        nav= GetComponent<NavMeshAgent>();
        myTransform = gameObject.transform;
        index = 0;
        currentPoint = Points[index];
        targetobj = currentPoint.transform;
        this.gamecmanager = GameObject.Find("Stats").GetComponent<gamecmanager>();
        player = GameObject.FindWithTag("Player").transform;
    }


    void Update()
    {
        if (isrun)
        { 
        float distance = Vector3.Distance(myTransform.position, targetobj.position);
        // Between range and range2 the vehicle holds still; closer than range it turns and moves
        // forward until it is within stop of the point.
        if (distance <= range2 && distance >= range)
            {
            }
            else if (distance <= range && distance > stop)
            {
                // Slerp clamps t to 1, so with a rotationSpeed of 120 the turn toward the point is
                // effectively instant each frame.
                myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);
                myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;
            }
            else if (distance <= stop)
            {
                // For other names the index stays on the last point, so the same target is
                // reassigned every frame and the object stays there.
                if (index >= Points.Length - 1)
                {
                    if (gameObject.name == "tank" || gameObject.name == "Heli1")
                    {
                        myTransform.LookAt(player.transform.position);
                        wait();
                        index = 0;
                    }
                }
                else
                {
                    wait();
                    index++;
                }
                currentPoint = Points[index];
                targetobj = currentPoint.transform;
            }
        }
        if (engineSpume != null)//use for tank 
        {
            // Both emission bounds follow the speed's magnitude, so a speed of -3 still gives 3.
            engineSpume.particleEmitter.minEmission = Mathf.Abs(moveSpeed);
            engineSpume.particleEmitter.maxEmission = Mathf.Abs(moveSpeed);
            engineSpume.particleEmitter.Emit();
        }
    }
   public void wait(){
		StartCoroutine(WaitAtPoint());
	}
	IEnumerator WaitAtPoint(){
        yield return new WaitForSeconds(5);

	}
}
