/*
 * Pulses the sprite's alpha between 0.2 and 1.0 along a sine of elapsed time.
 */
using UnityEngine;

public class SunShinessScript : MonoBehaviour {

    void Update() {
        Color tempCol = GetComponent<SpriteRenderer>().color;
        tempCol.a = 0.6f + 0.4f * Mathf.Sin(1 * Time.time);
        GetComponent<SpriteRenderer>().color = tempCol;
    }
}
