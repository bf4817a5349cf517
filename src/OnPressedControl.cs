/*
 * While the widget is held, this calls RunRotation on inputController with its index every frame
 * and runs a press timer up; otherwise the timer runs back down. The timer is clamped to
 * maxTimePressed and, through animPressed, drives the widget's shrink and opacity. OnPress stores
 * the held state, and enabling or disabling resets the timer and visuals.
 */
using UnityEngine;

public class OnPressedControl : MonoBehaviour {
    public InputController inputController;
    public int index;

    private bool isPressed;

    private float timePressed;
    public float maxTimePressed;
    public AnimationCurve animPressed;

    public float maxScaleVar;
    public float maxOpaVar;

    void Update() {
        if (isPressed) {
            timePressed += Time.deltaTime;
            inputController.RunRotation(index);
        }
        else {
            timePressed -= Time.deltaTime;
        }

        timePressed = Mathf.Clamp(timePressed, 0, maxTimePressed);

        // The curve value v sets scale to 1 - maxScaleVar*v and alpha to 1 - maxOpaVar +
        // maxOpaVar*v. With maxScaleVar 0.1 and v = 1, the scale is 0.9 and the alpha is 1.
        transform.localScale = (1 - maxScaleVar * animPressed.Evaluate(timePressed / maxTimePressed)) * Vector3.one;
        GetComponent<UIWidget>().alpha = 1 - maxOpaVar + maxOpaVar * animPressed.Evaluate(timePressed / maxTimePressed);
    }

    void OnPress(bool isPressed) {
        this.isPressed = isPressed;
    }

    void OnEnable() {
        timePressed = 0;
        transform.localScale = Vector3.one;
        GetComponent<UIWidget>().alpha = 1 - maxOpaVar;
    }

    void OnDisable() {
        isPressed = false;
        timePressed = 0;
        transform.localScale = Vector3.one;
        GetComponent<UIWidget>().alpha = 1 - maxOpaVar;
    }

}
