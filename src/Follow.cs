/*
 * Moves this object to the target's position every frame; rotation is left alone.
 */
using UnityEngine;

public class Follow : MonoBehaviour {
    public Transform target;

    void Update() {
        transform.position = target.position;
    }
}
