// The start's placeholder assets: blank, but with the hierarchy, tags, colliders and components that
// the game's scripts look up. Registered with the engine stand-in before the first scene loads.
using System.Collections.Generic;
using DynamicShadowProjector.Sample;
using UnityEngine;
using static Build;

public static class Assets
{
    public static readonly string[] Characters =
        { "0_Nova", "1_Orbit", "2_Ember", "3_Jay Fenwick", "4_Rowan", "5_Tallow", "6_Marlow", "7_Lena Vale", "8_Kristina" };

    public static readonly string[][] Cloth =
    {
        new[] { "Jacket0", "Jacket1", "Jacket2" }, new[] { "Hat0", "Hat1", "Hat2" },
        new[] { "Pants0", "Pants1", "Pants2" }, new[] { "Shoes0", "Shoes1", "Shoes2" },
    };

    public static readonly string[][] FemaleCloth =
    {
        new[] { "Top0", "Top1" }, new[] { "Hair0", "Hair1" }, new[] { "Skirt0", "Skirt1" }, new[] { "Heels0", "Heels1" },
    };

    public static GameObject Platform0, Platform1, TutorialPlatform;

    public static void Register()
    {
        Host.DefineAssets(() =>
        {
            for (int i = 0; i < Characters.Length; i++) Character(Characters[i], i % 3 == 0);
            for (int c = 0; c < 4; c++)
            {
                foreach (var name in Cloth[c]) Add<SkinnedMeshRenderer>(Asset("Cloth/" + (CategoryClothing)c + "/" + name));
                foreach (var name in FemaleCloth[c]) Add<SkinnedMeshRenderer>(Asset("FemaleCloth/" + (CategoryClothing)c + "/" + name));
            }
            Item("Items/Key/Key", "Key");
            Item("Items/Magnet/Magnet", "Magnet");
            Item("Items/Shield/Shield", "Shield");
            Item("Items/Chest/Chest", "Case");
            Item("Items/Modifier/Modifier", "Modifier");
            Add<ParticleSystem>(Asset("Effects/CoinPickupEffect"));
            var ragdoll = Asset("Ragdoll/RagdollPrefab");
            Bones(ragdoll);
            foreach (var sound in new[] { "Coin6", "TakeShield", "Kick", "Slide1", "Slide2", "JumpUp", "ChangeLine" })
                Host.AddAsset("Sounds/" + sound, new AudioClip());
            Host.AddAsset("GUI/photo_frame_5", Frame(360, 360, 12));

            Platform0 = Platform("Platform0");
            Platform1 = Platform("Platform1");
            TutorialPlatform = Platform("TutorialPlatform");
            Tutorial(TutorialPlatform);
            Set(Platform0.GetComponentInChildren<TriggerAddnewPlatform>(), "_tiledGrounds", new[] { Platform1 });
            Set(Platform1.GetComponentInChildren<TriggerAddnewPlatform>(), "_tiledGrounds", new[] { Platform0 });
            Set(TutorialPlatform.GetComponentInChildren<TriggerAddnewPlatform>(), "_tiledGrounds", new[] { Platform0, Platform1 });
            foreach (var p in new[] { Platform0, Platform1 })
                Set(p.GetComponentInChildren<TriggerAddnewPlatform>(), "tutorialPlatform", TutorialPlatform);
        });
    }

    static void Bones(GameObject root)
    {
        var hips = Make("DEF-hips", root);
        var spine = Make("DEF-spine", hips);
        Make("DEF-head", spine);
    }

    /// <summary>Renderers come before the bones, so the ragdoll's bones meet the runner's only when
    /// every bone with a renderer is left out.</summary>
    static void Character(string name, bool glasses)
    {
        var root = Asset("Character/" + name);
        Add<Animator>(root);
        Add<AudioSource>(root);
        var body = Make("Body", root);
        Add<SkinnedMeshRenderer>(body);
        Add<ParticleSystem>(Make("SlideDust", body));
        var forceField = Add<MeshRenderer>(Make("ForceField", root));
        Bones(root);
        var shadow = Make("Shadow", root);
        Add<Projector>(shadow);
        var aer = Add<AnimationEventReciever>(root, ("hasGlasses", glasses));
        if (glasses)
        {
            var g = Make("Glasses", root);
            Add<MeshRenderer>(g);
            Set(aer, "glasses", g);
        }
        Add<PlayerRebornControls>(root, ("forceFieldRenderer", forceField), ("shadowObject", shadow),
            ("shieldScale", new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 1.2f))));
    }

    static void Item(string path, string tag)
    {
        var item = Asset(path, tag);
        Trigger(item);
        Add<MeshRenderer>(item);
        Add<Rotate>(item);
    }

    static GameObject Platform(string name)
    {
        var root = Make(name, (Transform)null, true, "Tiledground");
        Add<BoxCollider>(root, ("size", new Vector3(6, 0.2f, 25)));
        for (int i = 0; i < 5; i++)
        {
            var coin = Make("Star", root, true, "Star");
            coin.transform.localPosition = new Vector3(0, 0.5f, 2 + i * 2);
            Trigger(coin);
            Add<MeshRenderer>(coin);
            Add<Rotate>(coin);
        }
        var modules = new List<GameObject>();
        for (int m = 0; m < 2; m++)
        {
            var module = Make("Module" + m, root, false);
            var obstacle = Make("Obstacle", module);
            obstacle.transform.localPosition = new Vector3(m * 2 - 1, 0.5f, 15);
            Trigger(obstacle);
            Add<ObstacleController>(obstacle);
            modules.Add(module);
        }
        Add<SelectRandomModule>(Make("Modules", root), ("modules", modules.ToArray()));
        Add<GenerationKey>(Make("KeyGenerator", root));
        Add<GenerationMagnet>(Make("MagnetGenerator", root));
        Add<GenerationShield>(Make("ShieldGenerator", root));
        Add<GenerationChest>(Make("ChestGenerator", root));
        Add<GenerateModifier>(Make("ModifierGenerator", root));
        var next = Make("NextPlatformTrigger", root);
        next.transform.localPosition = new Vector3(0, 0, 20);
        Trigger(next);
        Add<TriggerAddnewPlatform>(next);
        return root;
    }

    static void Tutorial(GameObject platform)
    {
        var controllerObject = Make("TutorialController", platform);
        var controller = Add<TutorialController>(controllerObject);
        var directions = new[] { TutorialTriggerDirection.Left, TutorialTriggerDirection.Up };
        foreach (var direction in directions)
        {
            var trigger = Make("Tutorial" + direction, controllerObject);
            Trigger(trigger);
            Add<MeshRenderer>(trigger);
            Add<TutorialTriggerController>(trigger, ("direction", direction), ("tutorialController", controller));
        }
        var pass = Make("TutorialPass", controllerObject);
        Trigger(pass);
        Add<TutorialPassTriggerController>(pass, ("tutorialController", controller));
    }

    /// <summary>A blank frame: an opaque white border around a clear middle.</summary>
    static Texture2D Frame(int width, int height, int border)
    {
        var texture = new Texture2D(width, height) { name = "photo_frame_5" };
        for (int y = 0; y < height; y++)
            for (int x = 0; x < width; x++)
            {
                bool edge = x < border || y < border || x >= width - border || y >= height - border;
                texture.SetPixel(x, y, edge ? Color.white : Color.clear);
            }
        return texture;
    }
}
