using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using EduUtils.Visual;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The typed commands of the console host: click, hover, wait, show, load and quit. Game time runs only
/// through them: a click or hover runs a short while after the pointer acts, wait runs longer.
/// </summary>
public static class Shell
{
    public const float ActTime = 0.1f;

    /// <summary>Runs one command; false once the user quits.</summary>
    public static bool Execute(string line)
    {
        var words = line.Trim().Split(' ', 2, System.StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return true;
        var arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "click":
            case "hover":
                var target = Find(arg);
                if (target == null)
                    Host.Log.WriteLine("no active object '" + arg + "'");
                else if (words[0] == "hover")
                    Hover(target);
                else
                    Click(target);
                break;
            case "wait":
                Host.Run(float.Parse(arg, CultureInfo.InvariantCulture));
                break;
            case "show":
                Show();
                break;
            case "load":
                SceneManager.LoadScene(arg);
                Host.Run(ActTime);
                break;
            case "quit":
                return false;
            default:
                Host.Log.WriteLine("commands: click <object>, hover <object>, wait <seconds>, show, load <scene>, quit");
                break;
        }
        return true;
    }

    /// <summary>The active objects, in the order and with the numbers that show lists.</summary>
    public static List<GameObject> Listed()
    {
        return Host.SceneObjects().Where(go => go.activeInHierarchy).ToList();
    }

    /// <summary>An object by its number in show, or by name: the first clickable one of that name.</summary>
    public static GameObject Find(string key)
    {
        var listed = Listed();
        if (int.TryParse(key, out var n))
            return n >= 0 && n < listed.Count ? listed[n] : null;
        var named = listed.Where(go => go.name == key).ToList();
        return named.FirstOrDefault(Clickable) ?? named.FirstOrDefault();
    }

    static bool Clickable(GameObject go)
    {
        var collider = go.GetComponent<Collider2D>();
        return go.GetComponent<Button>() != null || (collider != null && collider.enabled);
    }

    public static void Hover(GameObject target)
    {
        Host.SetPointer(Point(target));
        Host.Run(ActTime);
    }

    /// <summary>A UI button is clicked through its event; anything else by pressing and releasing the pointer over it.</summary>
    public static void Click(GameObject target)
    {
        var button = target.GetComponent<Button>();
        if (button != null)
            button.onClick.Invoke();
        else
        {
            Host.SetPointer(Point(target));
            Host.PointerDown();
            Host.Step();
            Host.PointerUp();
        }
        Host.Run(ActTime);
    }

    static Vector3 Point(GameObject target)
    {
        var collider = target.GetComponent<Collider2D>();
        return collider != null ? collider.bounds.center : target.transform.position;
    }

    public static void Show()
    {
        var listed = Listed();
        for (int i = 0; i < listed.Count; i++)
            Host.Log.WriteLine(Describe(listed[i], i));
    }

    static string Describe(GameObject go, int number)
    {
        var text = new StringBuilder();
        for (var t = go.transform.parent; t != null; t = t.parent)
            text.Append("  ");
        var p = go.transform.position;
        text.AppendFormat(CultureInfo.InvariantCulture, "[{0}] {1} ({2:0.##}, {3:0.##})", number, go.name, p.x, p.y);
        var angle = go.transform.eulerAngles.z;
        if (Mathf.Abs(angle) > 0.01f)
            text.AppendFormat(CultureInfo.InvariantCulture, " rot={0:0.#}", angle);
        var sequence = go.GetComponent<ObjectSequence>();
        if (sequence != null && sequence.CurrentChild != null)
            text.Append(" showing=" + sequence.CurrentChild.name);
        var sprite = go.GetComponent<SpriteRenderer>();
        if (sprite != null && sprite.color != Color.white)
            text.AppendFormat(CultureInfo.InvariantCulture, " color=({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", sprite.color.r, sprite.color.g, sprite.color.b, sprite.color.a);
        if (sprite != null && sprite.material != null && sprite.material.name != "Sprites-Default")
            text.Append(" material=" + sprite.material.name);
        if (Clickable(go))
            text.Append(" *");
        return text.ToString();
    }
}
