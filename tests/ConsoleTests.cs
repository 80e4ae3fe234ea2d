/*
 * Tests drive RateUs and youMyLike on the stub engine and read back what they print. The stub's
 * Application.OpenURL prints its url, so LastLine shows which store page a button opened. Banner
 * writes a promo text to a temporary file and wraps it in a hidden banner, and RunFrames pumps
 * frames until a condition holds or a second passes.
 */
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One class, so that no two tests use the console at once.
public class ConsoleTests
{
    private const string OwnPage = "market://details?id=com.example.game";
    private const string OtherApp = "market://details?id=com.example.othergame";
    private readonly StringWriter console = new StringWriter();

    public ConsoleTests()
    {
        // Console.SetOut is process-wide, so a new writer for each test keeps earlier tests' lines
        // out of LastLine; the static bundle id must match OwnPage.
        Console.SetOut(console);
        Application.bundleIdentifier = "com.example.game";
    }

    [Fact]
    public void RateUsShowsOpensOwnStorePageAndCloses()
    {
        RateUs rate = new RateUs { CanvasToHide = new GameObject() };
        rate.CanvasToHide.SetActive(false);
        rate.ShowCanvas();
        Assert.True(rate.CanvasToHide.activeSelf);
        rate.GoToRate();
        Assert.Equal(OwnPage, LastLine());
        rate.CloseRate();
        Assert.False(rate.CanvasToHide.activeSelf);
    }

    [Fact]
    public void BannerLoadsFadesInOpensPromotedAppAndCloses()
    {
        // The promo text holds the banner image url, then the promoted app url, then a third line
        // that is 1 here and 0 in the hidden-banner case.
        youMyLike banner = Banner("{0}\n{1}\n1");
        RunFrames(banner, () => banner.img.sprite != null);
        // The expected rect assumes banner.png beside the test binaries is 320 by 50 pixels.
        Assert.Equal(new Rect(0, 0, 320, 50), banner.img.sprite.rect);
        banner.StartCoroutine(banner.ShowCanvas());
        RunFrames(banner, () => banner.img.color.a >= 1);
        Assert.True(banner.CanvasToHide.activeSelf);
        Assert.Equal(0.75f, banner.blackBg.color.a, 3);
        banner.GoToApp();
        Assert.Equal(OtherApp, LastLine());
        banner.close_youMyLike_Canvas();
        Assert.False(banner.CanvasToHide.activeSelf);
        Assert.Equal(0, banner.img.color.a);
        Assert.Equal(0, banner.blackBg.color.a);
    }

    [Theory]
    [InlineData(null, OwnPage)]
    [InlineData("{0}\n{1}\n0", OtherApp)]
    [InlineData("0", OwnPage)]
    public void NoPromotionKeepsBannerHidden(string text, string opened)
    {
        youMyLike banner = Banner(text);
        // A condition that never holds runs the whole second, so any load has time to finish or
        // fail before the asserts.
        RunFrames(banner, () => false);
        banner.StartCoroutine(banner.ShowCanvas());
        RunFrames(banner, () => false);
        Assert.False(banner.CanvasToHide.activeSelf);
        banner.GoToApp();
        Assert.Equal(opened, LastLine());
    }

    // A null text names a missing promo text.
    private static youMyLike Banner(string text)
    {
        string file = "/missing/promo.txt";
        if (text != null)
        {
            file = Path.GetTempFileName();
            // {0} becomes the file url of banner.png and {1} becomes OtherApp; a text without
            // placeholders, such as "0", is written unchanged.
            File.WriteAllText(file, string.Format(text, new Uri(AppContext.BaseDirectory + "banner.png"), OtherApp));
        }
        // AbsoluteUri gives a file url, which the WWW stub reads from disk.
        youMyLike banner = new youMyLike { txtFileLink = new Uri(file).AbsoluteUri, CanvasToHide = new GameObject(), img = new Image(), blackBg = new Image(), packageName = "com.example.game" };
        banner.CanvasToHide.SetActive(false);
        return banner;
    }

    private static void RunFrames(youMyLike banner, Func<bool> done)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!done() && clock.ElapsedMilliseconds < 1000)
        {
            banner.RunFrame();
            Thread.Sleep(10);
        }
    }

    /// <summary>
    /// Trim drops the final newline, so [^1] is the last printed line.
    /// </summary>
    private string LastLine() => console.ToString().Trim().Split('\n')[^1];
}
