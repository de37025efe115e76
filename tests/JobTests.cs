/*
 * Drives the app end to end through the HostTest harness. Each test calls Start, sometimes with a
 * screen width and height, then feeds scripted commands to Do: clicks, waits in seconds, keys,
 * taps, pause and resume, cards found or lost, and datasets. It checks the printed lines Do
 * returns, their order through InOrder, and named scene objects through Shown, Find and Get. Waits
 * add up within a test, so each timed check rests on the running total since the last trigger.
 */
using System.IO;
using System.Linq;
using UnityChan;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;
using Xunit;

/// <summary>One short test for each of the app's jobs.</summary>
public class JobTests : HostTest
{
    [Fact]
    public void Loading_PicksTheIPadPictureAndHandsOverToTheMainScene()
    {
        // 1536 by 2048 is a 0.75 width-to-height portrait screen; the test expects the iPad
        // picture, a CanvasScaler height match of 1 and a last printed line ending in 3:4.
        var output = Start(1536, 2048);
        InOrder(output, "* scene 0 loaded", "* show ipadSpr", "* scene 1 loaded");
        Assert.DoesNotContain("* show iphoneSpr", output);
        Assert.True(MainUI.GetInstance());
        Assert.Equal(1f, Get<CanvasScaler>("Canvas").matchWidthOrHeight);
        Assert.EndsWith("3:4", output.TrimEnd());
    }

    [Fact]
    public void MainScreen_OpensTheScanViewOnTheBackCameraAndTheOtherPages()
    {
        // The camera is stopped once the main scene is up, and a pause and resume on the main
        // screen must not start it; only opening the scan view does, on the back camera.
        Assert.Contains("* camera stopped", Start());
        Assert.False(CameraDevice.Instance.IsActive());
        Assert.DoesNotContain("camera started", Do("pause", "resume"));
        InOrder(Do("click mainSaoBtn"), "* hide mainObj", "* show SaoObjUI", "camera initialised: CAMERA_BACK", "* camera started");
        // Each cameraBtn click switches between front and back, initialising the camera again each
        // time.
        Assert.Contains("camera initialised: CAMERA_FRONT", Do("click cameraBtn"));
        Assert.Contains("camera initialised: CAMERA_BACK", Do("click cameraBtn"));
        // Leaving the scan view shows the main screen before the camera is stopped and then
        // deinitialised.
        InOrder(Do("click backBtn"), "* show mainObj", "* camera stopped", "* camera deinitialised");
        Assert.False(Shown("saoMiaoList"));
        Do("click saomiaoBtn");
        Assert.True(Shown("saoMiaoList"));
        // The list's close button hides it, then the more page opens the about and business pages,
        // which stay shown together until each close button hides its own page.
        Do("click list.closeBtn", "click gengduoBtn", "click guanyuBtn", "click shangwuBtn");
        Assert.False(Shown("saoMiaoList"));
        Assert.True(Shown("guanyuUI") && Shown("shangwuUI"));
        Do("click about.closeBtn", "click business.closeBtn");
        Assert.False(Shown("guanyuUI") || Shown("shangwuUI"));
        Assert.Contains("* hide gengDuoUI", Do("click more.closeBtn"));
        Assert.False(Shown("gengDuoUI"));
        // The first Escape does not quit and the second does; RuleTests checks the time window
        // between them.
        Assert.DoesNotContain("* quit", Do("key Escape"));
        Assert.Contains("* quit", Do("key Escape"));
    }

