/*
 * Swaps a UITexture between lock and unlock textures, records which one is set, and shows or hides
 * the button's GameObject.
 */
using UnityEngine;

public class PictureLockButton :MonoBehaviour
{
    public UITexture lockSprite;
    public Texture2D unlockTexture;
    public Texture2D lockTexture;

    /// <summary>
    /// Starts false, while the sprite keeps its prior texture until Lock or UnLock runs.
    /// </summary>
    bool _isLock;

    public bool IsLock
    {
        get
        {
            return _isLock;
        }
    }

    public void Lock()
    {
        lockSprite.mainTexture = lockTexture;
        _isLock = true;
    }
    public void UnLock()
    {
        lockSprite.mainTexture = unlockTexture;
        _isLock = false;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }
}
