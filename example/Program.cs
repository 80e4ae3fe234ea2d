// Plays the Unity player's part: builds the scene, runs frames, and calls a button's method by name.
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

Application.bundleIdentifier = "com.example.game";
RateUs rate = new RateUs { CanvasToHide = new GameObject() };
youMyLike promo = new youMyLike { txtFileLink = args[0], CanvasToHide = new GameObject(), img = new Image(), blackBg = new Image(), packageName = Application.bundleIdentifier };
rate.CanvasToHide.SetActive(false);
promo.CanvasToHide.SetActive(false);
RunFrames();
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ');
    MonoBehaviour component = words[0] == "rate" ? rate : promo;
    if (component.GetType().GetMethod(words[1]).Invoke(component, null) is IEnumerator routine)
        component.StartCoroutine(routine);
    RunFrames();
}

// Half a second of frames, then one line of what the screen shows.
void RunFrames()
{
    for (int frame = 0; frame < 30; frame++)
    {
        rate.RunFrame();
        promo.RunFrame();
        Thread.Sleep(16);
    }
    Console.WriteLine($"rate shown: {rate.CanvasToHide.activeSelf}, promo shown: {promo.CanvasToHide.activeSelf}, banner: {promo.img.sprite?.rect}, banner alpha: {promo.img.color.a:0.##}, backdrop alpha: {promo.blackBg.color.a:0.##}");
}
