/*
 * Tests drive a level's creature and GoogleMobileAdsDemoScript through the Engine stubs. Each test
 * acts by placing objects, clicking buttons, pressing keys or calling the ad script, then advances
 * time with Engine.Wait, Frame or Frames. It then checks component state, saved PlayerPrefs, the
 * camera's far clip plane and which ad is showing. Ad loads take effect only after time passes,
 * which is why most ad checks sit after a Wait.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class CreatureTests : GameTest
{
    private static GoogleMobileAdsDemoScript Ads => GoogleMobileAdsDemoScript.Instance;

    /// <summary>
    /// Serves as the tests' sign of game state: 1000 is left alone by a touch that does nothing, 2
    /// follows game over, and 30 follows continuing.
    /// </summary>
    private static float FarClip => GameManager.instance.mainCamera.m_Lens.FarClipPlane;

    /// <summary>
    /// Places the creature half a unit along z from the origin and runs two frames; the tests that
    /// call this then treat the run as over.
    /// </summary>
    private static void GameOver()
    {
        Put("Creature", 0, 0, 0.5f);
        Engine.Frames(2);
    }

    [Fact]
    public void The_creature_wakes_once_when_seen_faces_the_player_and_its_touch_ends_the_run()
    {
        LoadLevel();
        Engine.Wait(1);
        Assert.False(Get<Animator>("Creature").enabled);
        Assert.False(Get<AudioSource>("Creature").isPlaying);
        // 39 degrees to the side of the view, within the screen's width.
        Put("Creature", 4, 0, 5);
        Engine.Wait(1);
        Assert.True(Get<Animator>("Creature").enabled);
        Assert.Equal(1, Get<AudioSource>("Creature").PlayCount);
        // Facing the origin from (4,0,5) means a direction of (-4,-5), so the yaw is Atan2(-4,-5),
        // about -141.3 degrees; eulerAngles wraps this into 0..360, giving about 218.7. It is
        // compared to one decimal place.
        Assert.Equal(360 + Math.Atan2(-4, -5) * 180 / Math.PI, Find("Creature").transform.eulerAngles.y, 1);
        Engine.Wait(5);
        Assert.NotNull(Find("GameOverPanel"));
        Assert.Equal(2f, FarClip);
        Assert.Equal(Ads.adUnitConitnue, Ads.currentUnityId);
    }

    [Fact]
    public void Touching_anything_but_the_player_does_nothing()
    {
        LoadLevel();
        // With the agent off, the creature stays exactly where it is put.
        Get<NavMeshAgent>("Creature").enabled = false;
        Put("Creature", 0, 0.6f, 2);
        Engine.Wait(1);
        Assert.Null(Find("GameOverPanel"));
        Assert.Equal(1000f, FarClip);
    }

    [Fact]
    public void The_agent_walks_to_its_target_and_the_body_turns_toward_its_velocity()
    {
        LoadLevel();
        Get<MomoKiller>("Creature").enabled = false;
        Put("Creature", 10, 0, 0);
        Engine.Wait(4);
        Transform creature = Find("Creature").transform;
        Assert.Equal(6, creature.position.x, 1);
        // Walking toward -x gives a yaw of Atan2(-1,0), which is -90 and wraps to 270. The second
        // check shows the facing is kept once the creature stops.
        Assert.Equal(270, creature.eulerAngles.y, 0);
        Engine.Wait(7);
        Assert.Equal(Vector3.zero, creature.position);
        Assert.Equal(270, creature.eulerAngles.y, 0);
    }

    [Fact]
    public void The_jump_key_continues_and_undoes_every_part_of_game_over()
    {
        LoadLevel();
        // Started here so the test can check that continuing stops it.
        Get<AudioSource>("Presence").Play();
        GameOver();
        GameObject creature = Find("Creature");
        Hold("LookStick", 0, -200, 1);
        Assert.True(creature.GetComponent<AudioSource>().isPlaying);
        Assert.True(creature.GetComponent<Animator>().enabled);
        Engine.PressButton("Jump");
        // The press is only seen as down in the frame after it, so one frame must run.
        Engine.Frame();
        Assert.Equal(30f, FarClip);
        Assert.False(Get<AudioSource>("Presence").isPlaying);
        Assert.False(creature.GetComponent<AudioSource>().isPlaying);
        Assert.False(creature.GetComponent<Animator>().enabled);
        Assert.False(creature.activeSelf);
        Assert.Null(Find("GameOverPanel"));
        Assert.Equal(Ads.adUnitNormal, Ads.currentUnityId);
    }

    [Fact]
    public void With_no_loaded_ad_the_watch_button_says_loading_in_spanish_and_a_failed_load_requests_again()
    {
        // A Spanish UI culture makes Application.systemLanguage Spanish, hence the Spanish loading
        // text checked below.
        Restart("es-ES");
        LoadLevel();
        // An empty continue unit id makes the load fail; a second later a new interstitial has
        // replaced the failing one.
        Ads.adUnitConitnue = string.Empty;
        GameOver();
        InterstitialAd failing = Ads.interstitial;
        Engine.Wait(1);
        Assert.NotSame(failing, Ads.interstitial);
        Assert.False(Ads.isAdLoaded);
        InterstitialAd before = Ads.interstitial;
        // Showing with nothing loaded requests a fresh interstitial and shows no ad.
        GameManager.instance.ShowAd();
        Assert.NotSame(before, Ads.interstitial);
        Assert.Equal("Cargando imagen....", Get<Text>("LoadingAdText").text);
        Assert.True(Color.red == Get<Text>("LoadingAdText").color);
        Assert.Null(Ad.Showing);
    }

    [Fact]
    public void Before_the_load_the_watch_button_says_loading_then_ready_and_only_a_click_that_leaves_the_app_continues()
    {
        LoadLevel();
        Ads.ShowInterstitial();
        Ad.Close();
        Engine.Frame();
        GameOver();
        Click("WatchAdButton");
        Assert.Equal("Loading image....", Get<Text>("LoadingAdText").text);
        Assert.Null(Ad.Showing);
        // After a second the load completes and the button text turns to "Ready!" in green.
        Engine.Wait(1);
        Assert.Equal("Ready!", Get<Text>("LoadingAdText").text);
        Assert.True(Color.green == Get<Text>("LoadingAdText").color);
        Click("WatchAdButton");
        Assert.Equal("Ready!", Get<Text>("LoadingAdText").text);
        Assert.Same(Ads.interstitial, Ad.Showing);
        // Closing without a click leaves the game over panel in place, even 1.1 seconds later.
        Ad.Close();
        Engine.Wait(1.1f);
        Assert.NotNull(Find("GameOverPanel"));
        Click("WatchAdButton");
        // Only a click on the ad, which leaves the app, continues the run: the panel goes and the
        // far clip becomes 30.
        Ad.Click();
        Engine.Frames(2);
        Assert.Null(Find("GameOverPanel"));
        Assert.Equal(30f, FarClip);
    }

    [Fact]
    public void An_interstitial_turns_the_indicator_red_then_green_shows_and_closing_requests_the_next()
    {
        Ads.RequestInterstitial();
        Assert.True(Color.red == Ads.indicator.color);
        Engine.Wait(1);
        Assert.True(Color.green == Ads.indicator.color);
        Ads.ShowInterstitial();
        Assert.NotNull(Ad.Showing);
        Ad.Close();
        Engine.Frame();
        Assert.True(Color.red == Ads.indicator.color);
        Engine.Wait(1);
        Assert.True(Ads.interstitial.IsLoaded());
    }

    [Fact]
    public void The_loader_shows_an_interstitial_after_60_to_199_seconds_and_on_going_back_to_the_menu()
    {
        // No ad by 54 seconds but one by 200, which brackets the 60 to 199 second delay.
        Engine.Wait(54);
        Assert.Null(Ad.Showing);
        Engine.Wait(146);
        Assert.NotNull(Ad.Showing);
        Ad.Close();
        LoadLevel();
        Assert.Null(Ad.Showing);
        PersistentScene.Instance.LoadLevelAsync(Scenes.MainMenu);
        Assert.NotNull(Ad.Showing);
    }

    [Fact]
    public void A_rewarded_video_pays_its_reward_once_closed_and_closing_requests_the_next()
    {
        Click("RequestVideoButton");
        Engine.Wait(1);
        Click("ShowVideoButton");
        Assert.False(Ads.rewarded);
        Ad.Close();
        Engine.Frame();
        // The reward is paid only after the video closes, as 250 saved under "Monedas".
        Assert.Equal(250, PlayerPrefs.GetInt("Monedas"));
        Assert.True(Ads.rewarded);
        Engine.Wait(1);
        Assert.True(RewardBasedVideoAd.Instance.IsLoaded());
    }

    [Fact]
    public void A_life_reward_sets_the_lives_and_an_unknown_one_changes_no_saved_data()
    {
        // An amount of 2 saves 2 under "Vidas" and 100 under "VidaRestante".
        Ads.HandleRewardBasedVideoRewarded(null, new Reward { Type = "Recompensa1Vida", Amount = 2 });
        Assert.Equal(2, PlayerPrefs.GetInt("Vidas"));
        Assert.Equal(100, PlayerPrefs.GetInt("VidaRestante"));
        Ads.rewarded = false;
        // An unknown type still sets rewarded but leaves "Vidas" at 2 and saves no "Monedas".
        Ads.HandleRewardBasedVideoRewarded(null, new Reward { Type = "Other", Amount = 7 });
        Assert.True(Ads.rewarded);
        Assert.Equal(2, PlayerPrefs.GetInt("Vidas"));
        Assert.False(PlayerPrefs.HasKey("Monedas"));
    }

    [Fact]
    public void A_banner_is_requested_and_shown_and_a_failed_load_requests_again()
    {
        Click("ShowBannerButton");
        // Showing before any request logs a NullReferenceException from ShowBanner and shows
        // nothing.
        Assert.Contains(Engine.Log, line => line.StartsWith("NullReferenceException") && line.EndsWith("ShowBanner)"));
        Assert.Null(BannerView.Shown);
        Click("RequestBannerButton");
        Engine.Wait(1);
        Click("ShowBannerButton");
        Assert.Equal(Ads.bannerId, BannerView.Shown.UnitId);
        Assert.True(BannerView.Shown.IsLoaded());
        // An empty id makes the load fail, and a second later a new BannerView has been requested.
        Ads.bannerId = string.Empty;
        Ads.RequestBanner();
        BannerView failing = Field<BannerView>(Ads, "bannerView");
        Engine.Wait(1);
        Assert.NotSame(failing, Field<BannerView>(Ads, "bannerView"));
    }
}
