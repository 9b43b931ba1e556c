/*
 * Each time the object is enabled, it spawns one of the hairs prefabs at random as a child at the
 * local origin, rotated -90 degrees on X.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomHair : MonoBehaviour
{
    public List<GameObject> hairs;
    GameObject hair;

    void OnEnable()
    {
        InstanceHair();
    }

    void InstanceHair()
    {
        // The integer Random.Range excludes its max, so i runs from 0 to Count - 1.
        int i = Random.Range(0, hairs.Count);
        // Each enable replaces the hair of the one before.
        if (hair != null)
            Destroy(hair);
        hair = Instantiate(hairs[i], transform);
        hair.transform.localPosition = Vector3.zero;
        hair.transform.localEulerAngles = new Vector3(-90f, 0f, 0f);
    }
}
