/*
 * Swaps its SpriteRenderer's sprite when ThemeManager announces a theme change. Awake overwrites
 * theme1Sprite with the sprite the renderer already shows. Start subscribes through the static
 * instance, so ThemeManager's Awake must have run first. OnDestroy unsubscribes so the delegate
 * stops calling this object once it is destroyed.
 */
using UnityEngine;

public class ThemeSpriteChanger : MonoBehaviour 
{
        public Sprite theme1Sprite;
        public Sprite theme2Sprite;
        private SpriteRenderer spriteRenderer;

        private void Awake () {
                spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
                theme1Sprite = spriteRenderer.sprite;
        }

        private void Start () {
                ThemeManager.themeManagerInstance.ChangeThemeEvent += ChangeSprite;
        }

        public void ChangeSprite (ThemeManager.Themes themeToChange) {
                // A theme with no case here leaves the sprite unchanged.
                switch (themeToChange) {
                        case ThemeManager.Themes.theme1:
                                spriteRenderer.sprite = theme1Sprite;
                        break;
                
                        case ThemeManager.Themes.theme2:
                                spriteRenderer.sprite = theme2Sprite;
                        break;
                }
        }

        private void OnDestroy () {
                ThemeManager.themeManagerInstance.ChangeThemeEvent -= ChangeSprite;
        }
}
