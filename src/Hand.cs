/*
 * Moves the pointer hand toward a target: HandClickMove scales the target, shows the object and
 * issues three iTween moves to its start, to the target, and back to its start.
 */
using UnityEngine;

public class Hand : MonoBehaviour {

    private SpriteRenderer m_sprite;

    private Sprite[] sprites;
    private int m_frame = 0;
    private float jgTime = 0.25f;

    private bool isDown = false;
    private int count = 0;

    private bool isClick = true;

    public void HandClickMove( Vector3 vec ) {

        // The target is scaled by 100 and lowered by 30, so (2, -3) becomes (200, -330).
        vec.x *= 100;
        vec.y *= 100;
        vec.y -= 30;

        gameObject.SetActive( true );

        Vector3 startPos = this.gameObject.transform.position;
        iTween.moveTo( gameObject , 0f , 0.25f , startPos );
        iTween.moveTo( gameObject , 0f , 1.5f , vec );
        iTween.moveTo( gameObject , 0f , 3f , startPos );
    }
}
