using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityChan;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Vuforia;

/// <summary>
/// The app's two scenes, built in code as Unity would load them: 0 the loading screen, 1 the main
/// screen with the AR camera, the canvas and the image targets. Art, clips and videos are blank
/// placeholders with a name and a length; objects the code shows later start hidden.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Wire runs before Hide because iphoneSpr and ipadSpr exist only once Wire has made them.
    /// </summary>
    public static void Loading()
    {
        var loading = Canvas().AddComponent<LoadingUI>();
        Wire(loading);
        // Both pictures start hidden and the loading screen shows one; on a 1536×2048 screen the
        // test sees only ipadSpr.
        Hide(loading.iphoneSpr, loading.ipadSpr);
        // This sits on its own object so it can be disabled alone; the messages test does that to
        // cut off the listeners.
        new GameObject("MessengerHelper").AddComponent<MessengerHelper>();
    }

    public static void MainScene()
    {
        // Each config is also registered as the resource DataConfig/ plus its name; rawRule is
        // reached only through that path.
        Config("rawRule", 12, "");
        var animator = Config("rawAnimator", 15, "https://shop.example/cards/animator");
        var tiananmen = Config("rawTiananmen", 20, "");

        var arCamera = new GameObject("ARCamera");
        arCamera.AddComponent<VuforiaBehaviour>();
        arCamera.AddComponent<CameraModel>();
        arCamera.AddComponent<AutoCreateImage>();
        new GameObject("Sound") { tag = "Sound" }.AddComponent<AudioSource>();
        new GameObject("EventSystem");

        var canvas = Canvas();
        var main = canvas.AddComponent<MainUI>();
        Wire(main);
        // Wire made these children under the canvas. Under moves them into their pages, so hiding
        // a page also hides its buttons.
        Under(main.mainObj, main.mainSaoBtn, main.saomiaoBtn, main.gengduoBtn);
        Under(main.SaoObjUI, main.backBtn, main.cameraBtn, main.videoBtn);
        Under(main.videoUI, main.vPlayer.gameObject, main.videoTex.gameObject);
        main.vPlayer.gameObject.AddComponent<AudioSource>();
        main.videoTex.gameObject.AddComponent<RawImage>();
        Hide(main.videoUI, main.saoMiaoList);
        var overlay = main.videoUI.AddComponent<CloseBack>();
        // These are set before Wire, so Wire keeps them and adds only the remaining fields, named
        // with the video. prefix.
        overlay.closeUI = main.videoUI;
        overlay.videoTex = main.videoTex;
        Wire(overlay, "video.");

        // The scan view's photo and video buttons.
        var sprites = ScriptableObject.CreateInstance<PhotoConfig>();
        sprites.name = "pohotUI";
        (sprites.photo, sprites.video, sprites.videoPuase) = (Art<Sprite>("photo"), Art<Sprite>("video"), Art<Sprite>("videoPause"));
        // The buttons are named photo and video, and their children are prefixed by type, so the
        // two VideoPhoto setups never share names.
        foreach (var type in new[] { "photo", "video" })
        {
            var button = Child(main.SaoObjUI, type);
            button.AddComponent<Button>();
            button.AddComponent<Image>().sprite = type == "photo" ? sprites.photo : sprites.video;
            var videoPhoto = button.AddComponent<VideoPhoto>();
            videoPhoto.btnType = type;
            videoPhoto.dataphoto = sprites;
            // These are the countdown digits; the recording test sees 3 first and 2 one second
            // later.
            videoPhoto.numbers = new[] { Art<Sprite>("1"), Art<Sprite>("2"), Art<Sprite>("3") };
            Wire(videoPhoto, type + ".");
            Hide(videoPhoto.timeImg.gameObject);
        }
        Wire(Child(canvas, "Preview").AddComponent<PreviewAndSave>());

        // The scan list with two items, and the detail panel.
        var list = main.saoMiaoList.AddComponent<SaomiaoUI>();
        list.saomiaoList = main.saoMiaoList;
        Wire(list, "list.");
        var configs = new[] { animator, tiananmen };
        // Items are numbered from 1, so item1 holds configs[0], the animator config that the
        // scan-list test expects.
        for (int i = 1; i <= 2; i++)
        {
            var item = Child(main.saoMiaoList, "item" + i).AddComponent<RawItem>();
            item.itmeName = configs[i - 1];
            Wire(item, "item" + i + ".");
        }
        var raw = Child(canvas, "RawUI").AddComponent<RawUI>();
        Wire(raw, "raw.");
        Under(raw.xqObj, raw.rawimg.gameObject, raw.closeBtn, raw.shareBtn, raw.buyBtn, raw.cameraBtn, raw.videoBtn);

        // The "more" page with its about and business pages, each closed by its own CloseBack.
        Hide(main.gengDuoUI);
        var more = main.gengDuoUI.AddComponent<GengDuoUI>();
        Wire(more);
        // more.guanyuUI and more.shangwuUI exist only after Wire(more) above, so this loop must
        // follow it.
        foreach (var (page, prefix) in new[] { (main.gengDuoUI, "more."), (more.guanyuUI, "about."), (more.shangwuUI, "business.") })
        {
            var close = page.AddComponent<CloseBack>();
            close.closeUI = page;
            // videoTex is skipped, so these pages' CloseBack keep it null instead of getting a
            // child of their own.
            Wire(close, prefix, nameof(CloseBack.videoTex));
        }
        Wire(Child(canvas, "URLPrompt").AddComponent<OpenURL>(), "url.");
        Wire(Child(canvas, "Recorder").AddComponent<ShareRECVideo>());

        // The image targets.
        for (int p = 1; p <= 4; p++)
        {
            var target = Target("phone0" + p);
            var four = target.AddComponent<fourManger>();
            four.cardName = target.name;
            // Each card gets four hidden characters, chan1 to chan4; the characters test sees
            // chan1 on the first find and chan2 on the next.
            four.fourObj = Enumerable.Range(1, 4).Select(c => Character(target, target.name + ".chan" + c)).ToArray();
        }
        var baozha = Target("baozha");
        var tonghua = baozha.AddComponent<TongHua>();
        tonghua.tonghuaObj = Hide(new GameObject("TongHuaBox"));
        tonghua.effectObj = Hide(Child(baozha, "BurstPath"));
        // The burst runs for one second: the fairy-tale test finds the box still hidden at 0.9 s
        // and shown at 1.1 s.
        Path(tonghua.effectObj, 1, new Vector3(0, 0.3f, 0), new Vector3(0.1f, 0.5f, 0));
        var effects = Child(baozha, "Effects");
        effects.transform.localPosition = new Vector3(0, 1, 0);
        // The effects test sees effect2 by 0.5 s, then sees effect3 shown and effect1 (live 1 s)
        // hidden by 1.1 s.
        effects.AddComponent<EffectPlayer>().effectObjs = new[] { Effect(effects, "effect1", 1, 0.5f), Effect(effects, "effect2", 1, 0.5f), Effect(effects, "effect3", 0.5f, 0) };

        var landmark = Target("100jz").AddComponent<FoundOrLostCard>();
        (landmark.prefab, landmark.needName) = (Engine.Asset(Landmark()), "100jz");
        Engine.Resource("BuildingsChineseHoistFlag", HoistFlag());
        Engine.Resource("BuildingsChineseParade", Parade());
        var rocket = Target("100jf").AddComponent<FoundOrLostCard>();
        (rocket.prefab, rocket.needName) = (Engine.Asset(Rocket()), "100jf");
        Child(Target("shenfengzhen"), "shenfengzhenModel").AddComponent<FoundOrLost>().cardName = "shenfengzhen";
    }

    static GameObject Canvas()
    {
        var canvas = new GameObject("Canvas");
        canvas.AddComponent<CanvasScaler>();
        canvas.AddComponent<AutoUI>();
        return canvas;
    }

    static GameObject Target(string name)
    {
        var target = new GameObject(name);
        // DefaultTrackableEventHandler reports this name as the card name, and it looks the
        // trackable up on this same object.
        target.AddComponent<TrackableBehaviour>().TrackableName = name;
        target.AddComponent<DefaultTrackableEventHandler>();
        return target;
    }

    /// <summary>A character with a voice, a pose animator and springs (one of them on a hidden part).</summary>
    static GameObject Character(GameObject target, string name)
    {
        var chan = Hide(Child(target, name));
        var sound = chan.AddComponent<AnimatorSound>();
        sound.anim = chan.AddComponent<Animator>();
        sound.audioClip = Art<AudioClip>(name + ".voice", 3);
        chan.AddComponent<ModelScale>();
        // These are the radii before ModelScale; the characters test expects 0.02 and 0.01
        // afterwards, both scaled by 0.2, the hidden skirt included.
        Child(chan, name + ".hair").AddComponent<SpringBone>().radius = 0.05f;
        var skirt = Hide(Child(chan, name + ".skirt"));
        skirt.AddComponent<SpringCollider>().radius = 0.1f;
        skirt.AddComponent<SpringBone>().radius = 0.05f;
        return chan;
    }

    /// <summary>An effect at half scale: a path, two particle systems (two-constant size; two-constant rate without a shape) and a light.</summary>
    static EffectInfo Effect(GameObject parent, string name, float liveTime, float waitTime)
    {
        var effect = Hide(Child(parent, name));
        // At half scale the effects test sees the light's range of 10 become 5 and the sparks'
        // minimum size of 0.2 become 0.1.
        effect.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        Path(effect, liveTime, new Vector3(0, 0.2f, 0));
        effect.AddComponent<EffectAction>();
        effect.AddComponent<EffectScale>();
        var main = Child(effect, name + ".sparks").AddComponent<ParticleSystem>().main;
        main.startSize = new ParticleSystem.MinMaxCurve(0.2f, 0.6f);
        var smoke = Child(effect, name + ".smoke").AddComponent<ParticleSystem>();
        var emission = smoke.emission;
        emission.rateOverTime = new ParticleSystem.MinMaxCurve(5, 20);
        var shape = smoke.shape;
        shape.enabled = false;
        Child(effect, name + ".glow").AddComponent<Light>().range = 10;
        return new EffectInfo { effectObj = effect, liveTime = liveTime, waitTime = waitTime };
    }

    static void Path(GameObject go, float duration, params Vector3[] waypoints)
    {
        var path = go.AddComponent<DOTweenPath>();
        (path.duration, path.wps) = (duration, waypoints);
    }

    /// <summary>The landmark card's prefab: shadow, map, building, trees, birds, fireworks and water.</summary>
    static GameObject Landmark()
    {
        var root = new GameObject("Landmark");
        var models = root.AddComponent<ChineseBuildingsModels>();
        Wire(models);
        Hide(models.ComeLandMap, models.ComeTianAnMenBuilding, models.ComeTrees, models.ComeBirds, models.ComeYanhuo);
        (models.AudioClip1, models.AudioClip2, models.AudioClip3) = (Art<AudioClip>("landmark1", 3), Art<AudioClip>("landmark2", 3), Art<AudioClip>("landmark3", 3));
        // BGM1 keeps playOnAwake, unlike the parade's sources, and the landmark test hears bgm1 as
        // soon as the card is found.
        models.myAudioSourceBGM1.clip = Art<AudioClip>("bgm1", 60);
        Child(root, "Water").AddComponent<ChineseBuildingsModelsWaterMaterialAnimation>().WaterMaterial = Art<Material>("water");
        return root;
    }

    static GameObject HoistFlag()
    {
        var root = new GameObject("BuildingsChineseHoistFlag");
        var flag = root.AddComponent<ChineseBuildingsModelsHoistFlag>();
        Wire(flag);
        var walkers = new[] { flag.HoistFlagSoldierWalk1, flag.HoistFlagSoldierWalk2, flag.HoistFlagSoldierWalk3, flag.HoistFlagSoldierWalk4, flag.HoistFlagSoldierWalk5, flag.HoistFlagSoldierWalk6 };
        Under(flag.HoistFlagStep1, new[] { flag.HoistFlagFlags, flag.HoistFlagFlag1, flag.HoistFlagFlag2 }.Concat(walkers.Select(w => w.gameObject)).ToArray());
        Under(flag.HoistFlagFlag2, flag.HoistFlagFlag2Animator.gameObject);
        Under(flag.HoistFlagStep2, flag.HoistFlagStep2TwoSoldierHoistFlag, flag.HoistFlagStep2FourSoldierHoistFlag, flag.HoistFlagStep2Peoples1, flag.HoistFlagStep2Peoples2, flag.HoistFlagStep2Peoples3, flag.HoistFlagStep2SoldierHoistAnimator.gameObject);
        // This is the flags' end height: the landmark test sees them between 0.15 and 0.29 at 8.2
        // s and at exactly 0.3 a second later.
        flag.HoistFlagFlags.transform.localPosition = new Vector3(0, 0.3f, 0);
        // Walker i stands at x = 0.05 × i, so the sixth is at 0.25, and all stand at z -0.2. The
        // first reaches z -0.03 by 11.1 s.
        for (int i = 0; i < walkers.Length; i++) walkers[i].localPosition = new Vector3(0.05f * i, 0, -0.2f);
        Hide(flag.HoistFlagStep1, flag.HoistFlagFlag2, flag.HoistFlagStep2, flag.HoistFlagStep2TwoSoldierHoistFlag, flag.HoistFlagStep2FourSoldierHoistFlag,
            flag.HoistFlagStep2Peoples1, flag.HoistFlagStep2Peoples2, flag.HoistFlagStep2Peoples3);
        return root;
    }

    static GameObject Parade()
    {
        var root = new GameObject("BuildingsChineseParade");
        var parade = root.AddComponent<ChineseBuildingsModelsParade>();
        Wire(parade);
        Hide(parade.ParadeRoadRed, parade.ParadeRoadAnimation, parade.ParadeSoldiers1, parade.ParadeSoldiers2, parade.ParadeSoldiers3,
            parade.ParadeTanks1, parade.ParadeMissileCar2, parade.helicopters, parade.fighters, parade.ParadeYanhuo2);
        parade.ParadeRoadRed.transform.localPosition = new Vector3(0, 0.01f, 0);
        // The parade's two sources wait for the landmark's script to start them.
        (parade.myAudioSourceBGM2.clip, parade.myAudioSourceBGM2.playOnAwake) = (Art<AudioClip>("bgm2", 60), false);
        (parade.myAudioSourceFoot.clip, parade.myAudioSourceFoot.playOnAwake) = (Art<AudioClip>("footsteps", 30), false);
        return root;
    }

    /// <summary>The rocket card's prefab: map, road, truck, launch tower, and the rocket with its five parts.</summary>
    static GameObject Rocket()
    {
        var root = new GameObject("RocketScene");
        var science = root.AddComponent<ChineseScienceModels>();
        // These are set before Wire, so Wire leaves them and they keep these names; the tests find
        // rocket by its name.
        science.rocket = Child(root, "rocket");
        science.launchTower = Child(root, "launchTower");
        science.animatorLaunchTower = science.launchTower.AddComponent<Animator>();
        Wire(science);
        Under(science.road, science.roadScale.gameObject);
        science.roadScale.localScale = new Vector3(0, 1, 1);
        // The truck starts at x 1.5; the rocket test finds it at 0.18 after 9.7 s, with z still at
        // -1.05.
        science.truck.transform.localPosition = new Vector3(1.5f, 0.1328935f, -1.05f);
        science.rocket.transform.localPosition = new Vector3(0, 1, 0);
        Hide(science.road, science.chinaMap, science.launchTower, science.rocket, science.truck);
        (science.AudioClip1, science.AudioClip2, science.AudioClip3) = (Art<AudioClip>("rocket1", 4), Art<AudioClip>("rocket2", 5), Art<AudioClip>("rocket3", 6));
        // chineseModelsRocketContent is filled in by Wire(science) above, so this line must come
        // after it.
        var content = science.chineseModelsRocketContent;
        // This is set before Wire(content), so the launch animator sits on the rocket object
        // itself.
        content.rocketLaunchAnimation = science.rocket.AddComponent<Animator>();
        Wire(content);
        Under(science.rocket, content.RocketPart1.gameObject, content.RocketPart2.gameObject, content.RocketPart3.gameObject, content.RocketPart4.gameObject, content.RocketPart5.gameObject);
        Hide(content.Satellite, content.RocketLaunchEffect1, content.RocketLaunchEffect2);
        return root;
    }

    static RawImgConfig Config(string name, float seconds, string buyURL)
    {
        var config = ScriptableObject.CreateInstance<RawImgConfig>();
        config.name = name;
        config.rawImg = new Texture2D(4, 4) { name = name + ".png" };
        config.videoClip = new VideoClip { name = name + ".mp4", length = seconds };
        config.buyURL = buyURL;
        Engine.Resource("DataConfig/" + name, config);
        return config;
    }

    /// <summary>A blank placeholder asset with a name (and, for a clip, a length).</summary>
    static T Art<T>(string name, float length = 0) where T : Object, new()
    {
        var art = new T { name = name };
        if (art is AudioClip clip) clip.length = length;
        return art;
    }

    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        Under(parent, child);
        return child;
    }

    static GameObject Hide(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    static void Hide(params GameObject[] objects)
    {
        foreach (var go in objects) Hide(go);
    }

    /// <summary>Moves the children under the parent, keeping their local positions, as a scene holds them.</summary>
    static void Under(GameObject parent, params GameObject[] children)
    {
        foreach (var child in children)
        {
            // In Unity, SetParent with one argument keeps the world position. The local position
            // read first is put back, so values set before the move still hold.
            var local = child.transform.localPosition;
            child.transform.SetParent(parent.transform);
            child.transform.localPosition = local;
        }
    }

    /// <summary>
    /// Gives each unset public field of a component that holds an object or a component a new child
    /// named prefix + field, with a component of the field's type (and a Button where the name ends
    /// in Btn), so the scene is wired as the code reads it.
    /// </summary>
    static void Wire(Component component, string prefix = "", params string[] skip)
    {
        foreach (var field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            var type = field.FieldType;
            // This skips fields that are already set, named in skip, or of a type that is neither
            // GameObject nor a component, such as a config or an array.
            if (field.GetValue(component) != null || skip.Contains(field.Name) || (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type))) continue;
            var child = Child(component.gameObject, prefix + field.Name);
            if (field.Name.EndsWith("Btn")) child.AddComponent<Button>();
            // A Transform cannot be added as a component, so the child's own Transform is used.
            field.SetValue(component, type == typeof(GameObject) ? child : type == typeof(Transform) ? child.transform : child.AddComponent(type));
        }
    }
}
