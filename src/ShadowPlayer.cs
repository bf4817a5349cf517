/*
 * Each frame, this moves the shadow under the player at a fixed height of 0.14. Its scale is
 * originalScale times the player's x scale.
 */
using UnityEngine;

public class ShadowPlayer : MonoBehaviour {
    public Transform player;

    public Vector3 originalScale;
    
    void Update () {
        Vector3 tempPos = player.localPosition;
        tempPos.y = 0.14f;
        transform.localPosition = tempPos;

        transform.localScale = player.localScale.x * originalScale;
    }
}
