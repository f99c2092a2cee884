/*
 * Builds two menu scenes. The test menu has an event system, a helper and a grid of labelled
 * buttons, one per game. The chapter screen has four chapter sprites and a camera that turns
 * around its indicators.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The test menu (one button per game) and the chapter screen.
/// </summary>
public static class MenuScenes
{
    public const int GameCount = 13;
    public const int ChapterCount = 4;

    public static void Testing()
    {
        Make.Obj<EventSystem>("events");
        Make.Obj<TestInterfaceHelper>("helper");
        var menu = Make.Obj<TestInterfaceController>("menu");
        menu._gameButtons = new Button[GameCount];
        for (int i = 0; i < GameCount; i++)
        {
            // Five buttons fit in a row, 3 apart, and each row is 2 lower: button 12 is in column
            // 2 of row 2, so x = 0 and y = -1.
            var button = Make.Obj<Button>("button", menu.transform, (i % 5) * 3 - 6, 3 - (i / 5) * 2);
            Make.Obj<TMP_Text>("label", button.transform);
            menu._gameButtons[i] = button;
        }
    }

    public static void Chapters()
    {
        var screen = Make.Obj<ZooInterface>("interface");
        screen._indicatorsContainer = Make.Obj("indicators", screen.transform).transform;
        screen._capButtons = new GameObject[ChapterCount];
        // Chapter sprites sit 4 apart: i = 0..3 gives x = -6, -2, 2, 6.
        for (int i = 0; i < ChapterCount; i++)
            screen._capButtons[i] = Make.Sprite("chapter" + (i + 1), screen.transform, i * 4 - 6, 0, 3);
        // The camera circles the screen's centre while CFX_Demo_RotateCamera.rotating is set.
        var camera = Make.Obj<Camera>("camera");
        camera.transform.position = new Vector3(0, 0, -10);
        camera.gameObject.AddComponent<CFX_Demo_RotateCamera>().rotationCenter = screen._indicatorsContainer;
    }
}
