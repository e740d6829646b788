/*
 * Exercises interactables, their conditions and delayed reactions, and the two message channels:
 * the typewriter text and the simple message panel. Each test loads the level, then calls Interact
 * directly or clicks UI. It then steps simulated time to just before and just after a reaction's
 * delay.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MessageTests : GameTest
{
    [Fact]
    public void The_key_unlocks_the_cabinet_and_every_reaction_runs_after_its_delay()
    {
        LoadLevel();
        Get<Interactable>("KeyBox").Interact();
        // At 0.4 s the condition, key removal and collider change are done, but the pickup sound
        // is not. It plays by 0.6 s, so its delay lies between the two.
        Engine.Wait(0.4f);
        Assert.True(Get<Condition>("HasKeyCondition").m_Satisfied);
        Assert.Null(Find("Key"));
        Assert.False(Get<BoxCollider>("KeyBox").enabled);
        Assert.False(Get<AudioSource>("PickupSound").isPlaying);
        Engine.Wait(0.2f);
        Assert.True(Get<AudioSource>("PickupSound").isPlaying);
        // With the key held, the cabinet's immediate reactions all land within one frame; the note
        // text and lamp come later.
        Get<Interactable>("LockedCabinet").Interact();
        Engine.Frame();
        Assert.True(Get<Animator>("LockedCabinet").GetBool("Open"));
        Assert.True(Get<AudioSource>("LockedCabinet").isPlaying);
        Assert.False(Get<BoxCollider>("LockedCabinet").enabled);
        Assert.NotNull(Find("Portrait"));
        Engine.Wait(5);
        Assert.Equal("A note: the code is in the sounds.", Get<Text>("NoteText").text);
        Assert.True(Get<Animator>("Lamp").GetBool("Lit"));
        Get<Interactable>("ExitDoor").Interact();
        Engine.Wait(5);
        Assert.NotNull(Find("MainMenu"));
    }

    [Fact]
    public void An_empty_condition_collection_passes()
    {
        LoadLevel();
        Interactable box = Get<Interactable>("KeyBox");
        // An extra collection holding no conditions must not block the key box.
        box.conditionCollectios.Add(Find("KeyBox").AddComponent<ConditionCollection>());
        box.Interact();
        Engine.Frame();
        Assert.True(Get<Condition>("HasKeyCondition").m_Satisfied);
    }

    [Fact]
    public void The_intro_is_typed_letter_by_letter_in_the_current_language()
    {
        Restart("es-ES");
        LoadLevel();
        Text box = Get<Text>("TypewriterText");
        int typed = box.text.Length;
        Assert.StartsWith("He oído muchas veces", box.text);
        Engine.Wait(0.3f);
        // The baseline is what was already typed at level start. After 0.3 s there are 8 to 12
        // more letters, about one every 30 ms.
        Assert.InRange(box.text.Length, typed + 8, typed + 12);
        Engine.Wait(6);
        Assert.EndsWith("para entrar.", box.text);
    }

    [Fact]
    public void The_skip_button_stops_the_typewriter_alone()
    {
        LoadLevel();
        Get<Interactable>("LockedCabinet").Interact();
        Engine.Frame();
        // Skip freezes and hides the typed text and removes its own button. The message panel
        // still clears on its own by 4.1 s after the skip.
        Click("SkipButton");
        string typed = Get<Text>("TypewriterText").text;
        Engine.Wait(1);
        Assert.Equal(typed, Get<Text>("TypewriterText").text);
        Assert.False(Get<Text>("TypewriterText").enabled);
        Assert.Null(Find("SkipButton"));
        Engine.Wait(3.1f);
        Assert.Null(Find("MessagePanel"));
    }

    [Fact]
    public void A_simple_message_clears_after_four_seconds_and_typed_messages_go_on_beside_it()
    {
        LoadLevel();
        Get<Interactable>("LockedCabinet").Interact();
        Engine.Frame();
        string typed = Get<Text>("TypewriterText").text;
        Engine.Wait(1);
        Assert.NotEqual(typed, Get<Text>("TypewriterText").text);
        Get<Interactable>("KeyBox").Interact();
        // The cabinet's message is still shown at 3.9 s (one frame, then 1 s, then 2.9 s) and its
        // panel is gone by 4.1 s. The typed text kept changing meanwhile.
        Engine.Wait(2.9f);
        Assert.True(Get<Animator>("Lamp").GetBool("Lit"));
        Assert.Equal("It's locked.", Get<Text>("MessageText").text);
        Engine.Wait(0.2f);
        Assert.Null(Find("MessagePanel"));
    }
}
