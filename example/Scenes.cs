using System;
using UnityEngine;

/// <summary>
/// Registers the scenes by name, in the order of the test menu's buttons.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Host.RegisterScene("Testing", MenuScenes.Testing);
        Host.RegisterScene("Interface_Capitol", MenuScenes.Chapters);
        // Not in the test menu: the pencil and its brush buttons.
        Host.RegisterScene("Pencil", PencilScene.Build);
        // game1 .. game13: FruitRoomGame, AtFishingGame, VehicleTypeGame, IntruderGame, TheCraftGame,
        // MakingCakeGame, VegetableGameMain, BodyPartsGame, AnimalRecognizesBySound,
        // ChooseTheRightRoomGame, CrosswalkAnimalsGame, KidsCleanUpGame, CatchTheStuffedAnimal.
        Game("game1", FruitRoomScene.Build);
        Game("game2", AtFishingScene.Build);
        Game("game3", VehicleTypeScene.Build);
        Game("game4", IntruderScene.Build);
        Game("game5", TheCraftScene.Build);
        Game("game6", MakingCakeScene.Build);
        Game("game7", VegetableScene.Build);
        Game("game8", BodyPartsScene.Build);
        Game("game9", AnimalRecognizesScene.Build);
        Game("game10", ChooseRoomScene.Build);
        Game("game11", CrosswalkScene.Build);
        Game("game12", KidsCleanUpScene.Build);
        Game("game13", CatchStuffedScene.Build);
    }

    /// <summary>A game scene also holds the close button that leads back to the test menu.</summary>
    static void Game(string name, Action build)
    {
        Host.RegisterScene(name, () =>
        {
            Make.Sprite("close", null, 8.5f, 4.5f).AddComponent<TestGameCloseButton>();
            build();
        });
    }
}