    [Fact]
    public void ScanList_OpensTheDetailPanelWithTheItemsPictureVideoAndBuyLink()
    {
        Start();
        // This is the same asset the panel uses, so Assert.Same can compare the texture by
        // reference and playNum can be read after the autoplay.
        var config = (RawImgConfig)Resources.Load("DataConfig/rawAnimator");
        Do("click saomiaoBtn", "click item1.imgBtn");
        Assert.True(Shown("raw.xqObj") && Shown("raw.buyBtn"));
        Assert.Same(config.rawImg, Get<RawImage>("raw.rawimg").texture);
        // The detail panel starts its video on its own within 1.7 s and counts the play in the
        // config.
        Assert.Contains("* video vPlayer plays rawAnimator.mp4", Do("wait 1.7"));
        Assert.Equal(1, config.playNum);
        Assert.Contains("* open URL https://shop.example/cards/animator", Do("click raw.buyBtn"));
        // The video button replays the same clip, here within 1.2 s.
        Assert.Contains("* video vPlayer plays rawAnimator.mp4", Do("click raw.videoBtn", "wait 1.2"));
        // The camera button closes the panel and opens the scan view, leaving cameraIndex at 2.
        Do("click raw.cameraBtn");
        Assert.False(Shown("raw.xqObj"));
        Assert.True(Shown("SaoObjUI"));
        Assert.Equal(2, MainUI.GetInstance().cameraIndex);
    }

    [Fact]
    public void VideoOverlay_SlidesInPlaysAndSlidesOutWhenClosed()
    {
        Start();
        var config = (RawImgConfig)Resources.Load("DataConfig/rawAnimator");
        // At 0.5 s the slide-in is under way: the texture is part-scaled and part-way along its
        // 1080-wide travel, so only ranges are checked.
        Do("click saomiaoBtn", "click item1.cameraBtn", "click videoBtn", "wait 0.5");
        var tex = Get<RectTransform>("videoTex");
        Assert.True(Shown("videoUI"));
        Assert.InRange(tex.localScale.x, 0.2f, 0.99f);
        Assert.InRange(tex.anchoredPosition.x, 1f, 1079f);
        // By 1.2 s the tweens have ended, and the tween runner writes the end value itself, so
        // exact equality holds for scale 1 and x 0.
        Assert.Contains("* video vPlayer plays rawAnimator.mp4", Do("wait 0.7"));
        Assert.Equal((1f, 0f), (tex.localScale.x, tex.anchoredPosition.x));
        Assert.Equal(1, config.playNum);
        // 0.3 s after close the overlay is still shown and shrinking; by 0.6 s it is hidden and
        // parked at scale 0, x 1080, y -1920.
        Do("click video.closeBtn", "wait 0.3");
        Assert.True(Shown("videoUI"));
        Assert.InRange(tex.localScale.x, 0.01f, 0.99f);
        Do("wait 0.3");
        Assert.False(Shown("videoUI"));
        Assert.Equal((0f, 1080f, -1920f), (tex.localScale.x, tex.anchoredPosition.x, tex.anchoredPosition.y));
    }

    [Fact]
    public void CardRecognition_ReachesCameraModelAndFoundOrLostOnlyWhileScanning()
    {
        Start();
        // A card found before the scan view opens is ignored, leaving foundName empty.
        Do("found shenfengzhen");
        Assert.Equal("", CameraModel.GetInstance().foundName);
        Do("click mainSaoBtn", "found shenfengzhen");
        Assert.Contains("* video vPlayer plays rawRule.mp4", Do("wait 1.2"));
        // A loss hides the model and sets isRestart; the next find shows the model again and
        // records the name.
        Do("lost shenfengzhen");
        Assert.False(Shown("shenfengzhenModel"));
        Assert.True(CameraModel.GetInstance().isRestart);
        Do("found shenfengzhen");
        Assert.True(Shown("shenfengzhenModel"));
        Assert.Equal("shenfengzhen", CameraModel.GetInstance().foundName);
        // A tap asks for continuous autofocus; after pause and resume the camera restarts, goes to
        // normal focus and then back to continuous.
        Assert.Contains("camera focus: FOCUS_MODE_CONTINUOUSAUTO", Do("tap"));
        InOrder(Do("pause", "resume"), "* camera stopped", "* camera started", "camera focus: FOCUS_MODE_NORMAL", "camera focus: FOCUS_MODE_CONTINUOUSAUTO");
        // After leaving the scan view, finds change neither foundName nor the model; reopening the
        // view makes them count again.
        Do("click backBtn", "found phone01");
        Assert.NotEqual("phone01", CameraModel.GetInstance().foundName);
        Assert.False(Shown("shenfengzhenModel"));
        Do("click mainSaoBtn", "found shenfengzhen");
        Assert.True(Shown("shenfengzhenModel"));
    }

