using TMPro;
using UnityEngine;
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
        Make.Obj<TestInterfaceHelper>("helper");
        var menu = Make.Obj<TestInterfaceController>("menu");
        menu._gameButtons = new Button[GameCount];
        for (int i = 0; i < GameCount; i++)
        {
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
        for (int i = 0; i < ChapterCount; i++)
            screen._capButtons[i] = Make.Sprite("chapter" + (i + 1), screen.transform, i * 4 - 6, 0, 3);
    }
}
