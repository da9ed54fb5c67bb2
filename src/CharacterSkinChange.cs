/*
 * Each frame after animation, swaps the renderer's sprite for the matching frame of another skin
 * loaded from Resources, so one animation can drive several skins.
 */
using UnityEngine;

/*
 * Change skin of npc variation  
 */
public class CharacterSkinChange : MonoBehaviour
{
    public string characterFolder = "Enemy";
    public bool special;
    public string spritePrefix;

    SpriteRenderer sprite;

	void Start ()
    {
        sprite = GetComponent<SpriteRenderer>();
	}

	private void LateUpdate()
	{
        if (sprite.sprite == null)
            return;

        // For example, frame "Guard_walk3" with prefix "Bandit" loads
        // "Textures/Characters/Enemy/Bandit_walk3"; special skins use the Other folder with no
        // underscore.
        var nameParts = sprite.sprite.name.Split('_');

        if (nameParts.Length > 1)
        {
            string frameName = nameParts[1];
            string replaceSprite = spritePrefix + "_" + frameName;

            if (!special)
            {
                if (replaceSprite != sprite.name)
                    sprite.sprite = Resources.Load<Sprite>("Textures/Characters/" + characterFolder + "/" + spritePrefix + "_" + frameName);
            }
            else
            {
                if (replaceSprite != sprite.name)
                    sprite.sprite = Resources.Load<Sprite>("Textures/Characters/Other/" + spritePrefix + frameName);
            }
        }
	}
}
