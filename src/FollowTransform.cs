/*
 * Each frame moves this object onto a target transform's position, and optionally matches its
 * facing.
 */
using System;
using UnityEngine;

[Serializable]
public class FollowTransform : MonoBehaviour
{
    public Transform targetTransform;
    public bool faceForward;
    Transform thisTransform;

    public virtual void Start()
    {
        // Cached once here; Update needs Start to have run and targetTransform to be set.
        thisTransform = transform;
    }

    public virtual void Update()
    {
        thisTransform.position = targetTransform.position;

        if (faceForward)
            thisTransform.forward = targetTransform.forward;
    }

    public virtual void Main()
    {
    }
}
