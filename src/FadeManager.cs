/*
 * Drives full-screen fades by animating the alpha of a panel's Image in a coroutine, and shows or
 * hides a loading label. FadeIn and FadeOut set the starting alpha. Fade then stores the start
 * time, duration, direction and callback in fields that AlphaUpdate reads every frame. When the
 * duration has passed, the alpha snaps to its end value and OnFadeFinish clears isFading and
 * invokes the callback. Starting a fade while another runs finishes the old one first, firing its
 * callback.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class FadeManager : MonoBehaviour
{
    public static FadeManager instance = null;

    public Text loadingLabel;
    [SerializeField]
    private GameObject panel;
    private float startTime;
    private float fadeTime;
    private float alpha;

    private FadeType fadeType;

    private Action fadeFinishAction;

    public bool isFading = false;
    private Image image;

    private Coroutine alphaCoroutine;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);
        this.Init();
    }

    private void Init()
    {
        this.image = this.panel.GetComponent<Image>();
    }

    private IEnumerator AlphaUpdate()
    {
        float diff = 0;
        Color color = this.image.color;
        while (diff < this.fadeTime)
        {
            // Elapsed time since Fade began. For example, with fadeTime 0.5 and 0.25 s elapsed, a
            // fade-in gives alpha 0.5.
            diff = Time.time - this.startTime;
            switch (this.fadeType)
            {
                case FadeType.FadeIn: alpha = 1 - (diff / this.fadeTime); break;
                case FadeType.FadeOut: alpha = diff / this.fadeTime; break;
            }
            color.a = alpha;
            this.image.color = color;
            yield return null;
        }

        // The last frame can overshoot past 0 or 1, so alpha is pinned to exactly 0 after a
        // fade-in and to 1 after a fade-out.
        color = this.image.color;
        alpha = (this.fadeType == FadeType.FadeIn) ? 0 : 1;
        color.a = alpha;
        this.image.color = color;
        this.OnFadeFinish();
    }

    private void Fade(FadeType type, float fTime, Action finishAction)
    {
        if (isFading == true)
        {
            // The interrupted fade's callback fires here, before the new callback replaces it.
            OnFadeFinish();
            if (alphaCoroutine != null)
            {
                StopCoroutine(alphaCoroutine);
            }
        }
        startTime = Time.time;
        fadeTime = fTime;
        fadeType = type;
        fadeFinishAction = finishAction;
        isFading = true;
        alphaCoroutine = StartCoroutine(AlphaUpdate());
    }

    private void OnFadeFinish()
    {
        isFading = false;
        if (fadeFinishAction != null)
        {
            fadeFinishAction();
        }
    }

    public void FadeIn(float fTime, Action finishAction)
    {
        Color color = this.image.color;
        color.a = 1;
        this.image.color = color;
        this.Fade(FadeType.FadeIn, fTime, finishAction);
    }

    public void FadeOut(float fTime, Action finishAction)
    {
        this.FadeOut(fTime, Color.black, finishAction);
    }

    public void FadeOut(float fTime, Color color, Action finishAction)
    {
        // Only the RGB of color is kept. Alpha is forced to 0, so the panel starts transparent and
        // darkens toward that color.
        color.a = 0;
        this.image.color = color;
        this.Fade(FadeType.FadeOut, fTime, finishAction);
    }

    public void ShowLoadingLabel()
    {
        this.loadingLabel.gameObject.SetActive(true);
    }

    public void HideLoadingLabel()
    {
        this.loadingLabel.gameObject.SetActive(false);
    }
}
