/*
 * Animates one shop character while it is the focused one, either bobbing up and down around its
 * start height or spinning, and snaps it back to rest when focus moves away. Its index comes from
 * its parent's name and is compared with GameDataSingleton.FocusedCharacter each frame.
 */
using UnityEngine;

public class ShopCharacterMovement : MonoBehaviour
{
    public float maxDisplacement;

    public float speedDisplacement;

    public float speedRotation;

    private int characterIndex;

    public bool rotate;

    private Transform myTr;
    private float startYPos;
    private bool movingUp;
    

    private void Awake()
    {
        myTr = GetComponent<Transform>();
        startYPos = myTr.localPosition.y;
        movingUp = false;

        GetCharacterIndex();
    }

    private void Update()
    {
        if (GameDataSingleton.GetInstance.FocusedCharacter == characterIndex)
        {
            if(!rotate)
                MoveCharacter();
            else
                RotateCharacter();
        }
        else
        {
            // With rotate on, this reset runs every frame while the character is unfocused,
            // clearing any spin.
            if (myTr.localPosition.y != startYPos || rotate)
            {
                myTr.localPosition = new Vector3(myTr.localPosition.x, startYPos, myTr.localPosition.z);
                myTr.localRotation = Quaternion.identity;
            }
        }
    }

    private void RotateCharacter()
    {
        myTr.Rotate(-Vector3.forward * speedRotation * Time.deltaTime);
    }

    private void MoveCharacter()
    {
        // Bounces between startYPos ± maxDisplacement: the character moves until it passes a
        // limit, then movingUp flips.
        if (movingUp)
        {
            if (myTr.localPosition.y < startYPos + maxDisplacement)
            {
                myTr.Translate(Vector2.up * speedDisplacement * Time.deltaTime);
            }
            else
            {
                movingUp = false;
            }
        }
        else
        {
            if (myTr.localPosition.y > startYPos - maxDisplacement)
            {
                myTr.Translate(-Vector2.up * speedDisplacement * Time.deltaTime);
            }
            else
            {
                movingUp = true;
            }
        }
    }

    private void GetCharacterIndex()
    {
        // Takes the second space-separated word of the parent's name, so "Char 3" gives 3; a name
        // without such a numeric word throws.
        characterIndex = int.Parse(myTr.parent.name.Split(' ')[1]);
    }
}
