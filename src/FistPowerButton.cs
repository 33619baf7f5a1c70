/*
 * An empty component whose Start and Update do nothing.
 */
using UnityEngine;

public class FistPowerButton : MonoBehaviour
{
    void Start()
    {
 
    }

    void Update()
    {
    }
}
