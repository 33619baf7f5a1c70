/*
 * At start, gives the renderer one material picked at random from Materials.
 */
using UnityEngine;

public class RandomMaterialAssign : JabJect
{
    public Material[] Materials;

    private void Start()
    {
        renderer.material = Materials[Random.RandomRange(0, Materials.Length)];
    }
}
