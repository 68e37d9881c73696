/*
 * Makes an enemy chase the player directly instead of following its waypoints. From stop out to
 * range2 it turns, moves forward and plays Run; nearer than stop but farther than 5, or past
 * range2 but under 100, it plays Fire_standing; within 5 it does nothing. normal and attack are
 * static, so every instance shares them and each Start resets them.
 */
using UnityEngine;

public class wayPoints3 : MonoBehaviour
{
    public float moveSpeed = 3f;
    public int rotationSpeed = 120;
    public float range = 100;
    public float range2 = 100;
    public Transform Player;
    private Transform targetobj;
    public float stop;
    public Transform myTransform;
    public GameObject[] Points;
    public GameObject currentPoint;
    public GameObject PlayerDirection;
    public static bool normal;
    public static bool attack=false; // for firing enemy animation
    public GameObject canon; // for linear rocket activation during enemy attack
    public GameObject objWithAnim; // for prefab animation
    private int index; // for moving between enemy points


    void Start()
    {
        canon.SetActive(false);
        myTransform = gameObject.transform;
        index = 0;
        // Points needs at least one entry, or this index throws.
        currentPoint = Points[index];
        targetobj = currentPoint.transform;
        normal = true;
        attack = false;
    }


    void Update()
    {
        float distance = Vector3.Distance(myTransform.position, Player.position);
        // For example, with stop at 10 and range2 at 100: at distance 50 it runs, at 7 it fires,
        // and at 4 it starts no new animation and does not move.
        if (distance > 5)
        {
            Debug.Log("iam there");
            if (distance <= range2 && distance >= stop)// for Enemy Turning towards Player 
            {
                // With t clamped to 1, each of these lines turns the enemy to face the player
                // fully before it steps forward.
                myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(Player.position - myTransform.position), rotationSpeed * Time.deltaTime);
                myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(Player.position - myTransform.position), rotationSpeed * Time.deltaTime);
                myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;
                objWithAnim.animation.Play("Run");
            }
            else if (distance < 100)
            {
                Debug.Log("iam not here");
                objWithAnim.animation.Play("Fire_standing");
            }
        }
    }
}
