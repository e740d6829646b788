/*
 * Covers the level's world pieces: the digit keypad, the draggable drawer and door, trigger and
 * stare zones, off-camera swaps, the frame counter, the flashlight and the turning portrait. Most
 * tests use Put to move the player to a z where a piece sits, then step simulated time.
 * LevelStartTests loads the level without the settle wait to catch timers that begin at its
 * Starts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests : GameTest
{
    public WorldTests()
    {
        LoadLevel();
    }

    [Fact]
    public void Right_digits_sound_right_and_the_full_code_fires_the_reaction()
    {
        // The code is read from the keypad's private field, so the tests work for whichever five
        // digits it holds, each from 1 to 8.
        List<int> code = Field<List<int>>(Get<SequenseGame>("Keypad"), "m_CorrectSeuquense");
        Assert.Equal(5, code.Count);
        Assert.All(code, digit => Assert.InRange(digit, 1, 8));
        // Each of the four right digits sounds right but leaves the safe door in place; the fifth
        // removes it on the next frame.
        foreach (int digit in code.Take(4))
        {
            Click("Digit" + digit);
        }
        Assert.True(Get<AudioSource>("RightSound").isPlaying);
        Assert.NotNull(Find("SafeDoor"));
        Click("Digit" + code[4]);
        Engine.Frame();
        Assert.Null(Find("SafeDoor"));
        Assert.Equal("Something clicked open.", Get<Text>("MessageText").text);
    }

    [Fact]
    public void A_wrong_digit_clears_the_input_and_the_code_fires_only_once()
    {
        List<int> code = Field<List<int>>(Get<SequenseGame>("Keypad"), "m_CorrectSeuquense");
        GameObject safe = Find("SafeDoor");
        Click("Digit" + code[0]);
        // code[1] % 8 + 1 is always another digit in 1..8 (8 gives 1, 3 gives 4), so this entry is
        // wrong.
        Click("Digit" + (code[1] % 8 + 1));
        Assert.True(Get<AudioSource>("WrongSound").isPlaying);
        Assert.False(Get<AudioSource>("RightSound").isPlaying);
        // The full code must still work after the wrong digit, which shows the wrong digit cleared
        // the input.
        code.ForEach(digit => Click("Digit" + digit));
        Engine.Frame();
        Assert.False(safe.activeSelf);
        // With the safe shown again, entering the code a second time must neither hide it nor play
        // any keypad sound.
        safe.SetActive(true);
        int sounds = Get<AudioSource>("RightSound").PlayCount + Get<AudioSource>("WrongSound").PlayCount;
        code.ForEach(digit => Click("Digit" + digit));
        Engine.Frame();
        Assert.True(safe.activeSelf);
        Assert.Equal(sounds, Get<AudioSource>("RightSound").PlayCount + Get<AudioSource>("WrongSound").PlayCount);
    }

    [Fact]
    public void Near_the_player_a_drag_pushes_the_drawer_along_z_and_the_door_and_release_stops_them()
    {
        // At z = 6 both pieces are in reach. A (0, 0) drag moves nothing and only sets the start
        // point.
        Put("Player", 0, 0, 6);
        Program.Drag(Find("Drawer"), 0, 0);
        Program.Drag(Find("Door"), 0, 0);
        Assert.Equal(new Vector3(1, 0.8f, 6), Find("Drawer").transform.position);
        Assert.Equal(new Vector3(-1, 1, 6), Find("Door").transform.position);
        Program.Drag(Find("Drawer"), 0, 100);
        Transform drawer = Find("Drawer").transform;
        Assert.True(drawer.position.z > 6.05f);
        // The two drags give two plays of the scrape sound, which has stopped once the drag ends.
        // The position then holds for a second.
        Assert.Equal(2, Get<AudioSource>("Drawer").PlayCount);
        Assert.False(Get<AudioSource>("Drawer").isPlaying);
        Vector3 stopped = drawer.position;
        Engine.Wait(1);
        Assert.Equal(stopped, drawer.position);
        Program.Drag(Find("Door"), 0, 100);
        Assert.True(Find("Door").transform.position.z > 6.05f);
    }

    [Fact]
    public void From_the_other_side_the_door_goes_the_other_way()
    {
        // From x = −2 the player faces the door's other side, so the same upward drag moves it
        // toward −z.
        Put("Player", -2, 0, 6);
        Engine.Frame();
        Program.Drag(Find("Door"), 0, 0);
        Assert.Equal(new Vector3(-1, 1, 6), Find("Door").transform.position);
        Program.Drag(Find("Door"), 0, 100);
        Assert.True(Find("Door").transform.position.z < 5.95f);
    }

    [Fact]
    public void A_drag_does_nothing_out_of_reach_or_while_a_stick_is_held_and_the_scrape_pitch_stays_in_range()
    {
        // The first drag is from the spawn, out of reach; the second comes while the look stick is
        // held. Both leave the drawer at z = 6.
        Program.Drag(Find("Drawer"), 0, 100);
        Put("Player", 0, 0, 6);
        Program.Touch(Get<CreateJoystick>("LookStick"), 1, 0);
        Program.Drag(Find("Drawer"), 0, 100);
        Program.Run(new[] { "release", "LookStick" });
        Assert.Equal(6f, Find("Drawer").transform.position.z);
        List<float> pitches = new List<float>();
        // Mouse events go straight to the drawer, with the pointer 40 px higher each frame. The
        // scrape pitch over ten frames must span exactly 0.4 to 1.
        Engine.SetMouse(Vector3.zero);
        Engine.SendMessage(Find("Drawer"), "OnMouseDown");
        for (int i = 1; i <= 10; i++)
        {
            Engine.SetMouse(new Vector3(0, 40 * i, 0));
            Engine.SendMessage(Find("Drawer"), "OnMouseDrag");
            pitches.Add(Get<AudioSource>("Drawer").pitch);
            Engine.Frame();
        }
        Assert.Equal(0.4f, pitches.Min());
        Assert.Equal(1f, pitches.Max());
    }

    [Fact]
    public void The_trigger_zone_fires_once_when_the_player_enters()
    {
        // z = 9 is inside the zone. Leaving to z = 7 and coming back must not scream again.
        Put("Player", 0, 0, 9);
        Engine.Wait(0.1f);
        Assert.True(Get<AudioSource>("ScreamSound").isPlaying);
        Assert.Equal("What was that?", Get<Text>("MessageText").text);
        Put("Player", 0, 0, 7);
        Engine.Wait(0.1f);
        Put("Player", 0, 0, 9);
        Engine.Wait(0.1f);
        Assert.Equal(1, Get<AudioSource>("ScreamSound").PlayCount);
    }

    [Fact]
    public void Staring_at_the_painting_from_close_for_3_seconds_fires_its_reaction()
    {
        Put("Player", 0, 0, 10.3f);
        // Staring from z = 10.3 gives no message at 2.9 s and the message at 3.1 s.
        Engine.Wait(2.9f);
        Assert.Null(Find("MessagePanel"));
        Engine.Wait(0.2f);
        Assert.Equal("Its eyes are following me.", Get<Text>("MessageText").text);
    }

    [Fact]
    public void The_stare_count_restarts_when_the_ray_misses()
    {
        Put("Player", 0, 0, 10.3f);
        Engine.Wait(2);
        // Staring 2 s, looking away 0.1 s, then staring 2 s more shows nothing. Only 3.2 s of
        // unbroken staring brings the panel.
        Put("Player", 0, 0, 5);
        Engine.Wait(0.1f);
        Put("Player", 0, 0, 10.3f);
        Engine.Wait(2);
        Assert.Null(Find("MessagePanel"));
        Engine.Wait(1.2f);
        Assert.NotNull(Find("MessagePanel"));
    }

    [Fact]
    public void In_the_zone_the_object_is_swapped_only_while_off_camera()
    {
        // With yaw 180 the doll stays sitting. It is swapped for the standing one only after the
        // camera yaw is set back to 0.
        Find("PlayerCamera").transform.localEulerAngles = new Vector3(0, 180, 0);
        Put("Player", 0, 0, 15);
        Engine.Wait(0.2f);
        Assert.NotNull(Find("DollSitting"));
        Find("PlayerCamera").transform.localEulerAngles = Vector3.zero;
        Engine.Wait(0.2f);
        Assert.Null(Find("DollSitting"));
        Assert.NotNull(Find("DollStanding"));
    }

    [Fact]
    public void A_chained_swap_waits_for_the_one_it_needs()
    {
        // On the first visit to z = 12 the chair stays upright. After the doll zone at z = 15 has
        // swapped, the same spot knocks the chair over.
        Put("Player", 0, 0, 12);
        Engine.Wait(0.2f);
        Assert.NotNull(Find("ChairUpright"));
        Put("Player", 0, 0, 15);
        Engine.Wait(0.2f);
        Put("Player", 0, 0, 12);
        Engine.Wait(0.2f);
        Assert.Null(Find("ChairUpright"));
        Assert.NotNull(Find("ChairFallen"));
    }

    [Fact]
    public void The_fps_label_shows_ms_and_fps_and_the_frame_rate_is_capped_at_60()
    {
        // 1000 / 60 = 16.7 ms, and this label is the only one drawn.
        Assert.Equal("16.7 ms (60 fps)", Engine.Labels.Single());
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Equal(0, QualitySettings.vSyncCount);
    }

    [Fact]
    public void The_flashlight_keeps_its_offset_from_the_player()
    {
        // With the player at (2, 0, 3), the flashlight sits at (2.3, 1.4, 3.2), an offset of (0.3,
        // 1.4, 0.2).
        Put("Player", 2, 0, 3);
        Engine.Frame();
        Assert.True(new Vector3(2.3f, 1.4f, 3.2f) == Find("Flashlight").transform.position);
    }

    [Fact]
    public void Each_time_it_is_enabled_the_portrait_ends_turned_toward_the_camera()
    {
        GameObject portrait = Get<GameObjectReaction>("ShowPortrait").m_object;
        Transform eye = Find("PlayerCamera").transform;
        for (int z = 0; z <= 8; z += 8)
        {
            Put("Player", 0, 0, z);
            portrait.SetActive(true);
            // The target uses Vector3.left as up. It is checked from z = 0 and from z = 8, so the
            // turn must be worked out afresh at each enabling.
            Quaternion target = Quaternion.LookRotation(eye.position - portrait.transform.position, Vector3.left);
            float nearness = 0;
            for (int frame = 1; frame <= 130; frame++)
            {
                Engine.Frame();
                // The short way round: each frame nearer the target (either sign is the same turn).
                float now = Math.Abs(Quaternion.Dot(portrait.transform.rotation, target));
                Assert.True(now >= nearness - 1e-6f);
                // Reaching the target by frame 6 would be a snap, not a turn; by frame 130 it must
                // be there.
                Assert.False(frame == 6 && now > 1 - 1e-6f);
                nearness = now;
            }
            Assert.True(nearness > 1 - 1e-6f);
            portrait.SetActive(false);
        }
    }
}

/// <summary>
/// Loads without the settle wait, so time counts from the moment the level is built.
/// </summary>
public class LevelStartTests : GameTest
{
    [Fact]
    public void After_its_offset_the_radio_pitch_slides_to_the_target()
    {
        LoadLevel(false);
        Engine.Wait(1.9f);
        // At 1.9 s the pitch has not started moving; by 5.4 s it sits at 0.8.
        Assert.Equal(1f, Get<AudioSource>("Radio").pitch);
        Engine.Wait(3.5f);
        Assert.Equal(0.8f, Get<AudioSource>("Radio").pitch);
    }

    [Fact]
    public void The_presence_fades_in_appears_at_the_spawn_stays_then_fades_out_and_hides()
    {
        LoadLevel(false);
        // Scenes.Set shortens the random wait to 1–2 s and the stay to 1 s, so the whole cycle
        // fits in the test.
        MomoPresense presence = Scenes.Set(Get<MomoPresense>("Presence"), ("m_MinRandomTime", 1), ("m_MaxRandomTime", 2), ("m_timeToStay", 1f));
        GameObject figure = Field<GameObject>(presence, "m_Momo");
        AudioSource sound = Get<AudioSource>("Presence");
        // At 1.1 s the sound is fading in while the figure is hidden; by 3.1 s the figure shows at
        // the spawn.
        Engine.Wait(1.1f);
        Assert.True(sound.isPlaying);
        Assert.InRange(sound.volume, 0.01f, 0.79f);
        Assert.False(figure.activeSelf);
        Engine.Wait(2);
        Assert.True(figure.activeSelf);
        Assert.True(Find("PresenceSpawn").transform.position == figure.transform.position);
        int frames = 0;
        while (figure.activeSelf && frames++ < 300)
        {
            Engine.Frame();
        }
        // At 60 fps, 60 frames is the one-second stay. A figure that never hides leaves the count
        // at 301, outside the range.
        Assert.InRange(frames, 60, 299);
        Assert.Equal(0f, sound.volume);
    }
}
