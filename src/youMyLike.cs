/*
 * Downloads a text file at txtFileLink whose lines give an image URL, an app link and an enable
 * flag, then downloads that image and shows it as a sprite on a canvas that fades in. Check starts
 * in Awake when change is set, and Update polls the flags it sets: it starts loadImage once the
 * text is in, then calls changeImage until the sprite is built. ShowCanvas, run as a coroutine,
 * turns the canvas on unless the flag is "0", and Update then fades it in. close_youMyLike_Canvas
 * hides and resets it, and GoToApp opens the app link or a store page.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;

public class youMyLike : MonoBehaviour {

    public string txtFileLink;
    public GameObject CanvasToHide;
    public Image img;
    public Image blackBg;
    public bool change = true;
    private WWW imgDownload;
    private WWW w;
    private bool startLoadImage = false;
    private bool LoadingTxtIsDone = false;
    private bool LoadingImageIsDone = false;
    private bool errorYes = false;
    private bool imageChangedSuccessfully = false;
    string txtContent;
    string imgLink;
    string appLink;
    string enabledd = string.Empty;
    public string packageName;
    private bool startOpacity;
    private float banOpacity = 0f;
    void Awake()
    {
        if (change)
            StartCoroutine(Check(txtFileLink));
    }

    void Start()
    {
    }
    void Update()
    {
        if (change)
        {
            // startLoadImage makes the image download start only once, and only after the text has
            // loaded without error.
            if (imgLink != "" && !startLoadImage)
            {
                if (LoadingTxtIsDone && !errorYes)
                {
                    StartCoroutine(loadImage());
                    startLoadImage = true;
                }
            }
            if (!imageChangedSuccessfully && !errorYes)
            {
                changeImage();
            }
        }
        if(startOpacity)
            if (banOpacity < 1)
            {
                // At 0.15 per frame the image alpha runs 0.15, 0.30 … 1.05, so the fade ends after
                // seven frames, while the black background stops at 0.75.
                banOpacity += 0.15f;
                img.color = new Color(1f, 1f, 1f, banOpacity);
                if(banOpacity<0.8f)
                    blackBg.color = new Color(0f, 0f, 0f, banOpacity);

            }
    }


    IEnumerator Check(string txtLink)
    {
        w = new WWW(txtLink);
        yield return w;
        if (w.isDone)
            LoadingTxtIsDone = true;

        if (w.error != null)
        {
            Debug.Log("Error .. " + w.error);
            errorYes = true;
            enabledd = "0";
        }
        else
        {
            // Splitting on any newline style lets the file use Windows, old Mac or Unix line
            // endings.
            string[] MyStringLines = Regex.Split(w.text, "\r\n|\r|\n");
            txtContent = w.text;
            // A file whose whole text is "0" turns the feature off, the same as a download error.
            if (w.text != "0")
            {
                // For "a\nb\n0", the image URL is a, the app link is b and enabledd is "0", so
                // ShowCanvas never shows the canvas.
                imgLink = MyStringLines[0];
                appLink = MyStringLines.Length > 1 ? MyStringLines[1] : null;
                if (MyStringLines.Length > 2)
                {
                    enabledd = MyStringLines[2];
                }
            }
            else
            { errorYes = true; enabledd = "0"; }
        }
    }
    IEnumerator loadImage()
    {
        imgDownload = new WWW(imgLink);
        yield return imgDownload;
        if (imgDownload.isDone)
            LoadingImageIsDone = true;

        if (imgDownload.error != null)
        {
            Debug.Log("Error .. " + imgDownload.error);
            errorYes = true;
        }
    }
    public void changeImage()
    {
        if (startLoadImage && !errorYes)
        {
            if (LoadingImageIsDone)
            {
                if (!imageChangedSuccessfully)
                {
                	// The sprite covers the whole texture, with its pivot at the bottom-left
                	// corner.
                	img.sprite = Sprite.Create(imgDownload.texture, new Rect(0, 0, imgDownload.texture.width, imgDownload.texture.height), new Vector2(0, 0));
                    imageChangedSuccessfully = true;
                }
            }
        }
    }
    public void close_youMyLike_Canvas()
    {
        CanvasToHide.SetActive(false);
        img.color = new Color(1f, 1f, 1f, 0);
        blackBg.color = new Color(0f, 0f, 0f, 0);
        // Resetting the alpha and the fade flag lets a later ShowCanvas fade in again from zero.
        banOpacity = 0f;
        startOpacity = false;
    }
    public void GoToApp()
    {
        // Without an app link, or after any error, this opens the store page built from
        // packageName.
        if (appLink == null || errorYes)
        { Application.OpenURL("market://details?id=" + packageName); }
        else
        { Application.OpenURL(appLink); }
    }
    public IEnumerator ShowCanvas()
    {
        yield return new WaitForSeconds(0.1f);
        if (enabledd != "0")
        {
            CanvasToHide.SetActive(true);
            startOpacity = true;

        }

    }

}
