/*
 * Drives the virtual sticks and the hand button to check moving, looking, footsteps and the
 * interaction ray. The constructor loads the level after the base restart, so each test starts
 * with the player at the spawn. Hold pushes a stick, waits, then releases it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : GameTest
{
    public PlayerTests()
    {
        LoadLevel();
    }

    [Fact]
    public void A_stick_shows_under_the_finger_gives_at_most_length_1_and_zeroes_on_release()
    {
        VirtualJoystick stick = Get<CreateJoystick>("MoveStick").VirtualJoy;
        // A push of (300, 400) has length 500. The input is that direction at length 1, (0.6, 0,
        // 0.8), and the knob is drawn at (60, 80), so it stops 100 units out.
        Program.Touch(Get<CreateJoystick>("MoveStick"), 300, 400);
        Assert.NotNull(Find("MoveJoystick"));
        Assert.True(new Vector3(0.6f, 0, 0.8f) == stick.inputVector);
        Assert.True(new Vector2(60, 80) == Get<RectTransform>("MoveStickKnob").anchoredPosition);
        Program.Run(new[] { "release", "MoveStick" });
        Assert.Equal(Vector3.zero, stick.inputVector);
        Assert.Null(Find("MoveJoystick"));
        // Once the stick is released, Horizantal falls back to the engine's Horizontal axis.
        Engine.SetAxis("Horizontal", 0.5f);
        Assert.Equal(0.5f, stick.Horizantal());
    }

    [Fact]
    public void The_player_walks_where_the_camera_looks_and_looking_scales_with_the_sensitivity()
    {
        PersistentPreferences.Instance.m_CameraSensibility = 2;
        Hold("LookStick", 100, 0, 0.1f);
        float yaw = Find("PlayerCamera").transform.localEulerAngles.y;
        // Six steps of 15 degrees times half a stick times the sensitivity.
        Assert.Equal(90, yaw, 2);
        Hold("LookStick", 0, 200, 0.1f);
        // The camera is pitched first, yet the player must stay at height 0 and walk along the
        // camera's yaw bearing.
        Hold("MoveStick", 0, 200, 1);
        Vector3 position = Find("Player").transform.position;
        Assert.Equal(0f, position.y);
        Assert.Equal(yaw, Math.Atan2(position.x, position.z) * 180 / Math.PI, 1);
    }

    [Fact]
    public void Pitch_is_clamped_to_60_degrees_each_way()
    {
        Hold("LookStick", 0, 200, 1);
        // A local Euler angle of 300 is −60. The second, longer hold passes zero and stops at +60.
        Assert.Equal(300, Find("PlayerCamera").transform.localEulerAngles.x, 2);
        Hold("LookStick", 0, -200, 2);
        Assert.Equal(60, Find("PlayerCamera").transform.localEulerAngles.x, 2);
    }

    [Fact]
    public void A_step_sounds_once_the_player_has_moved_more_than_one_unit()
    {
        // There is no step after 0.8 s of full push and one after 0.6 s more. Standing still adds
        // none.
        Hold("MoveStick", 0, 200, 0.8f);
        AudioSource steps = Get<AudioSource>("Footsteps");
        Assert.Equal(0, steps.PlayCount);
        Hold("MoveStick", 0, 200, 0.6f);
        Assert.Equal(1, steps.PlayCount);
        Engine.Wait(1);
        Assert.Equal(1, steps.PlayCount);
    }

    [Fact]
    public void The_hand_button_shows_while_the_ray_hits_an_interactable_and_a_tap_interacts()
    {
        // From the spawn the ray already hits the key box. Once the key is taken, the button hides
        // within 0.1 s.
        Assert.NotNull(Find("HandButton"));
        Click("HandButton");
        Assert.True(Get<Condition>("HasKeyCondition").m_Satisfied);
        Engine.Wait(0.1f);
        Assert.Null(Find("HandButton"));
    }

    [Fact]
    public void The_hand_button_is_rebound_to_the_cabinet_whose_unmet_condition_runs_only_its_own_reaction()
    {
        // At z = 2 the ray hits the cabinet, so the button must now act on it. Without the key,
        // only the "It's locked." reaction runs.
        Put("Player", 0, 0, 2);
        Engine.Wait(0.1f);
        Click("HandButton");
        Engine.Frame();
        Assert.False(Get<Condition>("HasKeyCondition").m_Satisfied);
        Assert.Equal("It's locked.", Get<Text>("MessageText").text);
        Assert.False(Get<Animator>("LockedCabinet").GetBool("Open"));
        Assert.Null(Find("NotePanel"));
    }
}
