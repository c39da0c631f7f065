/*
 * On left-button release, copies the stroke just drawn by the DrawLine on the same object into an
 * EdgeCollider2D on a new prefab instance. It records that instance in linesColliderList so the
 * manager can destroy it later.
 */
using UnityEngine;
using System.Collections.Generic;

public class LineCollider : MonoBehaviour {
    public GameObject lineColliderPrefab;
    EdgeCollider2D edgeCollider2D;
    DrawLine line;
    public bool canPutCollider;

    public List<GameObject> linesColliderList = new List<GameObject>();
    List<Vector2> colliderPoints = new List<Vector2>();

    void Start() {
        line = gameObject.GetComponent<DrawLine>();
    }

    void Update() {
        if (Input.GetMouseButtonUp(0) && canPutCollider) {
            // An edge needs at least two points, so a bare click creates no collider.
            if (line.mousePoints.Count <= 1)
                return;

            GameObject myEdge = Instantiate(lineColliderPrefab, Vector3.zero,Quaternion.identity); 

            for (int i = 0; i < line.mousePoints.Count; i++) {
                colliderPoints.Add(new Vector2(line.mousePoints[i].x, line.mousePoints[i].y));
            }
            edgeCollider2D = myEdge.AddComponent<EdgeCollider2D>();
            edgeCollider2D.points = colliderPoints.ToArray();
            linesColliderList.Add(myEdge);
            // The buffer is reused for every stroke, so it is emptied after each copy.
            colliderPoints.Clear();

        }
    }

 

}
