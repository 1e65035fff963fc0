// エンジンの役：各シーンのオブジェクトを組み立てる（エディタで設定する値とボタンのリスナーも）
using TSM;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    static EventChutrialScene s_tutorial;

    public static void Register()
    {
        Host.Register("TitleScene", Title);
        Host.Register("MenuScene", Menu);
        Host.Register("SampleScene", Run);
        Host.Register("EndingScene", Ending);
    }

    static GameObject Child(GameObject parent, string name, float x = 0, float y = 0, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent?.transform, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    static Text Label(GameObject parent, string name, string text = "")
    {
        var t = Child(parent, name).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static BoxCollider2D Box(GameObject go, float w, float h, bool trigger)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// シーンをまたいで残るオブジェクト（最初に一度だけ）
    /// </summary>
    public static void Persistent()
    {
        new GameObject("SoundManager").AddComponent<SoundManager>();

        var ev = new GameObject("EventSceneObject");
        var controller = ev.AddComponent<EventSceneController>();
        var talk = ev.AddComponent<CharaTalkScript>();
        s_tutorial = ev.AddComponent<EventChutrialScene>();
        ev.AddComponent<EventGoalScene>();
        var change = ev.AddComponent<SceneChangeImage>();

        change.m_fadeScreen = Child(ev, "FadeScreen");
        change.m_fadeScreen.AddComponent<SpriteRenderer>();
        change.m_fadeScreen.AddComponent<TweenAlphaSprite>();

        var canvas = Child(ev, "EventCanvas");
        var panel = Child(canvas, "EventAllPanel", active: false);
        controller.EventAllPanel = panel;
        talk.TalkImage = Child(panel, "TalkImage");
        talk.TalkImage.AddComponent<Image>();
        talk.MainText = Label(talk.TalkImage, "MainText");
        talk.MainText.gameObject.AddComponent<TextFader>();
        Child(talk.TalkImage, "NextIcon");
        talk.CharaBust = new[] { Child(panel, "Chuni"), Child(panel, "Shoni") };
        foreach (var bust in talk.CharaBust)
        {
            bust.AddComponent<Image>();
            Child(bust, "Face").AddComponent<Image>();
        }
        s_tutorial.m_nonButtonTouchPanel = Child(panel, "NonButtonTouchPanel");
        Host.SetField(s_tutorial, "m_pointer", Child(panel, "Pointer", active: false));
        s_tutorial.kusamura = Child(panel, "Kusamura");
        s_tutorial.MainCanva = canvas;

        var scene = Child(ev, "EventScene");
        var penguin = Child(scene, "EventPenguin", -6f, 1f);
        var shoni = Child(scene, "EventShoni", 2f, 1f);
        Child(penguin, "Body").AddComponent<Animator>();
        Child(shoni, "Body").AddComponent<Animator>();
        Host.SetField(s_tutorial, "eventPenguin", penguin);
        Host.SetField(s_tutorial, "eventShoni", shoni);

        // 操作説明のプレハブ
        var help = Host.Prefab(new GameObject("SousaSetumei"));
        help.AddComponent<Image>();
        var setumei = help.AddComponent<SousaSetumeiScript>();
        setumei.image = Resources.LoadAll<Sprite>("SousaSetumei");
        Label(help, "NowPage");
        Host.SetField(setumei, "m_nextIcon", Child(help, "NextIcon"));
        Host.SetField(setumei, "m_beforeIcon", Child(help, "BeforeIcon"));
        setumei.m_Cursor = Child(help, "Cursor");
        s_tutorial.SousaSetumeiPrefab = help;
    }

    static void Title()
    {
        var title = new GameObject("TitleController").AddComponent<TitleController>();
        title.OpPanel = new GameObject("OpPanel");
        title.OpPanel.AddComponent<CanvasGroup>();
        title.m_opText = Label(title.OpPanel, "OpText", "南の 氷の 国に 二羽の ペンギンが いました。\nクリスタルを 集める 旅が はじまります。");
        title.m_opText.gameObject.AddComponent<FadeInTextWordByWord>();
    }

    static void CorrectCristal(GameObject parent)
    {
        var cristal = Child(parent, "CorrectCristal");
        var boxes = new GameObject[9];
        for (int i = 0; i < boxes.Length; i++)
        {
            boxes[i] = Child(cristal, "Box" + i, i);
            boxes[i].AddComponent<SpriteRenderer>();
        }
        Host.SetField(cristal.AddComponent<CorrectCristalView>(), "m_boxSet", boxes);
    }

    static GameObject AnimObject(GameObject parent, string name, AnimStopScripts.StopTyep type)
    {
        var go = Child(parent, name, active: false);
        go.AddComponent<Animator>();
        go.AddComponent<AnimStopScripts>().m_AnimStopType = type;
        return go;
    }

    static void Menu()
    {
        var go = new GameObject("MenuContoller");
        var menu = go.AddComponent<MenuContoller>();
        var screen = go.AddComponent<MenuScreenController>();

        var main = new GameObject("MainCanvas");
        menu.m_CristalCntText = new[] { Label(main, "HaveNow"), Label(main, "AgoScore"), Label(main, "HiScore") };
        menu.m_HiScoreRun = Label(main, "HiScoreRun");
        var grade = Child(main, "GradeUpButton");
        grade.AddComponent<Image>();
        Label(grade, "Level");
        Label(grade, "Cost");
        var restart = Child(main, "RestartButton");
        restart.AddComponent<Image>();
        menu.m_MenuButton = new[] { grade.AddComponent<Button>(), restart.AddComponent<Button>() };
        menu.m_MenuButton[0].onClick.AddListener(menu.GradeUpOnClick);
        menu.m_MenuButton[0].onClick.AddListener(() => s_tutorial.GradeUpOnClick());
        menu.m_MenuButton[1].onClick.AddListener(menu.RestartOnClick);
        menu.m_Cursor = Child(main, "Cursor");
        menu.m_UpgradeArrow = AnimObject(main, "UpgradeArrow", AnimStopScripts.StopTyep.NON_ACTIVE);
        menu.m_DownArrow = AnimObject(main, "DownArrow", AnimStopScripts.StopTyep.NON_ACTIVE);
        menu.m_NewRecord = Child(main, "NewRecord", active: false);

        var wait = new GameObject("WaitObject");
        var waitPenguin = Child(wait, "WaitPenguin", -3f, -1f);
        waitPenguin.AddComponent<Animator>();
        Host.SetField(menu, "m_WaitPenguin", waitPenguin);
        CorrectCristal(wait);

        var startAnim = Child(null, "StartAnimObject", active: false);
        startAnim.AddComponent<Animator>();
        var loadAndBack = new GameObject("LoadAndBackObject");
        var load = new GameObject("menu_load");
        for (int i = 0; i < 4; i++)
        {
            Child(load, "Load" + i, i * 5f).AddComponent<ScrollObject>();
        }

        Host.SetField(screen, "MainCanvas", main);
        Host.SetField(screen, "WaitObject", wait);
        Host.SetField(screen, "StartAnimObject", startAnim);
        Host.SetField(screen, "LoadAndBackObject", loadAndBack);

        var powerup = Host.Prefab(new GameObject("powerup"));
        powerup.AddComponent<ParticleSystem>();
        powerup.AddComponent<ParticleStopScripts>();
        Host.SetField(new GameObject("EffectManager").AddComponent<EffectManager>(), "m_effects", new[] { powerup });
    }

    static void Run()
    {
        var player = Child(null, "Player", 0f, 0.5f);
        player.tag = "Player";
        var runner = player.AddComponent<RunActionController>();
        player.AddComponent<Rigidbody2D>().gravityScale = 3f;
        Box(player, 0.8f, 1f, false);
        Child(player, "Body").AddComponent<Animator>();

        Box(Child(null, "Ground", 0f, -0.5f), 200f, 1f, false);
        Box(Child(null, "DeadArea_side", -9f, 0f), 1f, 20f, true);

        // ステージ（GameController の子がスクロールする）
        var stage = new GameObject("GameController");
        stage.AddComponent<ScrollManager>();

        var enemy = Child(stage, "Enemy", 6f, 0.25f);
        enemy.AddComponent<Enemy>().player = runner;
        Box(enemy, 0.6f, 0.5f, true);

        var arrow = Child(stage, "Arrow", 18f, 0.85f);
        arrow.AddComponent<ArrowScript>();
        arrow.AddComponent<SideMoveObject>().speed = 4f;
        arrow.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        Box(arrow, 1f, 0.2f, true);

        var lift = Child(stage, "Lift", 12f, 3f);
        var move = lift.AddComponent<VerticalMoveObject>();
        move.speed = 0.02f;
        move.UpBorder = 5f;
        move.UnderBorder = 3f;
        Box(lift, 2f, 0.3f, false);

        var cristal = Host.Prefab(new GameObject("Cristal"));
        cristal.tag = "Cristal";
        cristal.AddComponent<SpriteRenderer>();
        Box(cristal, 0.5f, 0.5f, true);
        var point = Child(stage, "CristalPoint", 3f, 0.5f).AddComponent<ObjectPoint>();
        Host.SetField(point, "prefab", cristal);
        Host.SetField(point, "m_objType", 1);
    }

    static void Ending()
    {
        var ending = new GameObject("EndingController").AddComponent<EndingController>();
        ending.m_staffText = Label(null, "StaffText");
        ending.m_staffText.color = new Color(1, 1, 1, 0);
        ending.m_resultPanel = AnimObject(null, "ResultPanel", AnimStopScripts.StopTyep.NONE);
        Label(ending.m_resultPanel, "Title", "けっか");
        Label(ending.m_resultPanel, "PlayCount");
        Label(ending.m_resultPanel, "Cristal");
        CorrectCristal(null);
    }
}
