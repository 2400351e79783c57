// Stand-in for the billing plug-in's late answer: runs it on the next frame, then goes.
using System;
using UnityEngine;

public class BillingAnswer : MonoBehaviour
{
    public Action answer;

    void Update()
    {
        Destroy(gameObject);
        answer();
    }
}
