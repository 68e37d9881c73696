using UnityEngine;
using UnityEngine.UI;

public class wayPoints1 : MonoBehaviour {
    public float moveSpeed = 3f;
    public int rotationSpeed = 120;
    public float range = 100;
    public float range2 = 100;
    public float takeDamage = 0.05f; //***for Fire damage to be given to player example on  Player hp
    public Transform Player;
    public Transform enemy;
    private Transform targetobj;
    public float stop;
    public Transform myTransform;
    public GameObject[] Points;
    public GameObject currentPoint;
    public GameObject PlayerDirection;
    /// <summary>
    /// Each enemy keeps its own flags: MoveTowardsPlayer sets this one to attack, and its Start
    /// resets it to patrol.
    /// </summary>
    public bool normal = false; // for patrolling enemy 
    public bool Attack = false; // for firing enemy animation
    public GameObject canon; // for linear rocket activation during enemy attack
    public GameObject objWithAnim; // for prefab animation
    private int index; // for moving between enemy points
    public gamecmanager gamecmanager;

	
	void Start () 
    {
        this.gamecmanager = GameObject.Find("Stats").GetComponent<gamecmanager>();
        canon.SetActive(false);
	    myTransform = gameObject.transform;
        index = 0;
        currentPoint = Points[index];
        targetobj = currentPoint.transform;
        normal = true;
        Attack = false;
	}
	
	
	void Update () {
        if (normal)
        {
            objWithAnim.animation.Play("Combat_mode");
            float distance = Vector3.Distance(myTransform.position, targetobj.position);
            // Beyond range2 the enemy stays put. Between range and range2 it only turns, and
            // inside range it advances until within stop.
            if (distance <= range2 && distance >= range)// for Enemy Turning towards Point
            {
                myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);
            }
            else if (distance <= range && distance > stop) // for enemy coming towards point
            {
                myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);
                myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;
            }
            else if (distance <= stop) // for going to next position when reaches its curren Point
            {
                index++;
                // After the last point Start sends the enemy back to 0 and also resets the cannon
                // and its flags. With four points the enemy visits 0, 1, 2, 3, 0.
                if (index > Points.Length - 1)
                {
                    Start(); // for looping enemy between points
                }
                else
                {
                    currentPoint = Points[index];
                }
                targetobj = currentPoint.transform;
                myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);
            }
        }
        else if(Attack)
        {
            canon.SetActive(true);
                myTransform.LookAt(Player.transform.position);
                objWithAnim.animation.Play("Fire_standing");
                // Damaged is reopened every frame, so damage lands every frame, scaled by the
                // frame time: at 0.05 a second, a full 1.0 bar lasts 20 seconds.
                gamecmanager.Damaged = true;
                this.gamecmanager.DecreasePlayerHp(takeDamage * Time.deltaTime);
                this.gamecmanager.BloodEfctWait();
        }
        
	}
   /////*******Enemy coming towards player when we collide with him*******
    public void MoveTowardsPlayer()
    {
        normal = false;
        Attack = true;
    }
   //******** Again back to current point if escape to his area*********** 
    public void DontMoveTowardsPlayer()
    {
        normal = true;
        Attack = false;
    }

    //********for changing animation when we collides with wall*********
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "box")
        {
            // This goes to the first object tagged "Flesh", not necessarily this one.
            GameObject.FindWithTag("Flesh").SendMessage("MoveTowardsPlayer");
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "box")
        {
            Debug.Log("trigger exit");
            objWithAnim.animation.Play("Combat_mode");
        }
    }
}
