// Stand-in for NGUI's UI2DSpriteAnimation: while enabled it steps its frames, framerate frames a second, into the UI2DSprite
// on the same object (looping unless loop is off).
using UnityEngine;

public class UI2DSpriteAnimation : MonoBehaviour
{
    public int framerate = 20;
    public bool loop = true;
    public Sprite[] frames;

    int index;
    float untilNext;
    bool stepping;

    void Update()
    {
        if (frames == null || frames.Length == 0 || framerate <= 0) return;
        if (stepping && (untilNext -= Time.deltaTime) > 1e-5f) return;
        stepping = true;
        untilNext = System.Math.Max(untilNext + 1f / framerate, 1e-4f);
        UI2DSprite sprite = GetComponent<UI2DSprite>();
        if (sprite != null) sprite.sprite2D = frames[index];
        index = index + 1 < frames.Length ? index + 1 : loop ? 0 : index;
    }
}
