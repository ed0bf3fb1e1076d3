using UnityEngine;

/// <summary>
/// Pairs an object with its size script. As a struct, it is copied on assignment.
/// </summary>
public struct BackgroundContainter
{
    public GameObject gameObject;
    public BackgroundSizeScript backgroundSizeScript;

}//END BackgroundContainter struct
