using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

namespace EduUtils.Visual.FadeScreen
{
    public enum FadeState
    {
        VISIBLE,
        INVISIBLE
    }

    /// <summary>
    /// A black sprite over the whole screen that hides the scene while a game swaps its content.
    /// </summary>
    public class FadeScreen : MonoBehaviour
    {
        SpriteRenderer _renderer;

        /// <summary>VISIBLE once the screen is covered, INVISIBLE once it is clear again.</summary>
        public event UnityAction<FadeScreen, FadeState> FadeEvent;

        public static FadeScreen CreateFadeScreen(FadeState state, string sortingLayer)
        {
            var go = new GameObject("FadeScreen");
            go.transform.localScale = new Vector3(1000, 1000, 1);
            FadeScreen screen = go.AddComponent<FadeScreen>();
            screen._renderer = go.AddComponent<SpriteRenderer>();
            screen._renderer.sortingLayerName = sortingLayer;
            screen._renderer.sortingOrder = short.MaxValue;
            screen._renderer.color = new Color(0, 0, 0, state == FadeState.VISIBLE ? 1 : 0);
            return screen;
        }

        /// <summary>Covers the screen in fadeTime, keeps it covered for holdTime, then clears it in fadeTime.</summary>
        public void FadeInOut(float fadeTime, float holdTime)
        {
            _renderer.DOKill();
            _renderer.DOFade(1, fadeTime).OnComplete(() =>
            {
                FadeEvent?.Invoke(this, FadeState.VISIBLE);
                _renderer.DOFade(0, fadeTime).SetDelay(holdTime).OnComplete(() => FadeEvent?.Invoke(this, FadeState.INVISIBLE));
            });
        }
    }
}
