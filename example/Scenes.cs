// The app's scenes and prefabs, as Unity's editor would hold them: each is built from the project's
// own components with their fields set, and the buttons and scroll views bound as Unity's UI would
// bind them.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

/// <summary>
/// What tapping or scrolling this object does.
/// </summary>
public class Tap : MonoBehaviour
{
    /// <summary>
    /// Example's tap command runs click and its scroll command runs scroll. OnTap sets click, and
    /// the scroll pages and video page set scroll.
    /// </summary>
    public Action click, scroll;
}

public static class Scenes
{
    /// <summary>
    /// Handed to every component with blue and green fields, so they all share the same two
    /// colours.
    /// </summary>
    static readonly Color blue = new Color(0.1f, 0.4f, 0.8f), green = new Color(0.2f, 0.7f, 0.3f);

    /// <summary>
    /// A prefab builder runs each time Engine.Instantiate makes a "(Clone)" object, and a scene
    /// builder runs each time Engine loads that scene, so every load starts from new objects.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterPrefab("MenuTop", g =>
        {
            // The prefab's root is sized directly rather than made, because Instantiate supplies
            // the object; the bar is 1080 by 150.
            var menu = Size(g, 1080, 150).AddComponent<MenuTop>();
            OnTap(Make("back", g), () => menu.goScene("welcome"));
        });
        Engine.RegisterPrefab("MenuBottom", g =>
        {
            var menu = Size(g, 1080, 190).AddComponent<MenuBottom>();
            menu.blue = blue;
            menu.green = green;
            // Each button is both stored on MenuBottom and bound to open its scene; for example,
            // btnCapture opens capture.
            menu.btnHowTo = Button("btnHowTo", g, () => menu.sceneGo("howTo"));
            menu.btnCapture = Button("btnCapture", g, () => menu.sceneGo("capture"));
            menu.btnVideos = Button("btnVideos", g, () => menu.sceneGo("videos"));
        });
        Engine.RegisterPrefab("LoadingScreen", g =>
        {
            g.AddComponent<LoadingTextAnimation>();
            Make("text", g).AddComponent<Text>();
        });
        Engine.RegisterPrefab("videoLocked", g =>
        {
            // The x button is kept on the page, and tapping it calls clickContinue. The locked and
            // package objects are empty children.
            var page = g.AddComponent<videoLockedPage>();
            Make("locked", g);
            Make("package", g);
            page.xButton = Make("x", g);
            OnTap(page.xButton, page.clickContinue);
        });
        // Nineteen prefabs that hold only a MeshRenderer: Poster, Clouds and StoryBlank, then a
        // Story n and a vid n Poster for each n from 1 to 8, such as Story3 and vid3Poster.
        var blanks = new[] { "Poster", "Clouds", "StoryBlank" }.Concat(Enumerable.Range(1, 8).SelectMany(n => new[] { "Story" + n, "vid" + n + "Poster" }));
        foreach (var name in blanks) Engine.RegisterPrefab(name, g => g.AddComponent<MeshRenderer>());

        Engine.RegisterScene("Splash", () => Make("Splash").AddComponent<Splash>());
        Engine.RegisterScene("welcome", Welcome);
        Engine.RegisterScene("howTo", () =>
        {
            var canvas = Make("CanvasAll");
            // In its own scene the howTo page scrolls through its own ScrollPage.ScrollCheck,
            // which is handed the page. The canvas and the page are linked both ways.
            var howTo = ScrollPage("howTo", canvas, 4000, page => page.GetComponent<ScrollPage>().ScrollCheck(page));
            howTo.GetComponent<ScrollPage>().CanvasAll = canvas;
            canvas.AddComponent<CanvasAll>().Content = howTo;
        });
        Engine.RegisterScene("capture", Capture);
        Engine.RegisterScene("videos", () =>
        {
            var canvas = Make("CanvasAll");
            // Built as in welcome; the loading overlay is attached afterwards because VideoPage
            // leaves it unset.
            var videos = VideoPage(canvas);
            canvas.AddComponent<CanvasAll>().Content = videos;
            videos.GetComponent<VideoPage>().loading = Loading(canvas);
        });
        for (int n = 1; n <= 11; n++)
        {
            // scene is declared inside the loop, so each builder keeps its own name. A closure
            // over n would see 12 in every builder.
            string scene = "vid" + n;
            Engine.RegisterScene(scene, () =>
            {
                // who is set to the scene's own name, such as "vid4".
                Make("player").AddComponent<vidPlayer>().who = scene;
                Make("fade").AddComponent<loadingFadeIn>();
            });
        }
        Engine.RegisterScene("scoreboard", () =>
        {
            var canvas = Make("Canvas");
            var board = canvas.AddComponent<scoreboard>();
            board.ScoreText = Make("ScoreText", canvas);
            board.ScoreText.AddComponent<Text>();
            board.continueButton = Make("continueButton", canvas);
            OnTap(board.continueButton, board.ContinueClick);
            board.blackScreen = Make("blackScreen", canvas);
            // The black screen starts hidden.
            board.blackScreen.SetActive(false);
        });
    }

    static void Welcome()
    {
        var canvas = Make("Canvas");
        var main = canvas.AddComponent<MainCanvas>();
        main.blue = blue;
        main.green = green;
        var bread = Make("bread", canvas, 1080, 150).AddComponent<BreadMenu>();
        bread.canvas = canvas;
        // home and burger sit on the bread bar and call its GoWelcome and BreadToggle.
        OnTap(Make("home", bread.gameObject), bread.GoWelcome);
        OnTap(Make("burger", bread.gameObject), bread.BreadToggle);
        var side = Make("side", canvas).AddComponent<SideMenu>();
        side.canvas = canvas;
        // BreadMenu is given the side menu's object. The side menu's two entries call SideMenu's
        // own GoWelcome and GoScreens.
        bread.side = side.gameObject;
        OnTap(Make("sideWelcome", side.gameObject), side.GoWelcome);
        OnTap(Make("sideScreens", side.gameObject), side.GoScreens);
        var welcome = Make("welcome", canvas).AddComponent<WelcomePage>();
        welcome.page2 = new Texture2D(720, 1280);
        // page1 holds only the proceed button, which calls MainCanvas.Proceed; page2's start
        // button leads to the capture scene.
        OnTap(Make("proceed", Make("page1", welcome.gameObject)), main.Proceed);
        var page2 = Make("page2", welcome.gameObject);
        Make("picture", page2);
        Make("text", page2);
        OnTap(Make("start", page2), () => welcome.goScene("capture"));
        // Both scroll pages report to MainCanvas.ScrollCheck, each passing its own page object;
        // they are 3000 and 4000 high.
        ScrollPage("screenLocations", canvas, 3000, main.ScrollCheck);
        ScrollPage("howTo", canvas, 4000, main.ScrollCheck);
        var capture = Make("capture", canvas).AddComponent<capturePage>();
        Make("content", capture.gameObject);
        capture.videos = VideoPage(canvas);
        capture.videos.GetComponent<VideoPage>().loading = Loading(canvas);
        var panel = Make("panel", canvas).AddComponent<PanelMenu>();
        panel.canvas = canvas;
        // The foreach variable is new on each pass, so howToMenu calls setPanel("howTo"),
        // captureMenu calls setPanel("capture"), and videosMenu calls setPanel("videos").
        foreach (var page in new[] { "howTo", "capture", "videos" }) Button(page + "Menu", panel.gameObject, () => panel.setPanel(page));
        Make("captureButton", canvas);
        Make("Backdrop", canvas);
        Make("MainCamera").AddComponent<Camera>();
        // The AR camera and the VuMark exist in this scene but start switched off.
        Make("ARCamera").SetActive(false);
        Make("VuMark").SetActive(false);
        // Every public GameObject field of MainCanvas except menu gets the object whose path ends
        // with the field's name. This must come after all the Make calls, and each such field
        // needs an object of that name, or Find throws.
        foreach (var field in typeof(MainCanvas).GetFields().Where(f => f.FieldType == typeof(GameObject) && f.Name != "menu"))
        {
            field.SetValue(main, Example.Find(field.Name));
        }
    }

    static void Capture()
    {
        var canvas = Make("CanvasAll");
        canvas.AddComponent<CanvasAll>().Content = Make("content", canvas);
        var aim = Make("AimYourDevice", canvas);
        var hint = aim.AddComponent<AimYourDevice>();
        hint.CanvasAll = canvas;
        hint.AimYourDevicePng = new Texture2D(540, 200);
        var button = Make("CaptureButton", canvas);
        var capture = button.AddComponent<captureButton>();
        capture.CanvasAll = canvas;
        OnTap(button, capture.OnCaptureClick);

        var ar = Make("ARCamera");
        ar.AddComponent<Camera>();
        ar.AddComponent<StartVuforia>();
        // Vuforia's behaviour and its error handler start disabled, so the engine sends them no
        // Start or Update until something enables them.
        ar.AddComponent<VuforiaBehaviour>().enabled = false;
        ar.AddComponent<DefaultInitializationErrorHandler>().enabled = false;
        var camera = Make("Camera", ar);
        camera.AddComponent<Camera>();
        camera.AddComponent<CopyCameraParent>();

        var vuMark = Make("VuMark");
        vuMark.AddComponent<VuMarkBehaviour>();
        vuMark.AddComponent<DefaultTrackableEventHandler>();
        // VuMarkHandler receives the same canvas, capture button and aim hint that VuMarkIdToScene
        // receives below.
        var handler = vuMark.AddComponent<VuMarkHandler>();
        handler.CanvasAll = canvas;
        handler.CaptureButton = button;
        handler.AimYourDevice = aim;
        // Eight children named "1" to "8", each with VuMarkStory and markerEnabled, followed by a
        // clouds child.
        for (int n = 1; n <= 8; n++)
        {
            var story = Make(n.ToString(), vuMark);
            story.AddComponent<VuMarkStory>();
            story.AddComponent<markerEnabled>();
        }
        Make("clouds", vuMark).AddComponent<VuMarkClouds>();

        var posters = Make("Posters").AddComponent<VuMarkIdToScene>();
        posters.CanvasAll = canvas;
        posters.CaptureButton = button;
        posters.AimYourDevice = aim;
        for (int n = 1; n <= 8; n++)
        {
            // The fields vid1Poster to vid8Poster are set by name, each to a material of the same
            // name; for example, vid5Poster gets a material called "vid5Poster".
            typeof(VuMarkIdToScene).GetField("vid" + n + "Poster").SetValue(posters, new Material { name = "vid" + n + "Poster" });
            Make(n.ToString(), posters.gameObject).AddComponent<VuMarkPoster>();
        }
        // BackgroundPoster is a root of its own, not a child of Posters.
        posters.BackgroundPoster = Make("BackgroundPoster");
        posters.BackgroundPoster.AddComponent<MeshRenderer>();
    }

    /// <summary>
    /// Builds videos/content: a header whose frame holds the 840 by 450 dial and its needle, a
    /// caption, and a library of eleven entries. Both welcome and the videos scene use it.
    /// </summary>
    static GameObject VideoPage(GameObject parent)
    {
        var videos = Make("videos", parent);
        var page = videos.AddComponent<VideoPage>();
        page.blue = blue;
        page.green = green;
        var content = Make("content", videos);
        page.dial = Make("dial", Make("frame", Make("header", content)), 840, 450);
        page.dial.AddComponent<DialContact>().videos = videos;
        Make("needle", page.dial);
        page.caption = Make("caption", content, 1020, 100);
        page.caption.AddComponent<Text>();
        page.library = Make("library", content);
        // Each entry, vid n, is 1080 by 111 and starts collapsed: thumb, body and less are hidden
        // while more shows, and both more and less call ToggleClick.
        for (int n = 1; n <= 11; n++)
        {
            var entry = Make("vid" + n, page.library, 1080, 111);
            entry.AddComponent<Image>();
            var toggle = entry.AddComponent<ToggleVideoInfoButton>();
            var preload = entry.AddComponent<PreloadVideoLibrary>();
            // entry is declared inside the loop, so each bar plays its own entry.
            Button("bar", entry, () => page.VideoLibraryPlay(entry));
            Make("title", entry).AddComponent<Text>().text = "Video " + n;
            Make("locked", entry).AddComponent<Image>();
            Make("unlocked", entry).AddComponent<Image>();
            Make("thumb", entry).AddComponent<Image>().gameObject.SetActive(false);
            Make("body", entry).AddComponent<Text>().gameObject.SetActive(false);
            Button("more", entry, toggle.ToggleClick);
            Button("less", entry, toggle.ToggleClick).SetActive(false);
            OnTap(Make("download", entry), preload.BeginPreload);
        }
        // Example's scroll command moves the first child, content, and this action then runs
        // ScrollCheck on the library.
        videos.AddComponent<Tap>().scroll = () => page.ScrollCheck(page.library);
        return videos;
    }

    static GameObject ScrollPage(string name, GameObject parent, int height, Action<GameObject> check)
    {
        var page = Make(name, parent);
        page.AddComponent<ScrollPage>().content = new Texture2D(1080, height);
        // Made first so it becomes the page's first child, which is the object Example's scroll
        // command moves before calling check with the page.
        Make("content", page);
        page.AddComponent<Tap>().scroll = () => check(page);
        return page;
    }

    static GameObject Loading(GameObject parent)
    {
        var loading = Make("loading", parent);
        loading.AddComponent<LoadingTextAnimation>();
        Make("text", loading).AddComponent<Text>();
        return loading;
    }

    static GameObject Button(string name, GameObject parent, Action click)
    {
        var button = Make(name, parent);
        button.AddComponent<Image>();
        OnTap(button, click);
        return button;
    }

    /// <summary>
    /// Every call adds another Tap, and Example's tap command runs only the first Tap on an object.
    /// </summary>
    static void OnTap(GameObject g, Action click) => g.AddComponent<Tap>().click = click;

    /// <summary>
    /// A new GameObject begins as a root of the scene. Given a parent, it moves under that parent
    /// and keeps its local values, since worldPositionStays is false. Sizes default to 100 by 100.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float width = 100, float height = 100)
    {
        var g = Size(new GameObject(name), width, height);
        if (parent != null) g.transform.SetParent(parent.transform, false);
        return g;
    }

    /// <summary>
    /// Returns g so calls can chain; g must already have a RectTransform.
    /// </summary>
    static GameObject Size(GameObject g, float width, float height)
    {
        g.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
        return g;
    }
}
