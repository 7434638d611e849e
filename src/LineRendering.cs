/*
 * Draws a straight line from this object toward a bender and updates it every frame until stopped.
 * Vertices are spaced 0.1 units apart, so the vertex count follows the line's length. Each point
 * is an offset from the origin, turned back by this object's own z rotation.
 */
using UnityEngine;
using System.Collections;

public class LineRendering : MonoBehaviour
{

    private Transform benderTransform;
	private Transform selfTransform;
	private LineRenderer lineRenderer;
	
	private float lineLength;
	private int lineSize;
	
	private float angle;
	private float thetaScale = 0.1f;

	private void Awake ()
	{
		selfTransform = transform;
		lineRenderer = gameObject.GetComponent<LineRenderer>();
    }

    public void StartDrawingLine(GameObject bender, Color color)
    {
        lineRenderer.enabled = true;
        benderTransform = bender.transform;
        lineRenderer.material.color = color;

        angle = StaticValues.Point_Origin_XaxisAngle(benderTransform.position, selfTransform.position);
        lineLength = Vector3.Distance(selfTransform.position, benderTransform.position);
        // For example, a distance of 2.35 gives 23 vertices.
        lineSize = (int)(lineLength / thetaScale);
        lineRenderer.SetVertexCount(lineSize);

        // The coroutine is started by name so that StopDrawingLine can stop it with the same
        // string.
        StartCoroutine("DrawDirectionalLine");

    }

    public void StopDrawingLine()
    {
        lineRenderer.enabled = false;
        StopCoroutine("DrawDirectionalLine");

        benderTransform = null;
    }


	private IEnumerator DrawDirectionalLine()
    {
        while (true)
        {
            int i = 0;

            // Float steps can produce one more point than lineSize; with length 2.35, theta runs
            // through 24 values for 23 vertices. The index check drops the extra point.
            for (float theta = 0; theta < lineLength; theta += thetaScale)
            {
                // Subtracting this object's own z rotation keeps the line aimed at the bender as
                // the object turns.
                Vector3 pos = new Vector3(Mathf.Cos((angle - selfTransform.eulerAngles.z) * Mathf.Deg2Rad) * theta, Mathf.Sin((angle - selfTransform.eulerAngles.z) * Mathf.Deg2Rad) * theta, selfTransform.position.z);
                if (i < lineSize)
                {
                    lineRenderer.SetPosition(i, pos);
                    i++;
                }
            }

            // Angle, length and vertex count are measured after drawing, so each frame draws with
            // the previous frame's measurements.
            angle = StaticValues.Point_Origin_XaxisAngle(benderTransform.position, selfTransform.position);
            lineLength = Vector3.Distance(selfTransform.position, benderTransform.position);
            lineSize = (int)(lineLength / thetaScale);
            lineRenderer.SetVertexCount(lineSize);
            yield return null;
        }
    }
}
