/*
 * Each test starts from the welcome scene with the videos page showing and drives the app through
 * Run's text commands (tap, wait, swipe, scroll, see, lose, set) and Frames. It then reads back
 * active objects, sizes, colours, texts, PlayerPrefs and the captured log. What one step writes to
 * PlayerPrefs or the scene is what the next step sees, so the order of the commands matters.
 * StopServer and StartServer bracket the steps that must run with the server gone, and WaitFor
 * polls until background downloads and scene changes finish.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Vuforia;
using Xunit;

/// <summary>
/// One test a job of the app, driven as a user would drive it.
/// </summary>
public class JobTests : AppTest
{
    [Fact]
    public void Launch_lands_on_the_video_page_and_greets_only_once()
    {
        // At launch the scene is welcome, yet the videos page is the one shown and the welcome
        // page is hidden.
        Assert.Equal("welcome", Scene);
        Assert.Contains("OPEN WELCOME", log.ToString());
        Assert.True(Active("Canvas/videos"));
        Assert.False(Active("Canvas/welcome"));
        // The page begins 150 below the top edge, and its height is the 1920 screen minus 150
        // above and 190 below, which is 1580.
        Assert.Equal(-150, Rect("Canvas/videos").anchoredPosition.y);
        Assert.Equal(1920 - 150 - 190, Rect("Canvas/videos").sizeDelta.y);

        // A saved scroll, an open info panel and a landscape screen are left behind so the second
        // launch can be seen to reset each of them.
        PlayerPrefs.SetFloat("ScrollY", 300);
        PlayerPrefs.SetFloat("vid11IsOpen", 1);
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        // Quit and then Start on the same data folder act as a second launch; clearing the log
        // first keeps the first greeting out of the check at the end.
        Engine.Quit();
        log.GetStringBuilder().Clear();
        Example.Start(data);

        // Setting the orientation swaps width and height, so portrait must again give a width
        // below the height, 1080 by 1920.
        Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
        Assert.True(Screen.width < Screen.height);
        Assert.Equal(0, PlayerPrefs.GetFloat("ScrollY"));
        Assert.Equal(0, PlayerPrefs.GetFloat("vid11IsOpen"));
        Assert.Equal("welcome", Scene);
        Assert.DoesNotContain("OPEN WELCOME", log.ToString());
    }

    [Fact]
    public void Welcome_pages_follow_swipes_and_proceed_opens_how_to()
    {
        // The wait lets the welcome scene open before the swipe, each Frames(0.5f) lets the slide
        // finish, and one swipe moves the pages by 1110.
        Run("tap home", "wait 0.04", "swipe left");
        Frames(0.5f);
        Assert.Equal(-1110, Rect("Canvas/welcome").anchoredPosition.x);
        Run("swipe right");
        Frames(0.5f);
        Assert.Equal(0, Rect("Canvas/welcome").anchoredPosition.x);

        Run("tap proceed");
        Assert.True(Active("Canvas/howTo"));
        Assert.False(Active("Canvas/welcome"));
    }

    [Fact]
    public void Panel_button_shows_its_page_alone_and_capture_turns_on_AR()
    {
        Run("tap captureMenu");

        // Of the five pages, only capture is left active.
        Assert.Equal(new[] { "capture" }, new[] { "welcome", "screenLocations", "howTo", "capture", "videos" }.Where(p => Active("Canvas/" + p)));
        Assert.Equal(green, ColorOf("captureMenu"));
        Assert.Equal(blue, ColorOf("videosMenu"));
        // While capture is shown, the AR camera and the VuMark replace the main camera and the
        // backdrop, and leaving capture turns the AR camera off again.
        Assert.True(Active("ARCamera") && Active("VuMark"));
        Assert.False(Active("MainCamera") || Active("Backdrop"));
        Assert.Equal(1, PlayerPrefs.GetInt("vid1Count"));

        Run("tap howToMenu");
        Assert.True(Active("Canvas/howTo"));
        Assert.False(Active("ARCamera"));
    }

    [Fact]
    public void Burger_slides_the_side_menu_in_and_out()
    {
        // The side menu rests at -442, and two taps bring it to 0 and back.
        Assert.Equal(-442, Rect("side").anchoredPosition.x);
        Run("tap burger");
        Frames(0.5f);
        Assert.Equal(0, Rect("side").anchoredPosition.x);
        Run("tap burger");
        Frames(0.5f);
        Assert.Equal(-442, Rect("side").anchoredPosition.x);
    }

    [Fact]
    public void Scrolling_stops_at_each_page_limit()
    {
        // A 5000 scroll on the video list stops at 11 × 111 = 1221.
        Run("scroll videos 5000");
        Assert.Equal(11 * 111, Rect("Canvas/videos/content").anchoredPosition.y);
        Run("tap howToMenu", "scroll Canvas/howTo 5000");
        // The how-to page stops at 2047 × 1265 / 1080, about 2397.64; scrolling back by 4000 then
        // gives about -1602.36, so that move meets no stop.
        Assert.Equal(2047 * 1265 / 1080f, Rect("Canvas/howTo/content").anchoredPosition.y, 2);
        Run("scroll Canvas/howTo -4000");
        Assert.Equal(2047 * 1265 / 1080f - 4000, Rect("Canvas/howTo/content").anchoredPosition.y, 2);

        // In the how-to scene the content stops at its 4000 height less the 1574.4 left between
        // the 153.6 top bar and the 192 bottom bar, which is 2425.6.
        Run("tap btnHowTo", "wait 0.1", "scroll howTo 5000");
        Assert.Equal(4000 - (1920 - 153.6f - 192), Rect("howTo/content").anchoredPosition.y, 2);
    }

    [Fact]
    public void Bottom_menu_loads_its_scene_under_a_loading_screen()
    {
        // Scrolling and opening vid2's panel first shows that leaving through the bottom menu
        // clears both saved values.
        Run("scroll videos 100", "tap vid2/more");
        Run("tap btnHowTo");
        Assert.True(Active("LoadingScreen(Clone)"));
        Assert.Equal(0, PlayerPrefs.GetFloat("ScrollY"));
        Assert.Equal(0, PlayerPrefs.GetInt("vid2IsOpen"));

        // The 0.06 wait lets the loading screen finish and the howTo scene open.
        Run("wait 0.06");
        Assert.Equal("howTo", Scene);
        Assert.Equal(153.6f, Rect("MenuTop(Clone)").sizeDelta.y, 2);
        Assert.Equal(192, Rect("MenuBottom(Clone)").sizeDelta.y, 2);
        Assert.Equal(-153.6f, Rect("CanvasAll/howTo").anchoredPosition.y, 2);
        Assert.Equal(1920 - 153.6f - 192, Rect("CanvasAll/howTo").sizeDelta.y, 2);
        Assert.Equal(green, ColorOf("btnHowTo"));
        Assert.Equal(blue, ColorOf("btnVideos"));

        Run("tap back", "wait 0.04");
        Assert.Equal("welcome", Scene);
    }

    [Fact]
    public void A_seen_VuMark_shows_its_story_and_capture_unlocks_its_video()
    {
        // Seeing VuMark 3 activates its child, adds a Story3 copy under it, shows the capture
        // button and puts vid3's poster on the background.
        Run("tap home", "tap start", "wait 0.06", "see 3", "wait 0.04");
        Assert.True(Active("VuMark/3"));
        Assert.Contains(Find("VuMark/3").transform.Cast<Transform>(), t => t.name == "Story3(Clone)");
        Assert.True(Active("CaptureButton"));
        Assert.False(Active("AimYourDevice"));
        Assert.Equal("vid3Poster", Find("BackgroundPoster").GetComponent<MeshRenderer>().material.name);

        Run("lose 3");
        Assert.False(Active("VuMark/3"));
        Assert.False(Active("CaptureButton"));
        Assert.True(Active("AimYourDevice"));

        // Capturing while 3 is seen unlocks vid3, counts it once and opens the vid3 scene.
        Run("see 3", "tap CaptureButton", "wait 0.04");
        Assert.Equal(1, PlayerPrefs.GetInt("vid3Unlocked"));
        Assert.Equal(1, PlayerPrefs.GetInt("vid3Total"));
        Assert.Equal("vid3", Scene);
    }

    [Fact]
    public void Library_shows_unlocked_videos_and_a_notice_for_locked_ones()
    {
        PlayerPrefs.SetInt("vid2Unlocked", 1);
        Run("tap videosMenu");
        // With only vid2 unlocked, the caption counts 1 of 8 and only vid2's bar is green.
        Assert.Equal("You have unlocked 1 of 8 Videos", TextOf("caption"));
        Assert.Equal(green, ColorOf("vid2/bar"));
        Assert.Equal(blue, ColorOf("vid1/bar"));
        Assert.True(Active("vid2/unlocked") && !Active("vid2/locked"));

        // A locked video opens the videoLocked notice; once x closes it, Find throws because the
        // copy is gone.
        Run("tap vid1/bar");
        Assert.True(Active("videoLocked(Clone)/locked"));
        Assert.False(Active("videoLocked(Clone)/package"));
        Run("tap x", "wait 0.02");
        Assert.Throws<System.ArgumentException>(() => Find("videoLocked(Clone)"));

        Run("tap vid2/bar");
        Assert.True(Active("Canvas/loading"));
        Run("wait 0.02");
        Assert.Equal("vid2", Scene);
    }

    [Fact]
    public void Info_panel_expands_collapses_and_comes_back_open()
    {
        // More makes the row 333 high, three times its closed 111, and less shrinks it back.
        Run("tap vid3/more");
        Assert.Equal(333, Rect("vid3").sizeDelta.y);
        Assert.True(Active("vid3/thumb") && Active("vid3/body") && Active("vid3/less"));
        Assert.False(Active("vid3/more"));
        Run("tap vid3/less");
        Assert.Equal(111, Rect("vid3").sizeDelta.y);
        Assert.False(Active("vid3/less"));

        // Reloading the videos scene while the panel is open shows that the panel comes back open.
        Run("tap vid3/more");
        UnityEngine.SceneManagement.SceneManager.LoadScene("videos");
        Run("wait 0.06");
        Assert.Equal(333, Rect("vid3").sizeDelta.y);
        Assert.True(Active("vid3/less"));
    }

    [Fact]
    public void Dial_reports_the_unlocked_count_and_turns_to_the_reply()
    {
        // Two unlocked videos are reported as 2 of 6 with the reply T.F.F, which unlocks vid9 but
        // not vid10.
        PlayerPrefs.SetInt("vid1Unlocked", 1);
        PlayerPrefs.SetInt("vid4Unlocked", 1);
        Report();
        Assert.Contains("HERE=2|6|T.F.F", log.ToString());
        Assert.Equal(1, PlayerPrefs.GetInt("vid9Unlocked"));
        Assert.Equal(0, PlayerPrefs.GetInt("vid10Unlocked"));
        Assert.Equal(green, ColorOf("vid9/bar"));
        // After 1.1 seconds the needle sits at -(2 / 6 × 124 - 62), about 20.67 degrees.
        Frames(1.1f);
        Assert.Equal(-(2 / 6f * 124 - 62), Rect("needle").localRotation.eulerAngles.z, 2);

        // With the server stopped, the dial's later steps must fail without logging an exception;
        // the finally block restarts the server even when a step throws.
        StopServer();
        try
        {
            Frames(5.1f);
            Run("wait 1.5");
        }
        finally
        {
            StartServer();
        }
        Assert.DoesNotContain("Exception", log.ToString());
    }

    [Fact]
    public void Download_writes_the_video_to_the_data_folder()
    {
        // The 200000 bytes are each their index modulo 256, so the copy can be compared byte for
        // byte, and they take more than three 65536-byte reads.
        var video = Enumerable.Range(0, 200000).Select(i => (byte)i).ToArray();
        File.WriteAllBytes(Path.Combine(videos, "vid5.mp4"), video);
        Run("tap vid5/download");
        // While the download runs, the title shows progress after Video 5, and it returns to Video
        // 5 once the file is written.
        Assert.StartsWith("Video 5 ... ", TextOf("vid5/title"));
        WaitFor(() => File.Exists(Path.Combine(data, "vid5.mp4")));
        Assert.Equal(video, File.ReadAllBytes(Path.Combine(data, "vid5.mp4")));
        Assert.Equal("Video 5", TextOf("vid5/title"));

        // No vid7 file is in the videos folder, so its download fails: the title returns and
        // nothing is written.
        Run("tap vid7/download");
        WaitFor(() => TextOf("vid7/title") == "Video 7");
        Assert.False(File.Exists(Path.Combine(data, "vid7.mp4")));
    }

    [Fact]
    public void Video_plays_in_landscape_then_the_scoreboard_leads_back()
    {
        PlayerPrefs.SetInt("vid6Unlocked", 1);
        // Playing an unlocked video logs the movie call, then the scoreboard opens in landscape.
        Run("tap vid6/bar", "wait 0.3");
        Assert.Contains("PlayFullScreenMovie http://www.elratec.example/mah/vmwaregls18/videos/vid6.mp4", log.ToString());
        Assert.Equal("scoreboard", Scene);
        Assert.True(Screen.width > Screen.height);
        Assert.Equal("1 of 8 Videos", TextOf("ScoreText"));
        // The continue button is 0.17 of 1080 wide, which is 183.6.
        Assert.Equal(1080 * 0.17f, Rect("continueButton").sizeDelta.x, 2);

        // Continue turns the screen back to portrait at once, while the videos scene opens later,
        // hence the WaitFor.
        Run("tap continueButton");
        Assert.True(Screen.width < Screen.height);
        WaitFor(() => Scene == "videos");
        Assert.Equal("videos", Scene);
    }

    [Fact]
    public void Capture_page_flags_write_the_unlocks_and_refresh_the_library()
    {
        PlayerPrefs.SetInt("vid1Unlocked", 1);
        // The set commands raise fields on the capture page, and the 0.02 wait gives the page a
        // frame to act on them.
        Run("tap captureMenu", "set Canvas/capture capturePage.unlock2 true", "set Canvas/capture capturePage.unlock7 true", "set Canvas/capture capturePage.update true", "wait 0.02");
        // vid1, unlocked before, reads 0 afterwards, so the write sets all eight entries from the
        // flags.
        Assert.Equal(new[] { 0, 1, 0, 0, 0, 0, 1, 0 }, Enumerable.Range(1, 8).Select(n => PlayerPrefs.GetInt("vid" + n + "Unlocked")));
        Assert.Equal("You have unlocked 2 of 8 Videos", TextOf("caption"));
    }

    [Fact]
    public void Loading_dots_follow_the_quarter_seconds()
    {
        Find("Canvas/loading").SetActive(true);
        var dots = new[] { "Loading", "Loading.", "Loading..", "Loading..." };
        for (int i = 0; i < 50; i++)
        {
            // Each frame's dot count comes from the fraction of fixedTime read before that frame:
            // at 1.26 seconds, 0.26 × 4 = 1.04 gives one dot. Fifty frames of 0.02 cover one
            // second and so every count.
            float time = Time.fixedTime;
            Engine.Frame();
            Assert.Equal(dots[(int)((time - (int)time) * 4)], TextOf("Canvas/loading/text"));
        }
    }

    [Fact]
    public void Poster_gets_a_Poster_child_with_the_material()
    {
        var holder = new GameObject("holder");
        holder.SetActive(false);
        var poster = holder.AddComponent<VuMarkPoster>();
        var material = new Material();
        // A second setMaterial with the same material still leaves a single Poster child.
        poster.setMaterial(material);
        poster.setMaterial(material);
        Assert.Equal(1, holder.transform.childCount);
        Assert.Equal("Poster", holder.transform.GetChild(0).name);
        Assert.Same(material, holder.transform.GetChild(0).GetComponent<MeshRenderer>().material);

        // After Vuforia starts, the Poster is added after the existing StoryBlank child, and
        // turning the placeholder on and off adds no second child.
        VuforiaRuntime.Instance.InitVuforia();
        var placeholder = new GameObject("placeholder");
        placeholder.SetActive(false);
        new GameObject("StoryBlank").transform.SetParent(placeholder.transform, false);
        var later = placeholder.AddComponent<VuMarkPoster>();
        placeholder.SetActive(true);
        placeholder.SetActive(false);
        placeholder.SetActive(true);
        later.setMaterial(material);
        Assert.Equal(new[] { "StoryBlank", "Poster" }, placeholder.transform.Cast<Transform>().Select(t => t.name));
        Assert.Same(material, placeholder.transform.GetChild(1).GetComponent<MeshRenderer>().material);
    }
}
