/*
 * Close button for test scenes: a click loads the "Testing" level through the Navigator, and
 * clicks are ignored while a level is already loading.
 */
using EduUtils.Events;
using EduUtils.Interface.Navigation;
using UnityEngine;

public class TestGameCloseButton : MonoBehaviour
{
    private void Start()
    {
        gameObject.AddComponent<MouseEventSystem>().MouseEvent += OnClick;
    }

    public void OnClick(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK)
        {
            if (Navigator.getInstance().isLoading)
                return;

            Navigator.getInstance().LoadLevel("Testing");
        }
    }
}
