/*
 * Records, for each model, the other "Model" objects whose trigger colliders currently overlap it,
 * keyed by name; FingerTouch and ConfirmReduce read collisionMap to find contacts.
 */
using UnityEngine;
using System.Collections.Generic;
public class GetCollision : MonoBehaviour
{
    public Dictionary<string, GameObject> collisionMap;
    void Start()
    {
        // The map exists only once Start has run.
        collisionMap = new Dictionary<string, GameObject>();
    }
    void OnTriggerEnter(Collider other)
    {
        // Only colliders whose names start with "Model" are tracked.
        if (other.gameObject.name.StartsWith("Model"))
        {
            // Entries are keyed by name, so two overlapping objects with the same name share one
            // entry.
            if (!collisionMap.ContainsKey(other.name))
            {
                collisionMap.Add(other.name, other.gameObject);
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name.StartsWith("Model"))
        {
            if (collisionMap.ContainsKey(other.name))
            {
                collisionMap.Remove(other.name);
            }
        }
    }
}
