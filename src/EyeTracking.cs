/*
 * Each frame, writes a screen point into the override material of the camera's "RenderObjects"
 * renderer feature, with the point chosen by mode. Mode 0 projects a point one unit along dir's
 * forward from the camera, mode 1 projects the pos transform, and mode 2 uses the mouse position.
 * Start assigns mat1 for modes 0 and 1, or mat2 with dir hidden for mode 2. GetRendererFeature
 * finds the feature by name and caches the lookup for each renderer.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using UnityEngine.Experimental.Rendering.Universal;

public class EyeTracking : MonoBehaviour
{
    public int mode = 0;
    public Transform dir;
    public Transform pos;
    public Material mat1;
    public Material mat2;
    private Camera cam;
    private RenderObjects feature;
    void Start()
    {
        cam= GetComponent<Camera>();
        feature = GetRendererFeature(cam.GetComponent<UniversalAdditionalCameraData>().scriptableRenderer, "RenderObjects") as RenderObjects;
        switch (mode)
        {
            case 0:
            case 1:
                dir.gameObject.SetActive(true);
                feature.settings.overrideMaterial = mat1;
                break;
            case 2:
                dir.gameObject.SetActive(false);
                feature.settings.overrideMaterial = mat2;
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// A null entry marks a renderer whose feature list could not be read, so reflection runs only
    /// once for each renderer.
    /// </summary>
    Dictionary<ScriptableRenderer, Dictionary<string, ScriptableRendererFeature>>
    renderFeatures = new Dictionary<ScriptableRenderer, Dictionary<string, ScriptableRendererFeature>>();
    public ScriptableRendererFeature GetRendererFeature(ScriptableRenderer renderer, string name)
    {
        Dictionary<string, ScriptableRendererFeature> features;
        if (!renderFeatures.TryGetValue(renderer, out features))
        {
            // rendererFeatures is non-public, so it is read through reflection; a missing
            // property, or a value that is not a List, gives null.
            var rendererFeaturesProperty = renderer.GetType().GetProperty("rendererFeatures",
                BindingFlags.NonPublic | BindingFlags.Instance);
            var featuresList = rendererFeaturesProperty?.GetValue(renderer) as List<ScriptableRendererFeature>;
            if (featuresList is null)
            {
                renderFeatures[renderer] = null;
            }
            else
            {
                features = new Dictionary<string, ScriptableRendererFeature>();
                for (int i = 0; i < featuresList.Count; i++)
                {
                    var feature = featuresList[i];
                    // When two features share a name, the later one in the list wins.
                    features[feature.name] = feature;
                }
                renderFeatures[renderer] = features;
            }
        }
        if (features is not null)
        {
            features.TryGetValue(name, out var value);
            return value;
        }
        return null;
    }
    void Update()
    {
        Vector3 pos;
        switch (mode)
        {
            case 0:
                // dir.forward is a unit vector, so this projects the point one world unit ahead of
                // the camera along dir.
                pos = cam.WorldToScreenPoint(cam.transform.position + dir.forward);
                feature.settings.overrideMaterial.SetVector("_ScreenPoint", pos);
                break;
            case 1:
                pos = cam.WorldToScreenPoint(this.pos.position);
                feature.settings.overrideMaterial.SetVector("_ScreenPoint", pos);
                break;
            case 2:
                feature.settings.overrideMaterial.SetVector("_ScreenPoint", Input.mousePosition);
                break;
            default:
                break;
        }
    }
}
