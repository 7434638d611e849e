/*
 * Fades and shrinks each trail point over its creator's lifeTime, then hands it back to that
 * creator for reuse. All live points sit in one static list and are updated together. The first
 * Update call in a frame runs RunUpdate for every point, and LateUpdate clears the flag for the
 * next frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrailPoint : MonoBehaviour
{
    private static List<TrailPoint> points;
    private static bool updateCalled = false;

    public TrailMaker myCreator;
    public float scale;

    private float currentTime;
    private SpriteRenderer mySprite;
    private Color spriteColor;

    void Awake()
    {
        mySprite = transform.GetComponentInChildren<SpriteRenderer>();
        if (points == null)
        {
            points = new List<TrailPoint>();
        }
    }

    void Update()
    {
        if (updateCalled) return;
        RunUpdate();
    }

    private void LateUpdate()
    {
        updateCalled = false;
    }

    public void Initialize(TrailMaker parent)
    {
        myCreator = parent;
        currentTime = myCreator.lifeTime;
        mySprite.transform.localScale = Vector3.one * scale;
        // RunUpdate removes the point from this list once its time runs out.
        points.Add(this);
    }

    static void RunUpdate()
    {
        updateCalled = true;
        // While timeScale is zero, nothing fades.
        if (Mathf.Approximately(Time.timeScale, 0)) return;
        for (int i = 0; i < points.Count; i++)
        {
            if (points[i] != null)
            {
                if (points[i].currentTime > 0)
                {
                    points[i].currentTime -= Time.deltaTime;
                    points[i].spriteColor = points[i].mySprite.color;
                    // Alpha and scale both follow remaining time divided by lifeTime. For example,
                    // 0.25 left of 1.0 gives alpha 0.25 and a quarter of the scale.
                    points[i].spriteColor.a = points[i].currentTime / points[i].myCreator.lifeTime;
                    points[i].mySprite.color = points[i].spriteColor;
                    points[i].mySprite.transform.localScale = Vector3.one * points[i].scale * points[i].currentTime / points[i].myCreator.lifeTime;
                }
                else
                {
                    points[i].myCreator.StoreOldPoint(points[i]);
                    points.Remove(points[i]);
                }
            }
        }
    }
}
