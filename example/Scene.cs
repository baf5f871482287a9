// The host's part of the engine: builds the scene "AutoMove" as the editor would have it, runs Awake then
// Start on its behaviours, lets game time pass and carries out the scene loads that the code asks for.
using System;
using System.Reflection;
using Game;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Scene
{
    public const string Name = "AutoMove";

    /// <summary>
    /// Makes a fresh scene. It first clears every object left from before, then fills GameManager's
    /// fields the way the editor would and adds the other managers and the player. Only then does
    /// it run Awake on every active behaviour, and then Start, so each Awake has set its singleton
    /// before any Start runs.
    /// </summary>
    public static void Build()
    {
        // Carry also clears any pending load request; the scene name it returns is ignored here.
        SceneManager.Carry();

        GameManager gm = new GameObject("GameManager").AddComponent<GameManager>();
        // Each public instance field of type GameObject or a Component type gets a new object
        // named after the field. Static fields and uPlayer are skipped, and fields of other types
        // keep their defaults.
        foreach (FieldInfo field in typeof(GameManager).GetFields())
        {
            if (field.Name == "uPlayer" || field.IsStatic)
            {
                continue;
            }
            if (field.FieldType == typeof(GameObject))
            {
                field.SetValue(gm, new GameObject(field.Name));
            }
            else if (typeof(Component).IsAssignableFrom(field.FieldType))
            {
                field.SetValue(gm, new GameObject(field.Name).AddComponent(field.FieldType));
            }
        }
        // The tweens go onto the objects that the field loop gave the sprites and labels, so these
        // lines must come after it.
        gm.uigoldSprite.gameObject.AddComponent<TweenScale>();
        gm.uisoulgemSprite.gameObject.AddComponent<TweenScale>();
        gm.uisyngemSprite.gameObject.AddComponent<TweenScale>();
        gm.goldLabel.gameObject.AddComponent<TweenColor>();
        gm.soulgemLabel.gameObject.AddComponent<TweenColor>();
        gm.syngemLabel.gameObject.AddComponent<TweenColor>();
        gm.loadingObj.AddComponent<LoadingSceneDemo>();
        // Inactive, so FindObjectsOfType leaves it and its LoadingSceneDemo out until something
        // activates it.
        gm.loadingObj.SetActive(false);
        gm.missionKillCount = 5;
        gm.missionRound = 3;
        gm.m_fDuration = 1f;

        StatManager stats = new GameObject("StatManager").AddComponent<StatManager>();
        stats.items = new[] { "Attack", "HP", "Speed" };
        // One label per stat item, in the same order, so statLabels[i] belongs to items[i] when
        // StatsUpController.ReLoad fills them.
        gm.pannel_StatUp.statLabels = Array.ConvertAll(stats.items, item => new GameObject("stat " + item).AddComponent<UILabel>());

        new GameObject("LocalizationManager").AddComponent<LocalizationManager>();
        Pool pool = new GameObject("Pool").AddComponent<Pool>();
        // Seven inactive effect objects; index 6 is the one named LevelUpEffect.
        pool.objects = new GameObject[7];
        for (int i = 0; i < pool.objects.Length; i++)
        {
            pool.objects[i] = new GameObject(i == 6 ? "LevelUpEffect" : "Effect" + i);
            pool.objects[i].SetActive(false);
        }
        new GameObject("UIManager").AddComponent<UIManager>().messagePos = new GameObject("messagePos");
        new GameObject("InfoController").AddComponent<InfoController>().equipSlots = new[]
        {
            new GameObject("equipSlot0").AddComponent<UILabel>(),
            new GameObject("equipSlot1").AddComponent<UILabel>(),
        };
        new GameObject("GoogleleaderboardSimple").AddComponent<GoogleleaderboardSimple>();
        new GameObject("AdsUnityController").AddComponent<AdsUnityController>();

        // The player is tagged Player and placed at (1, 0, 2); its CharacterAttribute's Start
        // reads the saved stats into GameManager.
        GameObject player = new GameObject("Player");
        player.tag = "Player";
        player.transform.position = new Vector3(1, 0, 2);
        player.AddComponent<CharacterAttribute>();

        // Taken once, after every object is made, so behaviours created during Awake or Start are
        // not called here.
        MonoBehaviour[] behaviours = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>();
        Call(behaviours, "Awake");
        Call(behaviours, "Start");
    }

    /// <summary>
    /// Calls the named method, public or not, on each behaviour whose type has it; a behaviour
    /// destroyed by an earlier call compares equal to null and is skipped.
    /// </summary>
    static void Call(MonoBehaviour[] behaviours, string message)
    {
        foreach (MonoBehaviour behaviour in behaviours)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            if (behaviour != null && method != null)
            {
                method.Invoke(behaviour, null);
            }
        }
    }

    // Carries out a scene load asked for; false when that scene is not part of this project.
    public static bool Load()
    {
        if (SceneManager.requested == null)
        {
            return true;
        }
        // The request is cleared and every object is destroyed before the name is checked, so an
        // unknown scene leaves the scene empty.
        string sceneName = SceneManager.Carry();
        if (sceneName == Name)
        {
            Build();
            return true;
        }
        Console.WriteLine("scene " + sceneName + " is not part of this project");
        return false;
    }

    /// <summary>
    /// Advances the clock by the given seconds. Each time RunUntil stops for a load, the load is
    /// carried out and the clock goes on in the new scene toward the same end. Example: Wait(1)
    /// from time 0 with a load asked for at 0.4 builds the scene at 0.4 and then runs on to 1.0.
    /// </summary>
    public static bool Wait(float seconds)
    {
        float end = UnityEngine.Time.time + seconds;
        while (!UnityEngine.Time.RunUntil(end))
        {
            if (!Load())
            {
                return false;
            }
        }
        return true;
    }
}
