/*
 * Holds the current theme and broadcasts changes through a delegate, with Awake storing the
 * instance in a static field for subscribers. ChangeTheme moves to the smallest enum value greater
 * than the current one. When none exists, DefaultIfEmpty yields default(Themes), which is theme1,
 * so the order is theme1, theme2, theme1 again.
 */
using UnityEngine;
using System.Linq;

public class ThemeManager : MonoBehaviour 
{
        public delegate void ThemeChanger(Themes _theme);
        
        public enum Themes
        {
                theme1,
                theme2
        }
        
        private Themes theme;
        
        public static ThemeManager themeManagerInstance;
        
        public ThemeChanger ChangeThemeEvent;
        
        private void Awake () {
                themeManagerInstance = this;
        }
        
        public Themes GetNextTheme (Themes value)
        {
                return System.Enum.GetValues(typeof (Themes))
                        .Cast<Themes>()
                        .Where (val => val > value)
                        .OrderBy (val => val)
                        .DefaultIfEmpty()
                        .First ();
        }
        
        public void ChangeTheme () {
                theme = GetNextTheme(theme);
                // With no subscribers the delegate is null, so it is invoked only when set.
                if (ChangeThemeEvent != null) ChangeThemeEvent(theme);
        }
}