    [Fact]
    public void Characters_ShowOnePerFindWithPoseSoundAndScaledSprings()
    {
        Start();
        ScanAfterVideo("phone01");
        var found = Do("found phone01");
        // The first find shows chan1, then sets its pose flag, then plays its voice.
        InOrder(found, "* show phone01.chan1", "* animator phone01.chan1 pose = True", "* sound Sound plays phone01.chan1.voice");
        // Spring radii are compared to five decimals: 0.02 for the skirt collider and 0.01 for the
        // hair bone.
        Assert.Equal(0.02f, Get<SpringCollider>("phone01.chan1.skirt").radius, 5);
        Assert.Equal(0.01f, Get<SpringBone>("phone01.chan1.hair").radius, 5);
        // The pose flag is still set right after the find and is cleared within 0.6 s.
        Assert.DoesNotContain("* animator phone01.chan1 pose = False", found);
        Assert.Contains("* animator phone01.chan1 pose = False", Do("wait 0.6"));
        // A loss hides the character and stops its sound; the next find of the same card shows
        // chan2, not chan1.
        InOrder(Do("lost phone01", "found phone01"), "* hide phone01.chan1", "* sound Sound stops", "* show phone01.chan2");
    }

    [Fact]
    public void Landmark_RunsTheFlagRaisingAndParadeAndGoesWithTheCard()
    {
        Start();
        ScanAfterVideo("100jz");
        // The landmark is created as a child of the card object and starts bgm1.
        Assert.Contains("* sound myAudioSourceBGM1 plays bgm1", Do("found 100jz"));
        Assert.Same(Find("100jz").transform, Find("Landmark(Clone)").transform.parent);
        // At 8.2 s the flags are mid-hoist, between 0.15 and 0.29; by 9.2 s they sit at exactly
        // 0.3.
        Do("wait 8.2");
        var flags = Find("HoistFlagFlags").transform;
        var walker = Find("HoistFlagSoldierWalk1").transform;
        Assert.InRange(flags.localPosition.y, 0.15f, 0.29f);
        Do("wait 1");
        Assert.Equal(0.3f, flags.localPosition.y);
        // At 11.1 s the first walker is at z -0.03; at 19.8 s bgm1 gives way to bgm2 while the
        // parade road is still scaling in.
        Do("wait 1.9");
        Assert.Equal(-0.03f, walker.localPosition.z, 5);
        InOrder(Do("wait 8.7"), "* sound myAudioSourceBGM1 stops", "* sound myAudioSourceBGM2 plays bgm2");
        Assert.InRange(Find("ParadeRoadAnimation").transform.localScale.x, 0.01f, 0.99f);
        // The next 38 s, up to 57.8 s, run the parade in the listed order and end with bgm2
        // stopped.
        var output = Do("wait 38");
        InOrder(output, "* show ParadeSoldiers1", "* sound myAudioSourceFoot plays footsteps", "* show ParadeTanks1", "* show fighters", "* destroy ParadeYanhuo2", "* sound myAudioSourceBGM2 stops");
        Assert.Contains("* destroy Landmark(Clone)", Do("lost 100jz"));
        Assert.Null(Find("Landmark(Clone)"));
    }

    [Fact]
    public void Rocket_DrivesTheTruckLandsTheRocketAndDropsItsStages()
    {
        Start();
        ScanAfterVideo("100jf");
        // At 9.7 s the truck has reached x 0.18, z -1.05; at 14.3 s the rocket has landed at local
        // zero.
        Do("found 100jf", "wait 9.7");
        Assert.Equal((0.18f, -1.05f), (Find("truck").transform.localPosition.x, Find("truck").transform.localPosition.z));
        Do("wait 4.6");
        Assert.Equal(Vector3.zero, Find("rocket").transform.localPosition);
        var output = Do("wait 15");
        // Over the next 15 s the stage renderers hide in the order 3, 1, 4, 5, 2, then the rocket
        // is destroyed, the satellite is shown and the truck is gone.
        InOrder(output, "* hide renderer RocketPart3", "* hide renderer RocketPart1", "* hide renderer RocketPart4", "* hide renderer RocketPart5", "* hide renderer RocketPart2", "* destroy rocket", "* show Satellite");
        Assert.Null(Find("truck"));
    }

