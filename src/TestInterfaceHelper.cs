/*
 * Keeps the index of the last chosen test game in a static field, so it lasts across scene loads.
 */
using UnityEngine;

public class TestInterfaceHelper : MonoBehaviour
{
    public static int _currentPlayedGame;
}
