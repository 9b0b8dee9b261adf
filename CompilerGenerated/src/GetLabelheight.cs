/*
 * Defines a MonoBehaviour whose Start, Update and Main methods are empty.
 */
using System;
using System.Runtime;
using UnityEngine;

[Serializable]
public class GetLabelheight : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
