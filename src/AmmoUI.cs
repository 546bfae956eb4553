/*
 * Draws an ammo count as a row of image segments, each lit when its index is below the count.
 */
using UnityEngine;
using UnityEngine.UI;

public class AmmoUI : MonoBehaviour
{
    public Image[] segments;

    public Color fullColor = Color.cyan;
    public Color emptyColor = Color.black;

    private int maxAmmo;

    public void Init(int max)
    {
        maxAmmo = max;
        SetAmmo(maxAmmo);
    }

    public void SetAmmo(int current)
    {
        for (int i = 0; i < segments.Length; i++)
        {
            // With 5 segments and 3 ammo, segments 0–2 turn full and 3–4 empty.
            segments[i].color = i < current ? fullColor : emptyColor;
        }
    }
}
