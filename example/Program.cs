/*
 * Runs one of two eye scripts headless from the command line and prints what it produced. With eye
 * first, it wires EyeTracking to a camera whose renderer holds one RenderObjects feature, runs
 * Start and Update once, and prints the overlay state. Any other first word goes through
 * PlayerMain as a message head after EyeAnnotation's Start. Replies are printed while physics and
 * tween steps alternate until MoveDone arrives.
 */
using System.Reflection;
using DG.Tweening;
using RFUniverse;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;

void Call(object script, string method)
{
    // Only non-public instance methods are searched, so a public or missing name gives null and
    // Invoke throws.
    script.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(script, null);
}

var numbers = args.Skip(1).Select(float.Parse).ToArray();
var host = new GameObject();
if (args[0] == "eye")
{
    var feature = new RenderObjects { name = "RenderObjects" };
    host.AddComponent<Camera>();
    host.AddComponent<UniversalAdditionalCameraData>().scriptableRenderer = new ScriptableRenderer([feature]);
    var eye = host.AddComponent<EyeTracking>();
    eye.mode = (int)numbers[0];
    eye.dir = new GameObject().transform;
    eye.pos = new GameObject().transform;
    eye.mat1 = new Material { name = "mat1" };
    eye.mat2 = new Material { name = "mat2" };
    // One vector becomes gaze direction, gaze position and mouse position, so whichever the mode
    // reads holds the same three numbers.
    eye.dir.forward = eye.pos.position = Input.mousePosition = new Vector3(numbers[1], numbers[2], numbers[3]);
    Call(eye, "Start");
    Call(eye, "Update");
    var material = feature.settings.overrideMaterial;
    Console.WriteLine(material == null ? "overlay untouched" : material.name + ", dir active " + eye.dir.gameObject.activeSelf + ", _ScreenPoint " + material.GetVector("_ScreenPoint"));
}
else
{
    var annotation = host.AddComponent<EyeAnnotation>();
    var target = annotation.target = host.AddComponent<Image>();
    Call(annotation, "Start");
    var moving = true;
    SingletonMono<PlayerMain>.Instance.client = (head, data) =>
    {
        Console.WriteLine(head + " [" + string.Join(", ", data) + "] target " + target.transform.localPosition + " " + target.color);
        moving &= head != "MoveDone";
    };
    // The params array gets two items: the first two numbers as a list and the third as a float.
    SingletonMono<PlayerMain>.Instance.ReceiveObject(args[0], numbers.Take(2).ToList(), numbers[2]);
    // FixedUpdate runs before tweens advance 0.02 s, so the first report shows the target at its
    // start.
    while (moving)
    {
        Call(annotation, "FixedUpdate");
        DOTween.Step(0.02f);
    }
}
