using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// VehicleTypeGame: a vehicle type is spoken and the road shows its sign; the player clicks the bubble
/// showing that type. The vehicle then drives by and the next question follows, each type asked once a
/// pass, for two passes. Bubbles and the animated vehicle hold one child per type, each a sequence of
/// variants.
/// </summary>
public static class VehicleTypeScene
{
    static readonly string[] Types = { "car", "bus", "truck" };

    public static void Build()
    {
        var game = Make.Obj<VehicleTypeGame>("game");
        game._clips = Make.Audios(Types);
        game._goodFXClip = Make.Audio("good");
        game._badFXClip = Make.Audio("wrong");
        game._relistenButton = Make.Sprite("relisten", null, -8.5f, 4.5f);
        game._starsFX = Make.Effect("stars");
        game._badEffect = Make.Effect("poof");
        game._grayMaterial = Make.Mat("gray");
        game._defaultMaterial = Make.Mat("default");
        game._rounds = 1;
        game._answerBubbles = new ObjectSequence[3];
        for (int i = 0; i < 3; i++)
        {
            var bubble = game._answerBubbles[i] = Make.Obj<ObjectSequence>("bubble" + (i + 1), null, i * 5 - 5, 1.5f);
            foreach (var type in Types)
                Make.Seq(type, bubble.transform, 0, 0, type + "1", type + "2");
        }
        game._roadIndicator = Make.Looks("road", null, 0, -4.5f, Types);
        var vehicle = game._animatedVehicle = Make.Obj<ObjectSequence>("vehicle", null, 0, -2);
        foreach (var type in Types)
        {
            var variants = Make.Obj<ObjectSequence>(type, vehicle.transform);
            for (int v = 1; v <= 2; v++)
            {
                var go = Make.Obj<Vehicle>(type + v, variants.transform).gameObject;
                go.AddComponent<SpriteRenderer>();
                Make.Anim(go, Make.Clip("drive", 1.5f, "OnAnimationEnd"));
            }
        }
        vehicle.gameObject.SetActive(false);
    }
}
