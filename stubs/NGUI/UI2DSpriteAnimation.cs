// Stand-in for NGUI's UI2DSpriteAnimation: while enabled it steps its frames, 20 a second, round and round, into the
// UI2DSprite on the same object.
using UnityEngine;

public class UI2DSpriteAnimation : MonoBehaviour
{
    const int framerate = 20;
    public Sprite[] frames;

    int index;
    float untilNext;
    bool stepping;

    void Update()
    {
        if (frames == null || frames.Length == 0) return;
        if (stepping && (untilNext -= Time.deltaTime) > 1e-5f) return;
        stepping = true;
        untilNext = System.Math.Max(untilNext + 1f / framerate, 1e-4f);
        UI2DSprite sprite = GetComponent<UI2DSprite>();
        if (sprite != null) sprite.sprite2D = frames[index];
        index = (index + 1) % frames.Length;
    }
}
