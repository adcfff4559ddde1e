using UnityEngine;

/// <summary>
/// Base of the scene's button handlers.
/// </summary>
public class ButtonEvent : MonoBehaviour {
}
