using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cinemachine;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The host: plays the engine's player application. It starts the first scene, runs frames only when
/// a typed command asks for them, and answers each command with what changed for the player.
/// </summary>
public static class Program
{
    private static Dictionary<string, string> s_Seen = new Dictionary<string, string>();

    public static void Main()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        Engine.Start(Scenes.Persistent);
        Console.WriteLine("Type commands (help lists them).");
        Report(true);
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0)
            {
                continue;
            }
            Console.WriteLine("> " + line.Trim());
            string error = Run(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries));
            if (error != null)
            {
                Console.WriteLine(error);
                continue;
            }
            Report(line.Trim() == "look");
        }
        Console.WriteLine("The game has quit.");
    }

    /// <summary>
    /// Runs one command; returns what is wrong with it, or null.
    /// </summary>
    public static string Run(string[] words)
    {
        float a = 0, b = 0;
        bool numbers = words.Length < 3 || float.TryParse(words[words.Length - 2], NumberStyles.Float, CultureInfo.InvariantCulture, out a)
            && float.TryParse(words[words.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out b);
        GameObject target = words.Length > 1 ? Find(words[1]) : null;
        switch (words[0].ToLowerInvariant())
        {
            case "help":
                Console.WriteLine("wait S | click NAME | drag NAME DX DY | touch STICK DX DY | release STICK | slide NAME V | key NAME | axis NAME V | ad close | ad click | look | quit");
                return null;
            case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                Engine.Wait(seconds);
                return null;
            case "click" when target != null:
                Click(target);
                return null;
            case "drag" when target != null && words.Length == 4 && numbers:
                Drag(target, a, b);
                return null;
            case "touch" when target?.GetComponent<CreateJoystick>() != null && words.Length == 4 && numbers:
                Touch(target.GetComponent<CreateJoystick>(), a, b);
                return null;
            case "release" when target?.GetComponent<CreateJoystick>() != null:
                Engine.Run(() => target.GetComponent<CreateJoystick>().OnPointerUp(new PointerEventData()));
                Engine.Frame();
                return null;
            case "slide" when target?.GetComponent<Slider>() != null && words.Length == 3 && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float level):
                Engine.Run(() => target.GetComponent<Slider>().value = level);
                Engine.Frame();
                return null;
            case "key" when words.Length == 2:
                Engine.PressButton(words[1]);
                Engine.Frame();
                return null;
            case "axis" when words.Length == 3 && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float value):
                Engine.SetAxis(words[1], value);
                return null;
            case "ad" when words.Length == 2 && (words[1] == "close" || words[1] == "click") && Ad.Showing != null:
                if (words[1] == "close")
                {
                    Ad.Close();
                }
                else
                {
                    Ad.Click();
                }
                Engine.Frame();
                return null;
            case "ad":
                return "No ad is open; ad takes close or click.";
            case "look":
                return null;
            case "quit":
                Application.Quit();
                return null;
            default:
                return target == null && words.Length > 1 && new[] { "click", "drag", "touch", "release", "slide" }.Contains(words[0].ToLowerInvariant())
                    ? $"Nothing called '{words[1]}' is on screen."
                    : $"Unknown or mistyped command: {string.Join(' ', words)} (help lists them)";
        }
    }

    /// <summary>
    /// The active object of that name, case aside.
    /// </summary>
    public static GameObject Find(string name)
    {
        return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(o => string.Equals(o.name, name, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// A UI button is pressed; any other object gets OnMouseDown and OnMouseUp.
    /// </summary>
    public static void Click(GameObject target)
    {
        if (target.GetComponent<Button>() != null)
        {
            Engine.Run(target.GetComponent<Button>().onClick.Invoke);
        }
        else
        {
            Engine.SendMessage(target, "OnMouseDown");
            Engine.SendMessage(target, "OnMouseUp");
        }
        Engine.Frame();
    }

    /// <summary>
    /// Presses the mouse on the object at the middle of the screen and moves it by (dx, dy) over
    /// half a second, then releases it.
    /// </summary>
    public static void Drag(GameObject target, float dx, float dy)
    {
        Vector3 start = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        Engine.SetMouse(start);
        Engine.SendMessage(target, "OnMouseDown");
        for (int i = 1; i <= 30; i++)
        {
            Engine.SetMouse(start + new Vector3(dx, dy, 0) * (i / 30f));
            Engine.SendMessage(target, "OnMouseDrag");
            Engine.Frame();
        }
        Console.WriteLine("while dragging:");
        Report(false);
        Engine.SendMessage(target, "OnMouseUp");
        Engine.Frame();
    }

    /// <summary>
    /// A finger lands on the stick's area and moves by (dx, dy); it stays down until release.
    /// </summary>
    public static void Touch(CreateJoystick stick, float dx, float dy)
    {
        Vector2 press = stick.transform.position;
        Engine.Run(() => stick.OnPointerDown(new PointerEventData { position = press }));
        Engine.Frame();
        Engine.Run(() => stick.OnDrag(new PointerEventData { position = press + new Vector2(dx, dy) }));
        Engine.Frame();
    }

    #region Report
    /// <summary>
    /// Prints what the player sees and hears that changed since the last report, or all of it.
    /// </summary>
    private static void Report(bool all)
    {
        Dictionary<string, string> now = Facts();
        foreach (KeyValuePair<string, string> fact in now.Where(f => all || !s_Seen.TryGetValue(f.Key, out string old) || old != f.Value))
        {
            Console.WriteLine($"  {fact.Key}: {fact.Value}");
        }
        foreach (string gone in s_Seen.Keys.Where(k => !now.ContainsKey(k)))
        {
            Console.WriteLine($"  {gone}: gone");
        }
        s_Seen = now;
    }

    private static Dictionary<string, string> Facts()
    {
        Dictionary<string, string> facts = new Dictionary<string, string>
        {
            ["time"] = $"{Time.time:0.00} s, scale {Time.timeScale}, audio {(AudioListener.pause ? "paused" : "on")}",
        };
        IEnumerable<T> All<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectsOfType<T>();
        facts["shown"] = string.Join(", ", All<Transform>().Where(t => t.GetComponent<Button>() != null || t.GetComponent<Renderer>() != null
            || t.name.EndsWith("Panel") || t.name.EndsWith("Joystick")).Select(t => t.name));
        foreach (Text text in All<Text>().Where(t => t.enabled && t.text.Length > 0))
        {
            facts["text " + text.name] = text.text.Length > 90 ? text.text.Substring(0, 87) + "..." : text.text;
        }
        foreach (Image image in All<Image>().Where(i => i.enabled && i.color != Color.white))
        {
            facts["colour " + image.name] = image.color == Color.red ? "red" : image.color == Color.green ? "green" : $"alpha {image.color.a:0.00}";
        }
        foreach (AudioSource source in All<AudioSource>().Where(s => s.isPlaying))
        {
            facts["sound " + source.name] = $"playing, pitch {source.pitch:0.00}, volume {source.volume:0.00}, played {source.PlayCount}x";
        }
        foreach (Transform t in All<Transform>().Where(t => t.GetComponent<Rigidbody>() != null || t.GetComponent<NavMeshAgent>() != null
            || t.GetComponent<LookAtOnce>() != null || t.GetComponent<FollowPosition>() != null || t.GetComponent<Camera>() != null || t.GetComponent<VirtualJoystick>() != null))
        {
            facts["place " + t.name] = $"{t.position} facing {t.eulerAngles}";
        }
        foreach (VirtualJoystick stick in All<VirtualJoystick>())
        {
            facts["stick " + stick.name] = $"input {stick.inputVector}, knob {stick.transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition}";
        }
        foreach (Animator animator in All<Animator>().Where(x => x.enabled || x.Parameters.Count > 0))
        {
            facts["animator " + animator.name] = (animator.enabled ? "on" : "off") + string.Concat(animator.Parameters.Select(p => $", {p.Key}={p.Value}"));
        }
        foreach (CinemachineVirtualCamera camera in All<CinemachineVirtualCamera>())
        {
            facts["far clip " + camera.name] = camera.m_Lens.FarClipPlane.ToString();
        }
        foreach (Condition condition in All<Condition>())
        {
            facts["condition " + condition.name] = condition.m_Satisfied.ToString();
        }
        foreach (Slider slider in All<Slider>())
        {
            facts["slider " + slider.name] = slider.value.ToString("0.00");
        }
        if (Engine.Labels.Count > 0)
        {
            facts["label"] = string.Join(" | ", Engine.Labels);
        }
        foreach (string key in new[] { "CameraSensibility", "Vidas", "VidaRestante", "Monedas" }.Where(PlayerPrefs.HasKey))
        {
            facts["saved " + key] = key == "CameraSensibility" ? PlayerPrefs.GetFloat(key).ToString("0.00") : PlayerPrefs.GetInt(key).ToString();
        }
        if (PersistentPreferences.Instance)
        {
            facts["language"] = PersistentPreferences.Instance.CurrentLanguaje.ToString();
        }
        GoogleMobileAdsDemoScript ads = GoogleMobileAdsDemoScript.Instance;
        if (ads)
        {
            facts["ads"] = $"unit {ads.currentUnityId}, interstitial {(ads.interstitial?.IsLoaded() == true ? "loaded" : "not loaded")}"
                + $", isAdLoaded {ads.isAdLoaded}, rewarded {ads.rewarded}"
                + (Ad.Showing != null ? $", showing {Ad.Showing.GetType().Name} {Ad.Showing.UnitId} (ad close / ad click)" : "")
                + (BannerView.Shown != null ? $", banner {BannerView.Shown.UnitId} shown" : "");
        }
        return facts;
    }
    #endregion
}
