/*
 * Plays the startup splash. Both logos start transparent, then after a two-second pause each one
 * in turn fades in, holds for one second and fades out. After that the scene at build index 1 is
 * loaded.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class LogoSplashScript : MonoBehaviour
{
    public Image MeldedorLogo;
    public Image BelroRaLogo;
    private WaitForSeconds logoWait = new WaitForSeconds(1f);
    private float _time;
    public float FadeTime;

    private void Start()
    {
        MeldedorLogo.canvasRenderer.SetAlpha(0f);
        BelroRaLogo.canvasRenderer.SetAlpha(0f);
        StartCoroutine(LogoCoroutine());
    }

    private IEnumerator LogoCoroutine()
    {
        yield return new WaitForSeconds(2f);
        yield return FadeIn(BelroRaLogo);
        yield return logoWait;
        yield return FadeOut(BelroRaLogo);
        yield return FadeIn(MeldedorLogo);
        yield return logoWait;
        yield return FadeOut(MeldedorLogo);
        SceneManager.LoadScene(1);
    }

    /// <summary>
    /// Progress is elapsed time divided by FadeTime. The last frame can overshoot 1, and Lerp
    /// clamps it, so alpha ends at exactly 1. With FadeTime 0.5 at 60 fps the fade takes about 30
    /// frames.
    /// </summary>
    private IEnumerator FadeIn(Image image)
    {
        var time = 0f;
        var progress = 0f;
        while (progress < 1f)
        {
            time += Time.deltaTime;
            progress = time / FadeTime;
            image.canvasRenderer.SetAlpha(Mathf.Lerp(0, 1, progress));
            yield return null;
        }
    }

    /// <summary>
    /// Mirror of FadeIn, ending at alpha 0.
    /// </summary>
    private IEnumerator FadeOut(Image image)
    {
        var time = 0f;
        var progress = 0f;
        while (progress < 1f)
        {
            time += Time.deltaTime;
            progress = time / FadeTime;
            image.canvasRenderer.SetAlpha(Mathf.Lerp(1, 0, progress));
            yield return null;
        }
    }
}