    [Fact]
    public void FairyTaleBox_AppearsWhenTheBurstEndsAndGoesWithTheCard()
    {
        Start();
        // Half a second after a find, the burst is shown and has risen above 0, while the box is
        // not yet shown.
        Do("click mainSaoBtn", "found baozha", "wait 0.5");
        Assert.True(Shown("BurstPath") && Find("BurstPath").transform.localPosition.y > 0);
        Assert.False(Shown("TongHuaBox"));
        // A loss hides both and puts the burst back at local zero.
        Do("lost baozha");
        Assert.False(Shown("TongHuaBox") || Shown("BurstPath"));
        Assert.Equal(Vector3.zero, Find("BurstPath").transform.localPosition);
        // After a new find the box is still hidden at 0.9 s; by 1.1 s it appears at scale 0.2 and
        // the burst is hidden.
        Do("found baozha", "wait 0.9");
        Assert.False(Shown("TongHuaBox"));
        Do("wait 0.2");
        Assert.False(Shown("BurstPath"));
        Assert.True(Shown("TongHuaBox"));
        Assert.Equal(0.2f, Find("TongHuaBox").transform.localScale.x, 5);
    }

    [Fact]
    public void Effects_RunOneAfterAnotherScaledByTheirObject()
    {
        Start();
        // A tap shows effect1 at once, effect2 by 0.5 s, and effect3 by 1.1 s with effect1 hidden;
        // effect1 rises while shown and is back at y 0 afterwards.
        Do("tap");
        Assert.True(Shown("effect1"));
        Assert.False(Shown("effect2"));
        Do("wait 0.5");
        Assert.True(Shown("effect2"));
        Assert.True(Find("effect1").transform.localPosition.y > 0);
        // These light range and spark size values are read after the effect has been scaled by its
        // object.
        Assert.Equal(5f, Get<Light>("effect1.glow").range);
        Assert.Equal(0.1f, Get<ParticleSystem>("effect1.sparks").main.startSize.constantMin, 5);
        Do("wait 0.6");
        Assert.False(Shown("effect1"));
        Assert.True(Shown("effect3"));
        Assert.Equal(0f, Find("effect1").transform.localPosition.y);
        // A tap while a sequence runs starts it over; nothing of the earlier run goes on.
        Do("wait 1", "tap", "wait 0.3", "tap", "wait 0.8");
        Assert.True(Shown("effect1") && Shown("effect2"));
        Assert.False(Shown("effect3"));
        // Effect3 appears 1.1 s after the second tap, as in a fresh run.
        Do("wait 0.3");
        Assert.True(Shown("effect3"));
    }

