/*
 * Base for banners that start hidden in Awake; subclasses decide availability and action.
 */
using UnityEngine;

public abstract class Banner : MonoBehaviour
{
    public abstract bool CheckIfIsAvailable();
    public abstract void BannerAction();

    protected virtual void Awake()
    {
        gameObject.SetActive(false);
    }
}
