/*
 * Sets a UISprite's name from a key plus the current language, and registers with LanguageManager
 * on Awake and unregisters on destroy. When SpriteTransition is set, it also copies the name to
 * the normal sprite of a UIButton, on this object or its parent depending on tp.
 */
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class UISpriteLanguage : MonoBehaviour {
    /// <summary>
    /// the key of the words
    /// </summary>
    public string source = string.Empty;

    public bool SpriteTransition;

    public TransitionPosition tp;

    private UISprite sprite;


    void Awake()
    {
        sprite = this.GetComponent<UISprite>();
        if (null == sprite)
        {
            return;
        }
        LanguageManager.Instance.AddSprite(this);
        ChangeTheSprite();
    }

    void OnDestroy()
    {
        LanguageManager.Instance.RemoveSprite(this);
    }

    /// <summary>
    /// change the sprite
    /// </summary>
    public void ChangeTheSprite()
    {
        // The name is source, an underscore and the language's string form: source btn with
        // language en gives btn_en.
        sprite.spriteName = source + "_" + LanguageManager.Instance.CurrentLanguage;

        if (SpriteTransition)
        {
            UIButton button = null;
            if (tp == TransitionPosition.Button)
            {
                button = this.GetComponent<UIButton>();
                if (null == button)
                {
                    return;
                }
                button.normalSprite = sprite.spriteName;
            }
            else
            {
                button = this.transform.parent.GetComponent<UIButton>();
                if (null == button)
                {
                    return;
                }
                button.normalSprite = sprite.spriteName;
            }
        }

    }
}
