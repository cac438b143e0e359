/*
 * A single item slot: StartAni scales it from zero to full over 0.2 seconds, SetDisable collapses
 * it, and a click opens details when an item is assigned.
 */
using UnityEngine;
using GameServer.Model;
using Client;
using GameServer.BaseModel;

public class UpanishadObject : MonoBehaviour
{
    public Sys_User_Internal_Item mUserInternalItem;

    public void StartAni()
    {
        transform.localScale = Vector3.zero;
        TweenScale.Begin(gameObject, 0.2f, Vector3.one);
    }

    public void SetDisable()
    {
        transform.localScale = Vector3.zero;
    }

    void OnClick()
    {
        if (mUserInternalItem != null)
        {
            ItemDetailsController.Open(mUserInternalItem);
        }
    }
}
