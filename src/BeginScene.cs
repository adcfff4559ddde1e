using UnityEngine;

/// <summary>
/// Title scene. IsPlay is true while the music is on.
/// </summary>
public class BeginScene : MonoBehaviour {

    public static bool IsPlay = true;
}
