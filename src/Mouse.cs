/*
 * Moves a mouse around a loop of waypoints and makes it flee when a Player-tagged object is in
 * front of it. Start collects the waypoints once. Each FixedUpdate then advances the patrol index,
 * casts a forward ray, and steers toward either the current waypoint or a flee point picked at
 * detection time.
 */
using System.Collections.Generic;
using UnityEngine;

public class Mouse : MonoBehaviour {
    [SerializeField] private Transform m_WayPointContainer;
    private List<Transform> m_WayPoints = new List<Transform>();

    private int m_CurrentWaypointIndex;

    [SerializeField] private float m_MoveSpeed;
    [SerializeField] private float m_RotationSpeed;
    [SerializeField] private float m_CatDetecionDistance;

    [SerializeField] private AudioClip m_MiceSound;

    private bool m_CatDetected;
    private Transform m_Cat;
    private Vector3 m_TempTarget;

    private void Start() {
        AddWayPoints();
    }

    private void AddWayPoints() {

        if (m_WayPointContainer == null) {
            Debug.LogError("Waypoint continer not added");
            return;
        }

        // Iterating a Transform yields its direct children in hierarchy order, which becomes the
        // patrol order.
        foreach (Transform child in m_WayPointContainer) {
            m_WayPoints.Add(child);
        }
    }

    private void FixedUpdate() {
        if (m_WayPoints.Count > 0) {
            UpdateMouse();
        }
    }

    private void UpdateMouse() {

        // Within 0.1 units the mouse moves on to the next waypoint, wrapping from the last one
        // back to index 0.
        if(Vector3.Distance(transform.position , m_WayPoints[m_CurrentWaypointIndex].position ) <= 0.1f) {
            m_CurrentWaypointIndex++;
            if (m_CurrentWaypointIndex >= m_WayPoints.Count) {
                m_CurrentWaypointIndex = 0;
            }
        }

        RaycastHit hit;

        if (Physics.Raycast(transform.position, transform.forward, out hit, m_CatDetecionDistance)) {

            // The flag stops a new sighting from replacing the flee point until the current escape
            // ends.
            if (hit.transform.CompareTag("Player") && !m_CatDetected) {
                m_Cat = hit.transform;
                // The flee point is the cat's x plus up to 10 either way, the cat's z minus 10,
                // and the mouse's own height. For a cat at (5, 0, 20) this gives x between -5 and
                // 15 and z equal to 10.
                m_TempTarget = new Vector3(m_Cat.position.x + Random.Range(-10f, 10f), transform.position.y, m_Cat.position.z - 10);
                m_CatDetected = true;
            }
        }

        //Flying off-side implementation
        if (m_CatDetected) {
            // Coming within 1 unit of the flee point ends the escape, and patrol resumes toward
            // the current waypoint.
            if (Vector3.Distance(transform.position, m_TempTarget) <= 1) {
                m_CatDetected = false;
            }
            else {
                MoveTowardsTarget(m_TempTarget);
            }
        }
        else {
            MoveTowardsTarget(m_WayPoints[m_CurrentWaypointIndex].position);
        }
    }

    private void MoveTowardsTarget(Vector3 targetPos) {
        // This runs from FixedUpdate, so deltaTime is the fixed step. A speed of 2 at 0.02 s moves
        // 0.04 units per step.
        transform.position = Vector3.MoveTowards(transform.position, targetPos, Time.deltaTime * m_MoveSpeed);

        var direction = targetPos - transform.position;
        Quaternion lookRotation = Quaternion.LookRotation(direction);

        transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * m_RotationSpeed);
    }

    public void DestroyMouse() {

        if (m_MiceSound != null) {
            SoundManager.Instance.propsAudioSource.PlayOneShot(m_MiceSound);
        }
        Destroy(gameObject);
    }
}
