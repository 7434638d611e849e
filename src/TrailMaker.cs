/*
 * Leaves a trail of fading points behind this object. Each physics step, it walks a dummy position
 * toward the object in steps of beetweenPointsDistance and places a point at each step. It reuses
 * points that TrailPoint has handed back through StoreOldPoint before creating new ones under the
 * level manager. NewDummyPosition lets a teleport skip laying points along the jump.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrailMaker : MonoBehaviour
{
    public GameObject template;
    public float beetweenPointsDistance;
    public float lifeTime;
    public int Count;
    private float currentDistance;
    private Transform mTrans;
    private Transform lastSpawn;
    private TrailPoint lastPoint;

    private List<TrailPoint> deactivatedPoints;
    private Vector3 dummyPos;

    private GameObject levelManager;

    void Start()
    {
        mTrans = transform;
        dummyPos = mTrans.position;
        deactivatedPoints = new List<TrailPoint>();

        levelManager = GameObject.FindGameObjectWithTag("LevelManager");

        CreatePoint(mTrans.position);
    }

    private void FixedUpdate()
    {
        // A fast move can lay several points in one step. For example, with spacing 0.5 and a 1.6
        // unit gap, three points are placed and 0.1 is carried over.
        while (Vector3.Distance(dummyPos, mTrans.position) > beetweenPointsDistance)
        {
            dummyPos = Vector3.MoveTowards(dummyPos, mTrans.position, beetweenPointsDistance);
            UpdatePointPosition(dummyPos);
        }

    }

    public void StoreOldPoint(TrailPoint point)
    {
        deactivatedPoints.Add(point);
        point.gameObject.SetActive(false);
    }

    private void UpdatePointPosition(Vector3 position)
    {
        if (deactivatedPoints.Count > 0)
        {
            // The oldest stored point is reused first, and Initialize puts it back on the shared
            // list so it fades again.
            lastPoint = deactivatedPoints[0];
            deactivatedPoints.RemoveAt(0);
            lastPoint.Initialize(this);
            lastPoint.gameObject.SetActive(true);
            lastPoint.transform.position = position;
        }
        else
        {
            CreatePoint(position);
        }
    }

    private void CreatePoint(Vector3 position)
    {
        lastSpawn = (Instantiate(template, position, Quaternion.identity) as GameObject).transform;
        lastSpawn.parent = levelManager.transform;
        lastPoint = lastSpawn.GetComponent<TrailPoint>();
        lastPoint.Initialize(this);
    }

    public void NewDummyPosition()
    {
        dummyPos = mTrans.position;
    }
}
