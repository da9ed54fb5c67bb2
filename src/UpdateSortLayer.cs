/*
 * Each frame, sets the sprite's sorting order from a transform's local y, so lower objects draw in
 * front.
 */
using UnityEngine;

public class UpdateSortLayer : MonoBehaviour
{
    public Transform positionToCalculate;
    public int yOffset;

    SpriteRenderer sprite;
    void Start()
    {
        sprite = GetComponent<SpriteRenderer>();
    }

    
    void Update()
    {
        // For example, y 2.7 truncates to 2, and an offset of 5 gives 1003.
        sprite.sortingOrder = 1000 - (int)positionToCalculate.localPosition.y + yOffset;
    }
}
