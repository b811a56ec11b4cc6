/*
 * Tests the edge cases the jobs depend on: dial replies applied once and then undone, the capture
 * button with no VuMark or with several, a short drag, unknown page and scene names, and the lock
 * on a bonus entry.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on, where a fault would break them.
/// </summary>
public class RuleTests : AppTest
{
    [Fact]
    public void Same_bonus_flags_apply_once_and_F_flags_lock_again()
    {
        PlayerPrefs.SetInt("vid1Unlocked", 1);
        PlayerPrefs.SetInt("vid2Unlocked", 1);
        Report();
        Assert.Equal(1, PlayerPrefs.GetInt("vid9Unlocked"));

        // Setting vid10 by hand before an identical report shows that an unchanged reply does not
        // apply its flags again.
        PlayerPrefs.SetInt("vid10Unlocked", 1);
        Report();
        Assert.Equal(1, PlayerPrefs.GetInt("vid10Unlocked"));

        // Locking both sources gives the reply F.F.F, which locks vid9 and vid10 again and turns
        // vid9's bar blue.
        PlayerPrefs.SetInt("vid1Unlocked", 0);
        PlayerPrefs.SetInt("vid2Unlocked", 0);
        Report();
        Assert.Contains("HERE=0|6|F.F.F", log.ToString());
        Assert.Equal(0, PlayerPrefs.GetInt("vid9Unlocked"));
        Assert.Equal(0, PlayerPrefs.GetInt("vid10Unlocked"));
        Assert.Equal(blue, ColorOf("vid9/bar"));
    }

    [Fact]
    public void Capture_button_stays_while_another_VuMark_is_seen_and_needs_one()
    {
        Run("tap btnCapture", "wait 0.06");
        // Capturing with no VuMark seen writes no vid0 entries.
        Find("CaptureButton").GetComponent<captureButton>().OnCaptureClick();
        Run("wait 0.02");
        Assert.Equal("capture", Scene);
        Assert.Equal(0, PlayerPrefs.GetInt("vid0Unlocked") + PlayerPrefs.GetInt("vid0Total"));

        // Losing 5 while 3 is still seen keeps the button.
        Run("see 3", "see 5", "wait 0.04", "lose 5");
        Assert.True(Active("CaptureButton"));
        Assert.True(Active("VuMark/3"));
        Assert.False(Active("VuMark/5"));
    }

    [Fact]
    public void Short_drag_is_a_tap_and_keeps_the_page()
    {
        // A 100 swipe counts as a tap, so the page index stays 1 and the pages do not move.
        Run("tap home", "wait 0.04", "swipe left 100");
        Frames(0.5f);
        Assert.Contains("Tap", log.ToString());
        Assert.Equal(1, Find("Canvas/welcome").GetComponent<WelcomePage>().page);
        Assert.Equal(0, Rect("Canvas/welcome").anchoredPosition.x);
    }

    [Fact]
    public void Unknown_page_or_scene_changes_nothing()
    {
        // Unknown names leave the shown page and the scene as they were.
        Find("panel").GetComponent<PanelMenu>().setPanel("nowhere");
        Assert.True(Active("Canvas/videos"));
        Find("Canvas/welcome").GetComponent<WelcomePage>().goScene("nowhere");
        Run("wait 0.02");
        Assert.Equal("welcome", Scene);
        Assert.True(Active("Canvas/videos"));
    }

    [Fact]
    public void Bonus_entry_lock_follows_its_unlock()
    {
        PlayerPrefs.SetInt("vid10Bonus", 1);
        PlayerPrefs.SetInt("vid10Unlocked", 1);
        Run("tap videosMenu");
        Assert.False(Active("vid10/locked"));
        PlayerPrefs.SetInt("vid10Unlocked", 0);
        Run("tap videosMenu");
        Assert.True(Active("vid10/locked"));
    }
}
