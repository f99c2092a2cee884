/*
 * Animates the chapter cap buttons: Start slides each one up from y = -8 to its place, turns on
 * mouse-move capture and enables hover effects after one second. Hovering a button other than the
 * current chapter's tilts it by 10 or -10 degrees, and leaving it rotates it back to zero.
 */
using System.Collections;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.Interface;
using EduUtils.Interface.Navigation;
using UnityEngine;

public class ZooInterface : MonoBehaviour
{
    [Header("Interface animation settings")]
    public Transform _indicatorsContainer;
    public GameObject[] _capButtons;

    Tween _buttonTween;
    bool _isDynamic;

    public IEnumerator Start()
    {
        _isDynamic = false;

        foreach (var b in _capButtons)
        {
            b.GetOrAddComponent<MouseEventSystem>().MouseEvent += OnCapButtonOver;

            var endPos = b.transform.position.y;
            b.transform.DOMoveY(endPos, 0.5f).From(-8f).SetEase(Ease.OutExpo).SetDelay(0.25f);
        }

        MouseEventProccessor.Instance.captureMouseMouveEvents = true;

        yield return new WaitForSeconds(1);

        _isDynamic = true;
    }



    void OnCapButtonOver(GameObject target, MouseEventType type)
    {
        // No hover effect in the first second or on the current chapter's button.
        if (!_isDynamic || System.Array.IndexOf(_capButtons, target) == InterfacePlayList.ActionList.currentChapterIndex)
            return;

        if (type == MouseEventType.OVER || type == MouseEventType.ENTER)
        {
            // A non-null _buttonTween means a button is tilted, so only one tilts at a time, and
            // none tilt while a level loads; EXIT clears the tween.
            if (Navigator.getInstance().isLoading == false && _buttonTween == null)
            {
                target.transform.DOKill();
                _buttonTween = target.transform.DORotate(new Vector3(0, 0, (Random.value < 0.5f) ? 10f : -10), 0.25f).SetEase(Ease.OutBack);
            }
        }
        else if (type == MouseEventType.EXIT)
            if (_buttonTween != null)
            {
                _buttonTween.Kill();
                _buttonTween = null;
                target.transform.DORotate(Vector3.zero, 0.25f);
            }
    }
}
