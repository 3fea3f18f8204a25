/*
 * Builds the game's scene tree by reflection. Build gives each manager type its own child of an
 * inactive root, and Add fills each still-empty serialized field of a game component through Fill,
 * FillField and Make, creating child objects and components as it goes. The Place, Types, Counts,
 * Beside and Parts tables, plus the fixed values dictionary, decide where each object sits and
 * what it gets; Parts also wires handler methods to Buttons and Toggles. Build then assembles the
 * in-game state machine and a few prefabs by hand before activating the root. Active, NameOf and
 * Find let Program name and locate live objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using HutongGames.PlayMaker.Actions;
using NewCrossPromotion;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// What Unity's scene would hold, built as its loader would: every null serialized reference gets
/// a child object named after the field carrying that component (fields ending in Prefab are
/// templates outside the scene), the whole tree under an inactive root, then activated so Awake
/// runs in tree order with Main last.
/// </summary>
public static class Scene
{
    /// <summary>
    /// The inactive-then-activated root that every scene object hangs under; Active and Find start
    /// their walks here.
    /// </summary>
    public static GameObject Root;
    /// <summary>
    /// The four screens read from GameSceneManager's fields, keyed by SceneType.
    /// </summary>
    public static Dictionary<SceneType, SceneBase> Screens;

    /// <summary>
    /// DeclaredOnly makes each lookup see one class only, so Fields and FieldOf walk the base chain
    /// themselves.
    /// </summary>
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
    /// <summary>
    /// Types from this assembly count as engine types: they are never filled by Fill and end the
    /// field walk in Fields.
    /// </summary>
    static readonly Assembly Engine = typeof(GameObject).Assembly;
    /// <summary>
    /// Fixed field values keyed "Type.field". Fill applies them instead of generating objects, and
    /// a null entry leaves that field null.
    /// </summary>
    static Dictionary<string, object> values;
    /// <summary>
    /// One shared 2x2 sprite handed to every Sprite field by Make.
    /// </summary>
    static Sprite blank;

    // Where a field's object sits, relative to the owner's object: "." is the owner itself, a
    // leading "/" starts at the root.
    static readonly Dictionary<string, string> Place = new Dictionary<string, string>
    {
        ["QuizBoard.flipCardComponent"] = "quizContent/flipCardComponent",
        ["QuizBoard.descText"] = "quizContent/flipCardComponent/frontObj/descText",
        ["QuizBoard.flipButtonFromQuiz"] = "quizContent/flipCardComponent/frontObj/flipButtonFromQuiz",
        ["QuizBoard.TipTextTitle"] = "quizContent/flipCardComponent/backObj/TipTextTitle",
        ["QuizBoard.tipText"] = "quizContent/flipCardComponent/backObj/tipText",
        ["QuizBoard.flipButtonFromTip"] = "quizContent/flipCardComponent/backObj/flipButtonFromTip",
        ["ResultArea.backButton"] = "../backButton",
        ["NewCrossPromotionManager._bannerVideo"] = "/GameSceneManager/inGameScene/resultArea/bannerVideo",
        ["CrossIntersitial._playButtonTrs"] = "_playButtonImage",
        ["GameTimer.gaugeBG"] = "timerSlider/gaugeBG", ["QuizBoardEffect.endEffText"] = "fadeObj/endEffText", ["FadeObject.graphics"] = ".",
        ["BookmarkScene.emptyDesc"] = "emptyNotiObj/emptyDesc",
        ["TitleScene.startText"] = "StartButton/startText",
        ["TitleScene.bookmarkText"] = "BookmarkButton/bookmarkText",
        ["RetryPopup.homeText"] = "HomeButton/homeText",
        ["RetryPopup.retryText"] = "RetryButton/retryText",
        ["StarLackPopup.multipleText"] = "AdButton/multipleText",
        ["StarLackPopup.shopButtonText"] = "ShopButton/ShopText",
        ["StarEventPopup.watchText"] = "AdButton/watchText",
        ["StarEventPopup.closeButtonText"] = "CloseButton/closeButtonText",
        ["BookmarkToggle.toggle"] = ".", ["BookmarkBigToggle.toggle"] = ".",
        ["BackButton.canvasGroup"] = ".", ["TextCommonButton.canvasGroup"] = ".",
        ["BannerVideo._group"] = ".", ["CrossVideo._group"] = ".",
        ["MpGameAdButton.rectTrs"] = ".", ["StageButton2.cardImage"] = ".",
    };

    /// <summary>
    /// Concrete component types for fields whose declared type is more general, looked up by field
    /// name in FillField.
    /// </summary>
    static readonly Dictionary<string, Type> Types = new Dictionary<string, Type>
    {
        ["titleScene"] = typeof(TitleScene), ["stageSelectScene"] = typeof(StageSelectScene),
        ["inGameScene"] = typeof(InGameScene), ["bookMarkScene"] = typeof(BookmarkScene),
    };

    /// <summary>
    /// Array lengths by field name; any other array of objects gets one element.
    /// </summary>
    static readonly Dictionary<string, int> Counts = new Dictionary<string, int>
    {
        ["happyFaces"] = 2, ["unhappyFaces"] = 2, ["cells"] = 6,
    };

    // Components that sit beside another on its object.
    static readonly Dictionary<Type, Type> Beside = new Dictionary<Type, Type>
    {
        [typeof(InGameScene)] = typeof(InGameManager), [typeof(InAppPurchaser)] = typeof(IAPReciever),
    };

    // Per owner type, an object (a field or a path) and what it gets: a component, or a Button
    // (a Toggle for a bool handler) whose persistent listener is that handler.
    static readonly (Type, string, object)[] Parts =
    {
        (typeof(PopupManager), "dimmingPrefab", typeof(Dimming)),
        (typeof(BookmarkToggle), "bookmarkBG", typeof(Shadow)),
        (typeof(StarLackPopup), "Desc", typeof(Text)),
        (typeof(ComingSoonPopup), "Desc", typeof(Text)),
        (typeof(ComingSoonPopup), "CloseButton/CloseText", typeof(Text)),
        (typeof(ComingSoonPopup), "ReviewButton/ReviewText", typeof(Text)),
        (typeof(TitleScene), "StartButton", "OnPressedStartButton"),
        (typeof(TitleScene), "BookmarkButton", "OnPressedBookmarkButton"),
        (typeof(TitleScene), "SettingButton", "OnPressedSettingButton"),
        (typeof(TitleScene), "EventButton", "OnPressedEventButton"),
        (typeof(MpGameAdButton), ".", "OnPressedMpAdButton"),
        (typeof(BackButton), ".", "OnPressedBackButton"),
        (typeof(AnswerButton), ".", "OnPressedAnswerButton"),
        (typeof(QuizBoard), "flipButtonFromQuiz", "OnPressedFlipButton"),
        (typeof(QuizBoard), "flipButtonFromTip", "OnPressedFlipButton"),
        (typeof(BookmarkToggle), "toggle", "OnPressedBookmarkButton"),
        (typeof(BookmarkBigToggle), "toggle", "OnPressedBookmarkBigToggle"),
        (typeof(ResultArea), "nextButton", "OnPressedNextButton"),
        (typeof(ResultArea), "retryButton", "OnPressedRetryButton"),
        (typeof(BubbleText), ".", "OnPressedBubbleText"),
        (typeof(Dimming), ".", "OnPressedDimming"),
        (typeof(ShopPopup), "CloseButton", "OnPressedClose"),
        (typeof(ShopCell), ".", "OnPressedBuyButton"),
        (typeof(SettingPopup), "CloseButton", "OnPressedClose"),
        (typeof(SettingPopup), "bgmToggle", "OnPressedBGMButton"),
        (typeof(SettingPopup), "soundToggle", "OnPressedSoundButton"),
        (typeof(RetryPopup), "HomeButton", "OnPressedHomeButton"),
        (typeof(RetryPopup), "RetryButton", "OnPressedRetryButton"),
        (typeof(StarLackPopup), "CloseButton", "OnPressedClose"),
        (typeof(StarLackPopup), "ShopButton", "OnPressedShopButton"),
        (typeof(StarLackPopup), "AdButton", "OnPressedShowAdButton"),
        (typeof(StarEventPopup), "CloseButton", "OnPressedCloseButton"),
        (typeof(StarEventPopup), "AdButton", "OnPressedWatchAdButton"),
        (typeof(ComingSoonPopup), "CloseButton", "OnPressedClose"),
        (typeof(ComingSoonPopup), "ReviewButton", "OnPressedReviewButton"),
        (typeof(CrossIntersitial), "_closeImage", "OnPressedCloseButton"),
        (typeof(CrossIntersitial), "_contentImage", "OnPressedInter"),
        (typeof(CrossVideo), "_closeImage", "OnPressedCloseButton"),
        (typeof(CrossVideo), "_playButtonImage", "OnPressedCrossVideo"),
        (typeof(BannerVideo), ".", "OnPressedBannerVideo"),
    };

    /// <summary>
    /// Builds and activates the whole scene and returns its root. Awake does not run until the
    /// final SetActive, so every field is filled and wired first.
    /// </summary>
    public static GameObject Build()
    {
        // The texture is created but never drawn; sprites only need to exist and carry names.
        blank = Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f), 100f);
        // Named sprites reuse blank's texture and rect and differ only by name, which Show prints
        // in parentheses.
        Func<string, Sprite> named = n => { var s = Sprite.Create(blank.texture, blank.rect, new Vector2(0.5f, 0.5f), 100f); s.name = n; return s; };
        values = new Dictionary<string, object>
        {
            ["TitleScene.backButton"] = null,
            ["GameSceneManager.transitionTime"] = 0.3f,
            ["PopupManager.dimmingFadeTime"] = 0.2f,
            ["PopupManager.popupAnimationTime"] = 0.3f,
            ["StarAnimation.starCntByOneShot"] = 5,
            ["QuizBoardEffect.shadowScale"] = 1.3f,
            ["QuizBoardEffect.shadowDuration"] = 0.5f,
            ["QuizBoardEffect.goodText"] = new[] { "Great!", "Correct!" },
            ["QuizBoardEffect.badText"] = new[] { "Oops!", "Wrong!" },
            ["AnswerButton.oxSprites"] = new[] { named("O"), named("X"), named("O") },
            ["AnswerButton.checkMarkSprites"] = new[] { named("right"), named("wrong") },
            ["SolvingArea.fourButtonInterval"] = 120f,
            ["SolvingArea.oxButtonLocalPos"] = new Vector2(-160f, 0f),
            ["ShopPopup.titleTextKey"] = "shopTitle",
            ["RetryPopup.titleTextKey"] = "retryTitle",
            ["SettingPopup.titleTextKey"] = "settingTitle",
            ["StarLackPopup.titleTextKey"] = "starLackTitle",
            ["StarEventPopup.titleTextKey"] = "starEventTitle",
            ["ComingSoonPopup.titleTextKey"] = "comingSoonTitle",
            ["ComingSoonPopup.andLink"] = "https://play.google.com/store/apps/details?id=com.example.triviaquiz",
            ["ComingSoonPopup.iosLink"] = "https://apps.apple.com/app/id0000000000",
            ["NewCrossPromotionManager.appName"] = "TriviaQuiz",
            ["NewCrossPromotionManager.downInter"] = true,
            ["NewCrossPromotionManager.downVideo"] = true,
            ["NewCrossPromotionManager.downBannerVideo"] = true,
            ["QuizDataManager.quizAsset"] = Resources.Load<TextAsset>("QuizData"),
        };

        Root = new GameObject("Scene", typeof(RectTransform));
        // Kept inactive so that adding components runs no Awake before their fields are filled.
        Root.SetActive(false);
        // Each manager gets a root child named after its type; the array order is the tree order
        // in which Awake later runs, with Main last.
        foreach (var t in new[] { typeof(GlobalValue), typeof(CountryManager), typeof(PlayerPrefsManager), typeof(QuizDataManager),
            typeof(SoundManager), typeof(InAppPurchaser), typeof(GameSceneManager), typeof(PopupManager), typeof(TutorialManager),
            typeof(StarAnimation), typeof(NewCrossPromotionManager), typeof(Main) })
            Add(Node(Root.transform, t.Name), t);

        // Product ids qp_got_star1 through qp_got_star5.
        Root.GetComponentInChildren<InAppPurchaser>(true).productIds = Enumerable.Range(1, 5).Select(i => "qp_got_star" + i).ToArray();
        var gsm = Root.GetComponentInChildren<GameSceneManager>(true);
        Screens = new Dictionary<SceneType, SceneBase>
        {
            [SceneType.TitleScene] = Get<SceneBase>(gsm, "titleScene"),
            [SceneType.StageSelectScene] = Get<SceneBase>(gsm, "stageSelectScene"),
            [SceneType.InGameScene] = Get<SceneBase>(gsm, "inGameScene"),
            [SceneType.BookMarkScene] = Get<SceneBase>(gsm, "bookMarkScene"),
        };
        // Each screen's star area becomes a Button calling GameSceneManager.OnPressedCoinArea.
        foreach (var screen in Screens.Values) Wire(screen.starArea.gameObject, gsm, "OnPressedCoinArea");

        var igm = Screens[SceneType.InGameScene].GetComponent<InGameManager>();
        var logic = Get<PlayMakerFSM>(igm, "logicFSM");
        // The logic FSM is disabled and its states are built by hand: EnterQuiz finishes into
        // Solving, which moves on Correct or Incorrect to the matching effect state, ending in
        // Feedback or FailPopup. NextQuiz and RetryQuiz are added as global transitions back to
        // EnterQuiz.
        logic.enabled = false;
        var fsm = logic.Fsm;
        fsm.AddState("EnterQuiz", new EnterQuizAction());
        fsm.AddState("Solving");
        fsm.AddState("CorrectEffect", new CorrectEffectAction());
        fsm.AddState("Feedback", new FeedbackAction());
        fsm.AddState("IncorrectEffect", new IncorrectEffectAction());
        fsm.AddState("FailPopup", new FailPopupAction());
        fsm.AddTransition("EnterQuiz", "FINISHED", "Solving");
        fsm.AddTransition("Solving", "Correct", "CorrectEffect");
        fsm.AddTransition("CorrectEffect", "FINISHED", "Feedback");
        fsm.AddTransition("Solving", "Incorrect", "IncorrectEffect");
        fsm.AddTransition("IncorrectEffect", "FINISHED", "FailPopup");
        fsm.AddGlobalTransition("NextQuiz", "EnterQuiz");
        fsm.AddGlobalTransition("RetryQuiz", "EnterQuiz");

        var result = Get<ResultArea>(igm, "resultArea");
        // The result buttons get the text keys next and retry.
        Set(Get<TextCommonButton>(result, "nextButton"), "buttonTextKey", "next");
        Set(Get<TextCommonButton>(result, "retryButton"), "buttonTextKey", "retry");
        ((RectTransform)Get<SolvingArea>(igm, "solvingArea").transform).sizeDelta = new Vector2(600f, 800f);

        var ev = Get<StarEventPopup>(Root.GetComponentInChildren<PopupManager>(true), "starEventPopupPrefab");
        Get<Text>(ev, "costText").text = "+5";
        Get<Text>(ev, "multipleText").text = "x2";

        // Gives the cell prefabs the children under "Views" that StageCellViewsHolder.CollectViews
        // looks up, such as StageButton and StageText.
        var stage = Get<StageGridParams>(Screens[SceneType.StageSelectScene], "gridParams").cellPrefab;
        Add(Node(stage, "Views/StageText"), typeof(Text));
        Add(Node(stage, "Views/StageButton"), typeof(Image), typeof(Shadow), typeof(StageButton2));
        var mark = Get<BookmarkScrollView>(Screens[SceneType.BookMarkScene], "bookmarkScrollView").gridParams.cellPrefab;
        Add(Node(mark, "Views/Button"), typeof(Button));
        Add(Node(mark, "Views/BookmarkNum"), typeof(Text));
        Add(Node(mark, "Views/QuizText"), typeof(Text));
        Add(Node(mark, "Views/BookMarkIcon"), typeof(Image));
        Add(Node(mark, "Views/QuizStartButton"), typeof(Image), typeof(Button));

        var promo = Root.GetComponentInChildren<NewCrossPromotionManager>(true);
        // The interstitial starts inactive and both video panels start transparent, so Show lists
        // none of them at first.
        Get<CrossIntersitial>(promo, "_crossIntersitial").gameObject.SetActive(false);
        Get<CanvasGroup>(Get<CrossVideo>(promo, "_crossVideo"), "_group").alpha = 0f;
        Get<CanvasGroup>(Get<BannerVideo>(promo, "_bannerVideo"), "_group").alpha = 0f;

        // Activating the root runs Awake across the tree in tree order.
        Root.SetActive(true);
        return Root;
    }

    // The objects of the scene that are active, in tree order.
    public static IEnumerable<Transform> Active(Transform t = null)
    {
        // Starts at the root when no transform is given. An object that is not active in the
        // hierarchy stops the walk there, so nothing beneath it is yielded.
        t = t ?? Root.transform;
        if (!t.gameObject.activeInHierarchy) yield break;
        yield return t;
        foreach (Transform c in t)
            foreach (var d in Active(c)) yield return d;
    }

    // NAME, or NAME#k for the k-th active object of that name when several are; NAME may end a
    // path a/b.
    public static string NameOf(Transform t)
    {
        // Numbers are 1-based over all active objects with the same name in tree order. For
        // example, the second of two active "AnswerButton" objects is "AnswerButton#2".
        var same = Active().Where(x => x.name == t.name).ToList();
        return same.Count > 1 ? t.name + "#" + (same.IndexOf(t) + 1) : t.name;
    }

    public static GameObject Find(string name)
    {
        // A suffix after the last '#' is read as k only if it parses as an integer and the '#' is
        // not the first character; otherwise the whole string is the name.
        int k = 1, i = name.LastIndexOf('#');
        if (i > 0 && int.TryParse(name.Substring(i + 1), out k)) name = name.Substring(0, i);
        // The path is matched from the object upward: "a/b" reversed to [b, a] accepts an object b
        // whose parent is named a.
        var path = name.Split('/').Reverse().ToArray();
        return Active().Where(t =>
        {
            var x = t;
            foreach (var part in path)
            {
                if (x == null || x.name != part) return false;
                x = x.parent;
            }
            // The k-th match is taken by skipping k-1 matches, so #0 behaves like #1; no match
            // returns null.
            return true;
        }).Skip(k - 1).FirstOrDefault()?.gameObject;
    }

    /// <summary>
    /// Resolves a path from a transform, or from Root when it starts with "/". ".." goes to the
    /// parent, "." stays in place, and each missing named child is created as a RectTransform
    /// object. Existing children found by name are reused, so the same path yields the same object
    /// every time.
    /// </summary>
    static Transform Node(Transform at, string path)
    {
        var t = path.StartsWith("/") ? Root.transform : at;
        foreach (var part in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
        {
            if (part == "..") t = t.parent;
            else if (part != ".")
            {
                var c = t.Find(part);
                if (c == null)
                {
                    c = new GameObject(part, typeof(RectTransform)).transform;
                    c.SetParent(t, false);
                }
                t = c;
            }
        }
        return t;
    }

    static Component Add(Transform at, params Type[] types) => Add(at.gameObject, types);

    /// <summary>
    /// Adds each type to the object unless it is already there, and returns the component of the
    /// last type. A component already present is neither replaced nor refilled. Only new components
    /// from outside the engine assembly are filled, and each one then receives its Beside
    /// companion.
    /// </summary>
    static Component Add(GameObject go, params Type[] types)
    {
        Component c = null;
        foreach (var t in types)
        {
            c = go.GetComponent(t);
            if (c != null) continue;
            c = go.AddComponent(t);
            if (c.GetType().Assembly != Engine) Fill(c);
            if (Beside.TryGetValue(t, out var b)) Add(go, b);
        }
        return c;
    }

    /// <summary>
    /// Gives each serialized field, from the most basic class down, its fixed value if values has
    /// one, or else a generated one. After that, Parts entries for exactly this type (not for its
    /// base types) are applied.
    /// </summary>
    static void Fill(Component c)
    {
        var type = c.GetType();
        foreach (var f in Fields(type, false))
        {
            if (values.TryGetValue(type.Name + "." + f.Name, out var v)) f.SetValue(c, v);
            else FillField(c, f, c.transform);
        }
        foreach (var (owner, target, part) in Parts.Where(p => p.Item1 == type))
        {
            // The target is first taken as a field of the component; if there is no such field or
            // it holds no object, the target is treated as a path, and "." resolves to the
            // component's own object.
            var at = Get<Object>(c, target);
            var go = (at as Component)?.gameObject ?? at as GameObject ?? Node(c.transform, target).gameObject;
            if (part is Type t) Add(go, t);
            else Wire(go, c, (string)part);
        }
    }

    static void FillField(object owner, FieldInfo f, Transform at)
    {
        var ft = f.FieldType;
        // A field already holding a value is left alone. A Unity object that compares equal to
        // null counts as empty and is filled.
        if (f.GetValue(owner) is object cur && !(cur is Object o && o == null)) return;
        // Place is keyed by the declaring class, so an inherited field is found under its base
        // class name; without an entry, the field name itself is the path.
        string path = Place.TryGetValue(f.DeclaringType.Name + "." + f.Name, out var p) ? p : f.Name;
        bool prefab = f.Name.EndsWith("prefab", StringComparison.OrdinalIgnoreCase);
        if (ft == typeof(string)) f.SetValue(owner, "");
        else if (ft.IsArray && typeof(Object).IsAssignableFrom(ft.GetElementType()))
        {
            var a = Array.CreateInstance(ft.GetElementType(), Counts.TryGetValue(f.Name, out var n) ? n : 1);
            // Elements get numbered paths, e.g. cells gives "cells0" through "cells5". With a "."
            // path, every element sits on the owner's object.
            for (int i = 0; i < a.Length; i++) a.SetValue(Make(ft.GetElementType(), at, path == "." ? path : path + i, false), i);
            f.SetValue(owner, a);
        }
        else if (ft.IsArray) f.SetValue(owner, Array.CreateInstance(ft.GetElementType(), 0));
        else if (typeof(Object).IsAssignableFrom(ft)) f.SetValue(owner, Make(Types.TryGetValue(f.Name, out var t) ? t : ft, at, path, prefab));
        else if (ft.IsClass && ft.IsSerializable && !ft.IsGenericType && !typeof(Delegate).IsAssignableFrom(ft))
        {
            // Plain serializable classes are created and filled recursively, and their object
            // fields are placed relative to the owner's transform.
            var plain = Activator.CreateInstance(ft);
            foreach (var g in Fields(ft, true)) FillField(plain, g, at);
            f.SetValue(owner, plain);
        }
    }

    /// <summary>
    /// Returns the object a field of type t should hold: the shared sprite for Sprite, a new Font,
    /// null for any other asset type, and otherwise a GameObject, Transform or component on the
    /// node at path. A prefab is created outside the scene and registered with Player.Asset. An
    /// engine-typed prefab is named after its path minus the last six characters, so "cellPrefab"
    /// gives "cell"; any other prefab is named after its type.
    /// </summary>
    static object Make(Type t, Transform at, string path, bool prefab)
    {
        if (t == typeof(Sprite)) return blank;
        if (t == typeof(Font)) return new Font();
        if (t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t)) return null;
        Transform node;
        if (prefab)
        {
            node = new GameObject(t.Assembly == Engine ? path.Substring(0, path.Length - 6) : t.Name, typeof(RectTransform)).transform;
            Player.Asset(node.gameObject);
        }
        else node = Node(at, path);
        if (t == typeof(GameObject)) return node.gameObject;
        if (typeof(Transform).IsAssignableFrom(t)) return node;
        // Abstract component types get an Image in their place.
        var c = Add(node, t.IsAbstract ? typeof(Image) : t);
        // A ScrollRect is given a "content" child as its content.
        if (c is ScrollRect sr) sr.content = (RectTransform)Node(node, "content");
        return c;
    }

    /// <summary>
    /// Lists the serialized fields of a type and its bases, most basic class first. The walk stops
    /// at object and, unless plain is set, at the first engine type. A field counts if it is public
    /// or marked SerializeField, and is neither NonSerialized, readonly nor const.
    /// </summary>
    static IEnumerable<FieldInfo> Fields(Type type, bool plain)
    {
        var chain = new List<Type>();
        for (var t = type; t != null && t != typeof(object) && (plain || t.Assembly != Engine); t = t.BaseType) chain.Insert(0, t);
        foreach (var t in chain)
            foreach (var f in t.GetFields(All))
                if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly && !f.IsLiteral)
                    yield return f;
    }

    /// <summary>
    /// A handler with one parameter is attached to a Toggle's onValueChanged; any other is attached
    /// to a Button's onClick. Either way it is bound to the owner instance, and the control is
    /// added only if it is missing.
    /// </summary>
    static void Wire(GameObject go, Component owner, string handler)
    {
        var m = owner.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (m.GetParameters().Length == 1)
            ((Toggle)Add(go, typeof(Toggle))).onValueChanged.AddListener((UnityAction<bool>)m.CreateDelegate(typeof(UnityAction<bool>), owner));
        else
            ((Button)Add(go, typeof(Button))).onClick.AddListener((UnityAction)m.CreateDelegate(typeof(UnityAction), owner));
    }

    /// <summary>
    /// Looks through the class chain for a field of that name at any access level; returns null if
    /// none is found.
    /// </summary>
    static FieldInfo FieldOf(object o, string field)
    {
        for (var t = o.GetType(); t != null; t = t.BaseType)
            if (t.GetField(field, All) is FieldInfo f) return f;
        return null;
    }

    /// <summary>
    /// Returns null when the field is missing or its value is not a T.
    /// </summary>
    static T Get<T>(object o, string field) where T : class => FieldOf(o, field)?.GetValue(o) as T;

    /// <summary>
    /// A missing field makes FieldOf return null, and this call throws.
    /// </summary>
    static void Set(object o, string field, object value) => FieldOf(o, field).SetValue(o, value);
}