    [Fact]
    public void Photo_SavesAScreenSizedPngAndPreviewsIt()
    {
        Start(750, 1334);
        var output = Do("click mainSaoBtn", "click photo");
        // The saved path follows a five-character prefix on the line the app prints.
        var path = output.Split('\n').First(l => l.StartsWith("保存照片 ")).Substring(5).Trim();
        var png = File.ReadAllBytes(path);
        // Every PNG file starts with byte 0x89 followed by the letters PNG.
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4));
        // The IHDR chunk holds width and height as big-endian 32-bit numbers at bytes 16 and 20.
        // The test reads only the low two bytes of each, which is enough for sizes under 65536,
        // and expects the 750 by 1334 screen size.
        Assert.Equal((750, 1334), (png[18] << 8 | png[19], png[22] << 8 | png[23]));
        var preview = Get<RawImage>("previewImg").texture;
        Assert.Equal((750, 1334), (preview.width, preview.height));
    }

    [Fact]
    public void Recording_CountsDownThenRecordsUntilTheTotalTime()
    {
        Start();
        Do("click mainSaoBtn", "click video");
        // The EventSystem is off during the countdown, whose number sprite goes from 3 to 2 after
        // one second.
        Assert.False(Shown("EventSystem"));
        Assert.Equal("3", Get<Image>("video.numberImage").sprite.name);
        Do("wait 1");
        Assert.Equal("2", Get<Image>("video.numberImage").sprite.name);
        // Recording starts when the 3 s countdown ends; the EventSystem comes back, the scroll UI
        // collapses to y scale 0 and the button shows videoPause.
        Assert.Contains("* ShareREC recording", Do("wait 2"));
        Assert.True(Shown("EventSystem"));
        Assert.Equal(0f, Find("video.scrollUI").transform.localScale.y);
        Assert.Equal("videoPause", Get<Image>("video").sprite.name);
        Do("wait 5");
        // Five seconds into recording the time fill is near half, and recording stops five seconds
        // later, so the total is about 10 s.
        Assert.InRange(Get<Image>("video.timeImg").fillAmount, 0.45f, 0.55f);
        Assert.Contains("* ShareREC stopped", Do("wait 5"));
        // On stop the scroll time bar is back to full height, the button sprite is back to video
        // and the fill is hidden.
        Assert.Equal((1f, "video"), (Find("video.scrollTime").transform.localScale.y, Get<Image>("video").sprite.name));
        Assert.False(Shown("video.timeImg"));
    }

    [Fact]
    public void RecorderButtons_StartAndStopWithTheLabel()
    {
        Start();
        // The label reads True before recording and again after stop, and shows the recording text
        // in between.
        Assert.Equal("True", Get<Text>("shareStart").text);
        Assert.Contains("* ShareREC recording", Do("click startBtn"));
        Assert.Equal("录制中..", Get<Text>("shareStart").text);
        Assert.Contains("* ShareREC stopped", Do("click stopBtn"));
        Assert.Equal("True", Get<Text>("shareStart").text);
    }

    [Fact]
    public void LinkPrompt_OpensThePageOrOnlyCloses()
    {
        Start();
        // Opening loads the page and then destroys the prompt, so a second Start is needed to get
        // a fresh prompt.
        InOrder(Do("click url.openURLBtn"), "* open URL http://www.arsample.example/app/webroot/sample/hsx.html", "* destroy URLPrompt");
        Start();
        // Close destroys the prompt without opening anything.
        var output = Do("click url.closeBtn");
        Assert.DoesNotContain("open URL", output);
        Assert.Null(Find("URLPrompt"));
    }

    [Fact]
    public void RuntimeTargets_LoadADatasetAndConfigureEachTarget()
    {
        Start();
        // The Cards dataset activates two targets, hsx and satellite.
        Assert.Contains("* dataset activated: hsx, satellite", Do("dataset Cards"));
        // After key A each target has an object named Picture plus its name, carrying a
        // DefaultTrackableEventHandler and exactly one renderer, counting inactive ones, at x
        // scale 0.1; finding hsx then sets foundName.
        Do("key A");
        var picture = Find("Picturehsx");
        Assert.NotNull(picture.GetComponent<DefaultTrackableEventHandler>());
        Assert.Equal(0.1f, picture.transform.GetComponentsInChildren<Renderer>(true).Single().transform.localScale.x);
        Assert.NotNull(Find("Picturesatellite"));
        Do("click mainSaoBtn", "found hsx");
        Assert.Equal("hsx", CameraModel.GetInstance().foundName);
    }

    [Fact]
    public void Messages_ReachListenersUntilTheHelperIsDisabled()
    {
        Start();
        // Messages arrive only while the MessengerHelper object is active: the tap's text is
        // printed before the object is disabled and not after.
        Assert.NotNull(Find("MessengerHelper"));
        Assert.Contains("发现爆炸物体", Do("tap"));
        Find("MessengerHelper").SetActive(false);
        Assert.DoesNotContain("发现爆炸物体", Do("tap"));
    }
}
