/*
 * Drives the main menu, configuration and pause panels by clicking named objects, then checks what
 * the engine holds: which objects exist, texts, time scale, audio pause and saved prefs. Each test
 * begins from the base class's fresh engine on the main menu in US English. Tests that need
 * another system language, or the first loading frames, start the engine again themselves. Timings
 * rely on Engine.Wait advancing simulated time.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void Start_loads_the_default_scene_behind_the_fade_and_keeps_the_persistent_root()
    {
        // Starts again, though the base constructor already did, so the loading phase is seen from
        // its first frames rather than after the five-second wait.
        Engine.Reset();
        Engine.Start(Scenes.Persistent);
        FrameUntil(() => Find("LoadingText") != null);
        Assert.True(new Color(0, 0, 0, 1) == Get<Image>("FadeImage").color);
        Assert.Null(Find("MainMenu"));
        // Three seconds on, the fade must be over: the menu is built and the fade panel destroyed.
        Engine.Wait(3);
        Assert.NotNull(Find("MainMenu"));
        Assert.Null(Find("FadePanel"));
        LoadLevel();
        Assert.NotNull(Find("Persistent"));
        Assert.NotNull(Find("Player"));
    }

    [Fact]
    public void Main_menu_buttons_play_open_the_link_show_configuration_and_exit()
    {
        // Exit only sets QuitRequested, so the menu stays usable and Play is clicked last.
        // FrameUntil fails the test if the player never appears.
        Click("LinkButton");
        Assert.Contains("Opening URL: https://example.com/more-games", Engine.Log);
        Click("ConfigurationButton");
        Assert.NotNull(Find("ConfigurationPanel"));
        Click("ExitButton");
        Assert.True(Engine.QuitRequested);
        Click("PlayButton");
        FrameUntil(() => Find("Player") != null);
    }

    [Fact]
    public void Language_starts_from_the_system_and_toggles_the_texts_and_the_slider_sets_the_sensitivity()
    {
        Restart("es-ES");
        Assert.Equal("La Casa", Get<Text>("Title").text);
        Click("ConfigurationButton");
        Assert.Equal(1f, Get<Slider>("SensitivitySlider").value);
        // A second press brings Spanish back, so the button flips between just these two
        // languages.
        Click("LanguageButton");
        Assert.Equal("The House", Get<Text>("Title").text);
        Click("LanguageButton");
        Assert.Equal("La Casa", Get<Text>("Title").text);
        Program.Run(new[] { "slide", "SensitivitySlider", "2.5" });
        Assert.Equal(2.5f, PlayerPrefs.GetFloat("CameraSensibility"));
    }

    [Fact]
    public void Any_other_system_language_starts_in_english()
    {
        Restart("fr-FR");
        Assert.Equal(Languaje.English, PersistentPreferences.Instance.CurrentLanguaje);
        Assert.Equal("The House", Get<Text>("Title").text);
    }

    [Fact]
    public void Pause_toggles_time_and_audio_and_the_menu_button_loads_the_menu_unpaused()
    {
        LoadLevel();
        Click("PauseButton");
        Assert.NotNull(Find("PausePanel"));
        // The paused time scale is 0.0001, not zero.
        Assert.Equal(0.0001f, Time.timeScale);
        Assert.True(AudioListener.pause);
        Click("ResumeButton");
        Assert.Null(Find("PausePanel"));
        Assert.Equal(1f, Time.timeScale);
        Click("PauseButton");
        Click("ConfigurationButton");
        Assert.NotNull(Find("ConfigurationPanel"));
        // Time and audio must be restored at once, before the menu scene has loaded.
        Click("MenuButton");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(AudioListener.pause);
        Engine.Wait(5);
        Assert.NotNull(Find("MainMenu"));
    }
}
