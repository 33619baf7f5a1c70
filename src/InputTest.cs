/*
 * Each frame, aims the object's forward axis along JabInput.Tilt and logs the result.
 */
using UnityEngine;
using Color3;

public class InputTest : JabJect 
{

    protected void Update ()
    {
        transform.forward = JabInput.Tilt;
        print (transform.forward);
    }
}
