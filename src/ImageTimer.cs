using System;
using UnityEngine;

/// <summary>
/// One slide of DiaporamaFade: the image and how many seconds it stays.
/// </summary>
[Serializable]
public class ImageTimer
{
    public Texture2D image;
    public float duration;
}
