/*
 * Moves an enemy soldier around a loop of waypoints and, at each waypoint, stops for three seconds
 * to land one hit on the player through gamecmanager. Only objects named SoldierNPC,
 * SoldierNPC(Clone) or SoldierNPC 1(Clone) move or fire; any other object stays idle. Start needs
 * an object named Stats that has a gamecmanager, and an object tagged Player.
 */
using UnityEngine;
using System.Collections;

public class wayPoints12 : MonoBehaviour {
    public float moveSpeed = 3f;
    public int rotationSpeed = 120;
    public float range = 100;
    public float range2 = 100;
    /// <summary>
    /// Damage for each stop; 1.0 equals gamecmanager's default StartHP, so one shot empties the
    /// bar.
    /// </summary>
    public float takeDamage = 1.0f;
    public bool fire;
    private Transform player;
    private Transform targetobj;
    public float stop;
    public Transform myTransform;
    public GameObject[] Points; // for points
    public GameObject currentPoint;//current points
    private int index; // index
    private bool isrun;
    private bool isshoot;
    public GameObject Canon;
    public GameObject objWithAnim; // this is prefab animation
    public gamecmanager gamecmanager;
  
    void Start()
    {
        Canon.SetActive(false);
        isrun = true;
        isshoot = false;
        myTransform = gameObject.transform;
        index = 0;
        currentPoint = Points[index];
        targetobj = currentPoint.transform;
        fire = false;
        this.gamecmanager = GameObject.Find("Stats").GetComponent<gamecmanager>();
        player = GameObject.FindWithTag("Player").transform;
    }

   
	void Update () {
        #region Enemy For Movement
        if (isrun)
        {
            if (gameObject.name == "SoldierNPC" || gameObject.name == "SoldierNPC(Clone)" || gameObject.name == "SoldierNPC 1(Clone)")
            {
                float distance = Vector3.Distance(myTransform.position, targetobj.position);
                // Between range and range2 the soldier stands still; with both at 100 that band is
                // only distance 100, and beyond it nothing moves.
                if (distance <= range2 && distance >= range)
                {
                }
                else if (distance <= range && distance > stop)
                {
                    // At 120 and 60 frames a second, rotationSpeed * deltaTime is about 2; Slerp
                    // clamps t to 1, so the soldier faces the point at once.
                    myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);
                    myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;
                }
                else if (distance <= stop)
                {
                    // Wraps to the first point after the last one: with four points it visits 0,
                    // 1, 2, 3, 0. wait() runs its coroutine up to the first yield straight away,
                    // so isrun is already false and movement stops before the index changes.
                    if (index >= Points.Length - 1)
                    {
                        wait();
                        index = 0;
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
        }
        #endregion
	}

    public void wait()
    {
        StartCoroutine(WaitFire());
    }
    IEnumerator WaitFire()
    {
        if (gameObject.name == "SoldierNPC" || gameObject.name == "SoldierNPC(Clone)" || gameObject.name == "SoldierNPC 1(Clone)")
        {
            isrun = false;
            objWithAnim.animation.Play("Fire_standing");
            Canon.SetActive(true);
                // Damaged has to be reopened before the call, because DecreasePlayerHp closes it
                // after each hit.
                gamecmanager.Damaged=true;
                this.gamecmanager.DecreasePlayerHp(takeDamage);
                this.gamecmanager.BloodEfctWait();
                myTransform.LookAt(player.transform.position);
            yield return new WaitForSeconds(3);
            Canon.SetActive(false);
            objWithAnim.animation.Play("Run");
            gamecmanager.Damaged = false;
            isrun = true;
        }
    }
//************************For Cannonball Kill********************************
    public void MoveTowardsPlayer()
    {
        // Gives the SendMessage("MoveTowardsPlayer") in gamecmanager.ChkTarget a method to reach
        // on this enemy; it only logs.
        Debug.Log("this is me");
    }
}
