/*
 * Fades a full-screen Image through two coroutines that the caller must start. FadeIn enables the
 * image and raises alpha from 0 to toAlpha; FadeOut lowers it from fromAlpha to 0 and then
 * disables the image. The speed argument is the fade duration in seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ScreenFadePanelBehaviour : SingletonPerSceneMonoBehaviour<ScreenFadePanelBehaviour>
{
    private Image image;

    public float Speed;

    protected override void Awake()
    {
        base.Awake();
        
        image = GetComponent<Image>();
    }

    public IEnumerator FadeIn(float speed = 1f, float toAlpha = 1f)
    {
        float time = 0;
        float progress = 0f;
        image.enabled = true;
        // For example, speed 0.3 with 0.1-second frames gives progress 0.33, 0.67, 1.0; Lerp
        // clamps, so the last alpha equals toAlpha exactly.
        while (progress < 1)
        {
            time += Time.deltaTime;
            progress = time / speed;
            image.SetAlpha(Mathf.Lerp(0f, toAlpha, progress));
            yield return null;
        }
    }

    public IEnumerator FadeOut(float speed = 1f, float fromAlpha = 1f)
    {
        float time = 0;
        float progress = 0f;
        
        while (progress < 1)
        {
            time += Time.deltaTime;
            progress = time / speed;
            image.SetAlpha(Mathf.Lerp(fromAlpha, 0f, progress));
            yield return null;
        }
        // The image is disabled only once the fade completes, so a stopped coroutine leaves it
        // enabled.
        image.enabled = false;
    }
}
