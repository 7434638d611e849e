/*
 * Drives the game from standard input as a text console. Main loads saved preferences, registers
 * the scenes and starts scene 0, then hands each non-blank line not starting with # to Run and
 * prints Status after it. Run turns one command into an Engine call, a message sent to a found
 * object, or printed text, and returns an error string or null. Status, look and click share the
 * same layer tests: Shown decides whether an interface layer is visible, and Blocked reuses it to
 * refuse clicks a player could not make. Preferences are saved once, when input ends or quit is
 * read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The console host: plays the engine's part. It loads the menu, then reads one command a line and
/// prints a status line after each.
/// </summary>
public static class Program
{
    /// <summary>
    /// Returned both for an empty command and after an unknown one.
    /// </summary>
    const string Help = "commands: wait SECONDS | click NAME | look [NAME] | touch 0|1 down|up | hit X Y | enter NAME | exit NAME | key escape | prefs | quit";

    /// <summary>The interface layers the status line reports; a layer is shown when active and moving
    /// or in place at its local origin.</summary>
    static readonly string[] Layers = { "LoadingScreen", "MainMenuPanel", "LevelsPanel", "TutorialPanel", "StatsBar", "OptionsMenu",
                                        "EndLevelMenu", "AvoidDeathMenu", "InterfaceAd", "InterfaceAdDone" };

    public static void Main()
    {
        Engine.LoadPrefs("PlayerPrefs.txt");
        // The scenes must be registered before Engine.Start can load scene 0 by index; index 0 is
        // the menu, the first scene Scenes.Register adds.
        Scenes.Register();
        Engine.Start(0);
        Console.WriteLine(Status());
        string line;
        // Reading stops at end of input as well as at quit, and either way falls through to the
        // save below.
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are skipped without a status line, so a script
            // file can carry comments.
            if (line.Length == 0 || line.StartsWith("#")) continue;
            if (line == "quit") break;
            string error = Run(line);
            if (error != null) Console.WriteLine(error);
            // A status line follows every command, whether it failed or not.
            Console.WriteLine(Status());
        }
        PlayerPrefs.Save(); // as the engine does when the game closes
    }

    /// <summary>Carries out one command; returns a message when it cannot.</summary>
    public static string Run(string line)
    {
        // Run trims again because it is public and can be called without Main's trimming.
        line = line.Trim();
        string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return Help;
        // rest keeps everything after the command word with its inner spaces, so names with spaces
        // work: 'click Main Button' gives rest 'Main Button'.
        string rest = line.Substring(words[0].Length).Trim();
        float x, y;
        GameObject target;
        switch (words[0])
        {
            case "wait":
                // wait takes exactly one finite, non-negative number: 'wait 0.5' runs the engine
                // half a second, while 'wait -1' or 'wait 1 2' print the usage.
                if (words.Length != 2 || !Number(words[1], out x) || x < 0) return "usage: wait SECONDS";
                Engine.Run(x);
                return null;
            case "click":
                if (rest.Length == 0) return "usage: click NAME";
                // Pending starts run before the lookup, so an object built this frame is seen in
                // the state its Start leaves, such as the options menu that deactivates itself;
                // GameObject.Find returns only active objects.
                Engine.RunPendingStarts();
                target = GameObject.Find(rest);
                if (!target) return "no active object named '" + rest + "'";
                // A found object can still be out of a finger's reach; Blocked names the reason,
                // and OnClick is sent only when it returns null.
                string blocked = Blocked(target);
                if (blocked != null) return "'" + rest + "' cannot be clicked: " + blocked;
                target.SendMessage("OnClick");
                return null;
            case "look":
                Engine.RunPendingStarts();
                if (rest.Length == 0)
                {
                    // With no name, each shown layer is listed with what its active children draw.
                    foreach (GameObject layer in ShownLayers()) Console.WriteLine(layer.name + ":" + Drawn(layer));
                    return null;
                }
                target = GameObject.Find(rest);
                if (!target) return "no active object named '" + rest + "'";
                Console.WriteLine(Look(target));
                return null;
            case "touch":
                if (words.Length != 3 || (words[1] != "0" && words[1] != "1") || (words[2] != "down" && words[2] != "up"))
                    return "usage: touch 0|1 down|up";
                // words[1][0] - '0' turns the checked character '0' or '1' into touch index 0 or
                // 1.
                if (words[2] == "down") EasyTouch.RaiseTouchStart(words[1][0] - '0');
                else EasyTouch.RaiseTouchUp(words[1][0] - '0');
                return null;
            case "hit":
                if (words.Length != 3 || !Number(words[1], out x) || !Number(words[2], out y)) return "usage: hit X Y";
                GameObject wall = GameObject.FindGameObjectWithTag("Wall");
                // Both a ball tagged Ball and some object tagged Wall must exist, so this fails in
                // the menu scene.
                if (!Ball() || !wall) return "no ball and wall in this scene";
                // The contact point is the given X Y; a level's ball starts kinematic, so hit is
                // refused until it has been let fall.
                if (!Engine.Collide(Ball(), wall, new Vector2(x, y))) return "no contact: the ball is kinematic or a trigger";
                return null;
            case "enter":
            case "exit":
                if (rest.Length == 0) return "usage: " + words[0] + " NAME";
                target = GameObject.Find(rest);
                // The target must be active and carry a Collider2D.
                if (!target || !target.GetComponent<Collider2D>()) return "no active trigger named '" + rest + "'";
                if (!Ball()) return "no ball in this scene";
                // enter and exit pair up per trigger: a second enter without an exit, or an exit
                // without an enter, returns a message instead.
                if (words[0] == "enter" && !Engine.TriggerEnter(target, Ball())) return "the ball is already inside '" + rest + "'";
                if (words[0] == "exit" && !Engine.TriggerExit(target, Ball())) return "the ball is not inside '" + rest + "'";
                return null;
            case "key":
                if (rest != "escape") return "usage: key escape";
                Engine.PressKey(KeyCode.Escape);
                return null;
            case "prefs":
                Console.Write(PlayerPrefs.Text());
                return null;
            default:
                return "unknown command '" + words[0] + "'; " + Help;
        }
    }

    static bool Number(string text, out float value)
    {
        // The invariant culture makes '0.5' read the same in every locale, and NaN and infinities
        // are refused, so wait and hit only get finite values.
        return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) && !float.IsNaN(value) && !float.IsInfinity(value);
    }

    /// <summary>The level's ball (tagged Ball; the menu's art ball is not).</summary>
    static GameObject Ball() { return GameObject.FindGameObjectWithTag("Ball"); }

    /// <summary>Scene, time, time scale, the ball, its lives, stars and deaths, its benders, and
    /// the interface layers shown.</summary>
    public static string Status()
    {
        StringBuilder s = new StringBuilder();
        // '0.##' drops trailing zeros, so a time scale of 1 prints as 1 and 0.5 as 0.5, while the
        // time always keeps two decimals, e.g. 3.00.
        s.AppendFormat(CultureInfo.InvariantCulture, "scene {0} | t {1:0.00} | scale {2:0.##}", Application.loadedLevel, Time.time, Time.timeScale);
        GameObject ball = Ball();
        // Only a ball carrying BallLife adds the ball fields; the menu's art ball has no Ball tag,
        // so the menu's status goes straight to the layers.
        BallLife life = ball ? ball.GetComponent<BallLife>() : null;
        if (life)
        {
            Rigidbody2D body = ball.GetComponent<Rigidbody2D>();
            ConnectionReceiver link = ball.GetComponent<ConnectionReceiver>();
            s.AppendFormat(CultureInfo.InvariantCulture, " | ball ({0:0.00}, {1:0.00}) v ({2:0.00}, {3:0.00})", ball.transform.position.x, ball.transform.position.y,
                           body.velocity.x, body.velocity.y);
            s.AppendFormat(" | lives {0} stars {1} deaths {2}", life.currentLife, life.numberOfStarsCurrent, life.numberOfDeaths);
            // Name prints '-' for a missing bender.
            s.AppendFormat(" | bender {0}, {1}, {2}", Name(link.baseBender), Name(link.secondaryBender), link.stillAttached ? "attached" : "free");
        }
        s.Append(" | shown:");
        // A layer in place without panel children appends an empty suffix and shows by name alone;
        // the levels panel adds its visible panel, e.g. ' LevelsPanel[Panel_1]'.
        foreach (GameObject go in ShownLayers()) s.Append(" " + go.name + Shown(go));
        return s.ToString();
    }

    /// <summary>
    /// Layers come in Engine.Objects order; the name must match an entry of Layers exactly, and an
    /// in-place layer's empty suffix still counts as shown.
    /// </summary>
    static IEnumerable<GameObject> ShownLayers() { return Engine.Objects.Where(o => Layers.Contains(o.name) && Shown(o) != null); }

    /// <summary>"(moving)" for a layer that moves, its panel for one in place, null when it is off the
    /// screen.</summary>
    static string Shown(GameObject layer)
    {
        // An inactive layer is hidden whatever its position.
        if (!layer.activeInHierarchy) return null;
        UITweener tween = layer.GetComponent<UITweener>();
        // An enabled tween means the layer is sliding or fading, and it counts as shown even
        // halfway.
        if (tween && tween.enabled) return "(moving)";
        // Only a local position of exactly zero counts as in place; the 1000-unit offsets the
        // scene builder parks menus at, or any other position, count as off screen.
        return layer.transform.localPosition == Vector3.zero ? Panel(layer) : null;
    }

    /// <summary>Why a finger could not reach the object, or null: its collider is off, a parent's
    /// enabled collider lies in front of it, or its interface layer is off the screen.</summary>
    static string Blocked(GameObject target)
    {
        // An object without a collider passes this first check.
        if (target.collider && !target.collider.enabled) return "its collider is off";
        // Only parents are walked here: a panel whose collider is disabled, as the levels panel's
        // is when built, lets its buttons through, while an enabled one blocks them.
        for (Transform parent = target.transform.parent; parent != null; parent = parent.parent)
            if (parent.collider && parent.collider.enabled) return "'" + parent.name + "' lies in front of it";
        // This walk starts at the target itself, so clicking an off-screen layer is refused as
        // well as clicking inside one.
        for (Transform t = target.transform; t != null; t = t.parent)
            if (Layers.Contains(t.name) && Shown(t.gameObject) == null) return "its layer '" + t.name + "' is off the screen";
        return null;
    }

    /// <summary>What the active objects under a layer draw, in order: labels' text and sprites' art.</summary>
    static string Drawn(GameObject layer)
    {
        StringBuilder s = new StringBuilder();
        foreach (Transform child in layer.transform)
        {
            // An inactive child is skipped along with its whole subtree, since the recursion comes
            // after this check.
            if (!child.gameObject.activeSelf) continue;
            UILabel label = child.GetComponent<UILabel>();
            UI2DSprite sprite = child.GetComponent<UI2DSprite>();
            // A child with both an enabled label and an enabled sprite adds both, label first,
            // then its own children's output.
            if (label && label.enabled) s.Append(" " + child.name + " \"" + label.text + "\"");
            if (sprite && sprite.enabled && sprite.sprite2D) s.Append(" " + child.name + ":" + sprite.sprite2D.name);
            s.Append(Drawn(child.gameObject));
        }
        return s.ToString();
    }

    /// <summary>Position, rotation, scale and what the object's components draw.</summary>
    static string Look(GameObject go)
    {
        Transform t = go.transform;
        StringBuilder s = new StringBuilder();
        // World position, but z rotation only and local x and y scale.
        s.AppendFormat(CultureInfo.InvariantCulture, "{0} at ({1:0.00}, {2:0.00}) rotation {3:0.#} scale ({4:0.##}, {5:0.##})", go.name,
                       t.position.x, t.position.y, t.eulerAngles.z, t.localScale.x, t.localScale.y);
        SpriteRenderer renderer = go.GetComponent<SpriteRenderer>();
        if (renderer) s.AppendFormat(CultureInfo.InvariantCulture, " | sprite {0} alpha {1:0.##}{2}", Art(renderer.sprite), renderer.color.a, renderer.enabled ? "" : " (off)");
        UI2DSprite sprite = go.GetComponent<UI2DSprite>();
        if (sprite) s.Append(" | sprite " + Art(sprite.sprite2D) + (sprite.enabled ? "" : " (off)"));
        UILabel label = go.GetComponent<UILabel>();
        if (label) s.Append(" | label \"" + label.text + "\"");
        LineRenderer line = go.GetComponent<LineRenderer>();
        // The point count is reported only while the line renderer is enabled.
        if (line) s.Append(" | line " + (line.enabled ? "on, " + line.positions.Length + " points" : "off"));
        return s.ToString();
    }

    static string Art(Sprite sprite) { return sprite ? sprite.name : "none"; }

    static string Name(Component c) { return c ? c.name : "-"; }

    /// <summary>For the levels panel, the panel of level buttons shown.</summary>
    static string Panel(GameObject go)
    {
        // The first active Panel_ child wins; a layer without one gets an empty string, which
        // Shown still treats as in place.
        foreach (Transform child in go.transform)
            if (child.name.StartsWith("Panel_") && child.gameObject.activeSelf) return "[" + child.name + "]";
        return "";
    }
}
