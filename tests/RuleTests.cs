/*
 * Checks the edge cases behind the jobs with the same HostTest commands. These cover the
 * screen-ratio branch, character counting across finds and losses, the Escape time window, detail
 * panels with no link or an already played video, particle scaling, clicks during the recording
 * countdown and a dataset that fails to load.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : HostTest
{
    [Fact]
    public void AutoUI_MatchesWidthOnScreensNarrowerThanTheReference()
    {
        // At 1080 by 2340, about 0.46 wide per unit of height, the canvas matches width (0) and
        // the iPhone picture is shown.
        var output = Start(1080, 2340);
        Assert.Equal(0f, Get<CanvasScaler>("Canvas").matchWidthOrHeight);
        Assert.Contains("* show iphoneSpr", output);
    }

    [Fact]
    public void CameraModel_KeepsTheCountForTheSameCardResetsItForAnotherAndClearsAfterALoss()
    {
        Start();
        ScanAfterVideo("phone01");
        // Finding the same card again moves on to its next character, while a different card
        // starts its own characters at chan1.
        Assert.Contains("* show phone01.chan2", Do("found phone01", "lost phone01", "found phone01"));
        Assert.Contains("* show phone02.chan1", Do("lost phone01", "found phone02"));
        // After a loss the found name stays for at least 19.5 s and is gone by 20.1 s, with both
        // names null and the saved count set to -1.
        Do("lost phone02", "wait 19.5");
        Assert.Equal("phone02", CameraModel.GetInstance().foundName);
        Do("wait 0.6");
        Assert.Null(CameraModel.GetInstance().foundName);
        Assert.Null(CameraModel.GetInstance().lostName);
        Assert.Equal(-1, PlayerPrefs.GetInt(CardInfo.fourFoundNumber));
    }

    [Fact]
    public void FourManger_HidesNothingBeforeAFindAndCyclesBackOnTheFifth()
    {
        Start();
        Do("click mainSaoBtn", "found phone01", "wait 1.2");
        // A loss before any character was shown hides nothing and throws no exception.
        Assert.DoesNotContain("* hide phone01", Do("lost phone01"));
        Assert.DoesNotContain("Exception:", Printed);
        // Four find and loss pairs show chan1 to chan4, and the fifth find wraps back to chan1.
        for (int i = 1; i <= 4; i++) Assert.Contains("* show phone01.chan" + i, Do("found phone01", "lost phone01"));
        Assert.Contains("* show phone01.chan1", Do("found phone01"));
        Assert.DoesNotContain("Exception:", Printed);
    }

    [Fact]
    public void MainUI_BackFromTheDetailPanelReturnsToTheListAndEscapeQuitsOnlyTwiceWithin2s()
    {
        Start();
        Do("click saomiaoBtn", "click item1.cameraBtn");
        Assert.True(Shown("videoBtn"));
        // Back from the detail panel returns to the list over the main screen and hides the video
        // button.
        Do("click backBtn");
        Assert.True(Shown("saoMiaoList") && Shown("mainObj"));
        Assert.False(Shown("videoBtn"));
        // Two Escapes 2.1 s apart do not quit; a third, 1.5 s after the second, does quit and sets
        // Engine.Quitting.
        Assert.DoesNotContain("* quit", Do("key Escape", "wait 2.1", "key Escape"));
        Assert.Contains("* quit", Do("wait 1.5", "key Escape"));
        Assert.True(Engine.Quitting);
    }

    [Fact]
    public void RawUI_HidesBuyWithoutAURLAndAutoPlaysOnlyAnUnplayedConfig()
    {
        Start();
        // Item2's config has no buy link, so the buy button is hidden, and its first opening
        // autoplays rawTiananmen.
        Do("click saomiaoBtn", "click item2.imgBtn");
        Assert.False(Shown("raw.buyBtn"));
        Assert.Contains("plays rawTiananmen.mp4", Do("wait 1.7"));
        // Reopened after that play, the panel stays up with no video, since the config has already
        // been played.
        Do("click raw.closeBtn", "click video.closeBtn", "wait 0.6", "click item2.imgBtn");
        Assert.DoesNotContain("* show videoUI", Do("wait 1.7"));
        Assert.True(Shown("raw.xqObj"));
    }

    [Fact]
    public void EffectScale_ScalesBothCurveModesAndCountsANegativeScaleByItsSize()
    {
        Start();
        // At the first scale the smoke has start size 0.5, emission rate 2.5 to 10 and shape
        // radius 1.
        Do("tap", "wait 0.2");
        var smoke = Get<ParticleSystem>("effect1.smoke");
        Assert.Equal(0.5f, smoke.main.startSize.constant);
        Assert.Equal((2.5f, 10f), (smoke.emission.rateOverTime.constantMin, smoke.emission.rateOverTime.constantMax));
        Assert.Equal(1f, smoke.shape.radius);
        // With x scale -2 the sparks take sizes 0.4 to 1.2 and radius 2, so -2 counts by its size,
        // while the smoke radius stays 1.
        Find("effect1").transform.localScale = new Vector3(-2, 2, 2);
        Do("wait 0.1");
        var sparks = Get<ParticleSystem>("effect1.sparks").main.startSize;
        Assert.Equal((0.4f, 1.2f), (sparks.constantMin, sparks.constantMax));
        Assert.Equal(1f, smoke.shape.radius);
        Assert.Equal(2f, Get<ParticleSystem>("effect1.sparks").shape.radius);
    }

    [Fact]
    public void VideoPhoto_IgnoresClicksInTheCountdownAndStopsOnAClickWhileRecording()
    {
        Start();
        // A click during the countdown is logged as ignored because the EventSystem is off, raises
        // no exception, and recording still begins.
        Assert.Contains("ignored: the EventSystem is off", Do("click mainSaoBtn", "click video", "wait 1", "click video", "wait 2.1"));
        Assert.DoesNotContain("Exception:", Printed);
        Assert.Equal("videoREC", Get<VideoPhoto>("video").btnType);
        // A click while recording stops it, sets btnType back to video and restores the scroll UI.
        Assert.Contains("* ShareREC stopped", Do("wait 1", "click video"));
        Assert.Equal("video", Get<VideoPhoto>("video").btnType);
        Assert.Equal(1f, Find("video.scrollUI").transform.localScale.y);
    }

    [Fact]
    public void LoadDataSet_WithAMissingDatasetLeavesTheTrackerRunning()
    {
        Start();
        // With a missing dataset the object tracker keeps running, so a built-in card is still
        // found and the app still prints its animator number line.
        var output = Do("dataset Missing", "click mainSaoBtn", "found phone01");
        Assert.DoesNotContain("object tracker stopped", output);
        Assert.Contains("animator number 0", output);
    }
}
