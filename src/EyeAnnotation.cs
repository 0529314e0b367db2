/*
 * Moves a UI image to positions received through the PlayerMain "SetPos" message, tinting it red
 * while it moves and sending "MoveDone" when it arrives, and reports its local x and y on every
 * physics step.
 */
using System.Collections.Generic;
using DG.Tweening;
using RFUniverse;
using UnityEngine;
using UnityEngine.UI;

public class EyeAnnotation : MonoBehaviour
{
    public Image target;
    void Start()
    {
        SingletonMono<PlayerMain>.Instance.AddListenerObject("SetPos", SetPos);
    }
    async void SetPos(object[] obj)
    {
        var ls = RFUniverseUtility.ConvertType<List<float>>(obj[0]);
        Vector3 pos = new Vector3(ls[0], ls[1]);
        Debug.Log(pos);
        target.color = Color.red;
        // SetSpeedBased makes the second argument a speed in units per second, and the int cast
        // truncates it, so 2.7 becomes 2.
        await target.transform.DOLocalMove(pos, (int)System.Convert.ToSingle(obj[1])).SetEase(Ease.Linear).SetSpeedBased().AsyncWaitForCompletion();
        target.color = Color.white;
        SingletonMono<PlayerMain>.Instance.SendObject("MoveDone");
    }
    private void FixedUpdate()
    {
        SingletonMono<PlayerMain>.Instance.SendObject("Pos", target.transform.localPosition.x, target.transform.localPosition.y);
    }
}
