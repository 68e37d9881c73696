/*
 * Flies this object through the Points array, one target at a time. Each frame, Update measures
 * the distance to the target and picks a mode: between range and range2 it only turns, between
 * stop and range it turns and moves forward, and within stop it shows the rope, soldier and second
 * camera. On the first frame at a point it starts a five-second coroutine that advances index.
 * Once index passes the last point, Start runs again and resets everything to the first point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class wayPointsHeli : MonoBehaviour
{
    public float moveSpeed = 3;
    public int rotationSpeed = 120;
    public float range = 100;
    public float range2 = 100;

    ///Private target

    Transform targetobj;
    public float stop;

    // Cached transform
    public Transform myTransform;

    public GameObject[] Points;
    public GameObject currentPoint;
    int index;
    public GameObject Rope;
    public GameObject cam1;
    public GameObject cam2;
    public GameObject Soldier;
    public bool waithere;
    void Start()
    {
        // Cache your transform
        myTransform = gameObject.transform;
        index = 0;
        currentPoint = Points[index];
        targetobj = currentPoint.transform;
        Rope.SetActive(false);
        cam1.SetActive(true);
        cam2.SetActive(false);
        Soldier.SetActive(false);
        waithere = false;

    }
    void Update()
    {
        float tempDist = Vector3.Distance(myTransform.position, targetobj.position);
        // With the default range and range2 both 100, this branch fires only at exactly 100 units,
        // and beyond range2 the object does nothing.
        if (tempDist <= range2 && tempDist >= range)
        {
            // Rotate towards
            myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);

        }
        else if (tempDist <= range && tempDist > stop)
        {
            // The Slerp factor is rotationSpeed times deltaTime, about 120 × 0.016 ≈ 1.9, which
            // Slerp clamps to 1, so the turn is effectively instant.
            myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);
            // Move forward
            myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;
            // On its way to the next point, so it waits there again.
            waithere = false;




        }
        else if (tempDist <= stop)
        {

            // These objects are re-enabled every frame while within stop, so the rope that wait
            // hides comes back on the next frame.
            Rope.SetActive(true);
            cam1.SetActive(false);
            cam2.SetActive(true);
            Soldier.SetActive(true);
            // waithere is cleared once the heli flies on, so wait runs once at each point.
            if (waithere == false)
            {
                wait();
                waithere = true;
            }



            // The target moves on only after the coroutine's delayed index++, so it stays on the
            // same point for five seconds.
            if (index > Points.Length - 1)
            { Start(); }
            else { currentPoint = Points[index]; }
            targetobj = currentPoint.transform;
            // Rotate towards

            myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);

        }
    }
    void wait()
    {
        Rope.SetActive(false);
        StartCoroutine(WaitToDrop());
    }

    IEnumerator WaitToDrop()
    {
        Debug.Log("waitng or not");
        yield return new WaitForSeconds(5);
        index++;
        cam1.SetActive(true);
        cam2.SetActive(false);
    }
}
