using System.Collections.Generic;
using UnityEngine;

public class RandomHair : MonoBehaviour
{
    public List<GameObject> hairs;

    void OnEnable()
    {
        InstanceHair();
    }

    void InstanceHair()
    {
        // Picks one hair prefab uniformly; an empty list makes the index fail, so at least one
        // entry is required.
        int i = Random.Range(0, hairs.Count);
        var g = Instantiate<GameObject>(hairs[i], transform);
        g.transform.localPosition = Vector3.zero;
        // Each enable adds another instance; earlier ones are never destroyed here.
        g.transform.localEulerAngles = new Vector3(-90f, 0f, 0f);
    }
}
