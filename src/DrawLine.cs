/*
 * Lets the player draw freehand lines. Each left-button press spawns a LineRenderer from the
 * prefab, and while the button is held, new world-space mouse points are appended to both
 * mousePoints and that renderer. Input is accepted only while canDraw is set and gameStart is
 * clear. mousePoints holds just the current stroke and is read by LineCollider when the button is
 * released.
 */
using UnityEngine;
using System.Collections.Generic;

public class DrawLine : MonoBehaviour {
    public LineRenderer lineRendererPrefab;

    [ReadOnly]
    public LineRenderer lineRenderer;
    [ReadOnly]
    public List<GameObject> linesRendererList;

    public bool canDraw, gameStart;

    [ReadOnly]
    public List<Vector3> mousePoints = new List<Vector3>();


    void Update()
    {
        if (Input.GetMouseButtonDown(0) && canDraw && !gameStart)
        {
            CreateLineRenderer();
        }

        if (Input.GetMouseButton(0) && canDraw && !gameStart && lineRenderer != null)
        {
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Z is flattened to 0 so every point lies on the 2D plane whatever the camera depth.
            mousePos.z = 0.0f;

            // Exact duplicates are skipped, so holding the mouse still adds no repeated vertices.
            if (!mousePoints.Contains(mousePos))
            {
                mousePoints.Add(mousePos);
                lineRenderer.positionCount = mousePoints.Count;
                lineRenderer.SetPosition(lineRenderer.positionCount - 1, mousePos);
            }
        }
    }

    public LineRenderer CreateLineRenderer()
    {
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mousePos.z = 0.0f;

        mousePoints.Clear();
        lineRenderer = Instantiate(lineRendererPrefab, mousePos, Quaternion.identity);
        linesRendererList.Add(lineRenderer.gameObject);
        return lineRenderer;
    }
}
