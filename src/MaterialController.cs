/*
 * Each frame after updates, moves the material's red channel 0.02 up or down, reversing above 3
 * and below 0.5, then writes the color back.
 */
using UnityEngine;

public class MaterialController : MonoBehaviour
{
    public Material Material;
    private Color baseColor;
    private float multiple = 1f;

    void Start()
    {
        baseColor = Material.color;
    }

    void LateUpdate()
    {
        baseColor.r += 0.02f * multiple;

        if (baseColor.r > 3)
        {
            multiple = -1;
        }
        if (baseColor.r < 0.5)
        {
            multiple = 1;
        }

        Material.color = baseColor;
    }
}
