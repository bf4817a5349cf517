/*
 * Passes a rotation index unchanged to the assigned PlayerController's direct-rotation method.
 */
using UnityEngine;

public class InputController : MonoBehaviour
{
    public PlayerController playerController;
    
    void Update()
    {
        
    }

    public void RunRotation(int rotIndex)
    {
        playerController.MovementRotationDirect(rotIndex);
    }
}
