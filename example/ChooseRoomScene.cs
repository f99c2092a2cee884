/*
 * Builds the room-choice scene: two characters, each with idle and talk clips and one sentence
 * clip per room, and three rooms in a row. Each room has a clickable area, a hidden guest sequence
 * holding both characters, and a shade under one hidden black sequence, all sharing the Rooms
 * index.
 */
using System.Collections.Generic;
using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// game10: a character says which room it wants to go to; the player clicks that room of the house.
/// </summary>
public static class ChooseRoomScene
{
    static readonly string[] Rooms = { "kitchen", "bedroom", "bathroom" };
    static readonly string[] Characters = { "boy", "girl" };

    public static void Build()
    {
        var game = Make.Obj<ChooseTheRightRoomGame>("game");
        game._goodFXClip = Make.Audio("good");
        game._badFXClip = Make.Audio("bad");
        game._starsEffect = Make.Effect("stars");
        game._fireworksHolder = Make.Fireworks();
        // _fireworks is the holder's first child, the rocket that Make.Fireworks puts under it.
        game._fireworks = game._fireworksHolder.transform.GetChild(0).gameObject;
        game._relistenButton = Make.Sprite("relisten", null, -7, 3);
        game._characterSequence = Make.Looks("character", null, -7, -2, Characters);
        game._roomDefinitions = new List<RoomDefinitions>();
        // Each character yields one RoomDefinitions entry; for the boy and the kitchen, the
        // sentence is named and voiced boy_kitchen.
        foreach (var character in game._characterSequence.children)
        {
            Make.Anim(character, Make.Clip("idle", 1), Make.Clip("talk", 1));
            var sentences = new List<SentenceDefinition>();
            foreach (var room in Rooms)
            {
                var name = character.name + "_" + room;
                sentences.Add(new SentenceDefinition { _senctence = name, _sentenceClip = Make.Audio(name) });
            }
            game._roomDefinitions.Add(new RoomDefinitions { _charName = character.name, _sentences = sentences });
        }
        game._clickableAreas = new GameObject[Rooms.Length];
        game._roomChars = new ObjectSequence[Rooms.Length];
        game._blackSequence = Make.Obj<ObjectSequence>("black");
        for (int i = 0; i < Rooms.Length; i++)
        {
            var name = Rooms[i];
            // Rooms sit 4 apart: i = 0, 1, 2 gives x = -3, 1, 5, and the area, guest and shade of
            // a room share that x and y = 1.
            float x = i * 4 - 3;
            game._clickableAreas[i] = Make.Sprite(name, null, x, 1, 3);
            game._roomChars[i] = Make.Looks(name + "Guest", null, x, 1, Characters);
            game._roomChars[i].gameObject.SetActive(false);
            Make.Obj<SpriteRenderer>(name + "Shade", game._blackSequence.transform, x, 1);
        }
        game._blackSequence.gameObject.SetActive(false);
    }
}
