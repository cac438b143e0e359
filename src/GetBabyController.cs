/*
 * Runs the baby recruitment screen. It shows money and gems, binds each price row to its Enlist
 * option, previews the pool of a store type and plays the draw result animation. Awake registers
 * this instance so the server's EnlistBaby reply (command 2) calls EnlistBaby. That method saves
 * the new store state, rebinds the options and animates one card or ten icons. OnClickAnimation
 * closes the animation only once its last tween has finished.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using GameServer.BaseModel;
using GameServer.ShareModel;
using GameServer.Model;
using GameLib.GameService;

public class GetBabyController : MonoBehaviour
{
    public UILabel labelMoney;
    public UILabel labelIngot;

    public Transform EnlistParent;

    public GameObject AnimationPanel;
    public GameObject PreviewPanel;
    public GameObject BabyPrefab;

    public UIScrollBar scrollBar;

    public float ScaleTime = 0.2f;
    public float DeltaTime = 0.2f;
    public float TenTime = 0.2f;

    #region 初始化

    void Awake()
    {
        // The argument types must match EnlistBaby's parameters in order: store state first, then
        // the list of drawn items.
        Client.Env.TheU3DClient.RegisterInvokeInstance(null, this, "EnlistBaby", typeof(Sys_User_Baby_Store), typeof(List<ItemValue>));
    }

    void OnEnable()
    {
        UpdateMoney();
        // The money callback is added here and passed false in OnDisable, so the labels follow
        // balance changes only while the screen is open.
        GameManager.AddMoneyDelegate(UpdateMoney, true);

        UpdateEnlist();
    }

    void OnDisable()
    {
        GameManager.AddMoneyDelegate(UpdateMoney, false);
    }

    #endregion

    #region 更新

    [CommandID(2)]
    [MethodType(MethodTypeEnum.Async)]
    public void EnlistBaby(Sys_User_Baby_Store mSysUserBabyStore, List<ItemValue> mItemValue)
    {
        // A null item list ends the call before the store state is saved.
        if (mItemValue == null) return;
        Client.GameRoleData.RoleData.roleInfo.Sys_User_Baby_Store = mSysUserBabyStore;
        // Rebinding the options resets each BaseData, which restarts the Enlist02 countdown from
        // the new free time.
        UpdateEnlist();
        // Only result counts of 1 and 10 animate; any other count just updates the store state and
        // the options.
        if (mItemValue.Count == 1)
        {
            AnimationPanel.SetActive(true);
            AnimationPanel.transform.FindChild("Single").gameObject.SetActive(true);
            UITweener.Begin<TweenScale>(AnimationPanel.transform.FindChild("Single").gameObject, ScaleTime);

            Base_Baby baseData = Client.GameBaseData.BaseDatas.Base_Babys.FirstOrDefault((Base_Baby c) => { return c.bb_id == mItemValue[0].nItemID; });
            AnimationPanel.transform.FindChild("Single/BabyCardObject").GetComponent<BabyCardObject>().BaseBaby = baseData;
        }
        else if (mItemValue.Count == 10)
        {
            AnimationPanel.SetActive(true);
            AnimationPanel.transform.FindChild("Ten").gameObject.SetActive(true);
            UITweener.Begin<TweenScale>(AnimationPanel.transform.FindChild("Ten").gameObject, ScaleTime);

            for (int i = 0; i < 10; i++)
            {
                Transform tf = AnimationPanel.transform.FindChild("Ten/Baby" + i.ToString("00"));
                tf.GetComponent<Item>().mItemValue = mItemValue[i];
                tf.GetComponent<Item>().ItemIcon.MakePixelPerfect();
                // Starts are staggered: the delay is ScaleTime + i * DeltaTime. With the 0.2
                // defaults, Baby00 starts at 0.2 s and Baby09 at 2.0 s, finishing at 2.2 s with
                // TenTime 0.2.
                UITweener.Begin<TweenScale>(tf.gameObject, TenTime).delay = ScaleTime + i * DeltaTime;
                UITweener.Begin<TweenPosition>(tf.gameObject, TenTime).delay = ScaleTime + i * DeltaTime;
            }
        }
    }

    void UpdateMoney()
    {
        labelMoney.text = "贝里:" + CommonMethod.SwapNum(Client.GameRoleData.RoleData.PlayerMoney);
        labelIngot.text = "宝石:" + CommonMethod.SwapNum(Client.GameRoleData.RoleData.PlayerIngot);
    }

    void UpdateEnlist() 
    {
        foreach (var p in Client.GameBaseData.BaseDatas.Base_Baby_Stroe_Prices)
        {
            // The option child name is Enlist plus the two-digit bbsp_id, so id 2 becomes
            // Enlist02, which matches the names EnlistObject checks.
            Transform enlistOption = EnlistParent.FindChild("Enlist" + p.bbsp_id.ToString("00"));
            enlistOption.GetComponent<EnlistObject>().BaseData = p;
        }
    }

    void UpdateBabyList(BabyStoreType nType) 
    {
        Transform babyList = PreviewPanel.transform.FindChild("List");
        // The price row for the chosen store type supplies bbs_type, which selects the pool
        // entries to preview.
        BabyStoreType type = (BabyStoreType)Client.GameBaseData.BaseDatas.Base_Baby_Stroe_Prices.FirstOrDefault((Base_Baby_Stroe_Price c) => { return c.bbsp_type == (int)nType; }).bbs_type;
        List<Base_Baby_Store> poolEntries = Client.GameBaseData.BaseDatas.Base_Baby_Stores.Where((Base_Baby_Store c) => { return c.bbs_type == (int)type; }).ToList();

        int index = 0;
        while (index < poolEntries.Count) 
        {
            Transform linkObject = babyList.FindChild("Baby" + index.ToString("00"));
            if (linkObject == null) linkObject = CommonMethod.CreatePrefab(BabyPrefab, babyList, "Baby" + index.ToString("00"));
            linkObject.GetComponent<BabyObject>().BaseBaby = Client.GameBaseData.BaseDatas.Base_Babys.FirstOrDefault((Base_Baby c) => { return c.bb_id == poolEntries[index].item_id; });
            index++;
        }
        // Extra children left from a longer earlier list are cleared, not destroyed. With 5
        // entries and 8 children, Baby05 to Baby07 get a null BaseBaby.
        while (index < babyList.childCount)
        {
            babyList.FindChild("Baby" + index.ToString("00")).GetComponent<BabyObject>().BaseBaby = null;
            index++;
        }
        babyList.GetComponent<UIGrid>().Reposition();
        StartCoroutine(RePosition());
    }

    IEnumerator RePosition()
    {
        // Waiting until the end of the frame makes the scroll bar reset happen after the grid
        // reposition has taken effect.
        yield return new WaitForEndOfFrame();
        scrollBar.value = 0;
    }

    void OnClickPreview() 
    {
        PreviewPanel.gameObject.SetActive(true);
    }

    void OnClickClosePreview() 
    {
        PreviewPanel.gameObject.SetActive(false);
    }

    void OnCheck1() 
    {
        UpdateBabyList(BabyStoreType.Hundred);
    }

    void OnCheck2() 
    {
        UpdateBabyList(BabyStoreType.Thousand);
    }
    void OnClickAnimation() 
    {
        GameObject single = AnimationPanel.transform.FindChild("Single").gameObject;
        GameObject ten = AnimationPanel.transform.FindChild("Ten").gameObject;
        if (single.activeSelf)
        {
            TweenScale s = single.GetComponent<TweenScale>();
            // Taps during the scale-in are ignored; the panel closes only after the tween reaches
            // its target value.
            if (s.value == s.to) CloseAnimation();
        }
        else if (ten.activeSelf)
        {
            // Baby09 starts last, so once its tween has finished, all ten have played.
            TweenScale s = ten.transform.FindChild("Baby09").GetComponent<TweenScale>();
            if (s.value == s.to) CloseAnimation();
        }
    }
    void CloseAnimation() 
    {
        AnimationPanel.transform.FindChild("Single").gameObject.SetActive(false);
        AnimationPanel.transform.FindChild("Single/BabyCardObject").gameObject.SetActive(false);
        AnimationPanel.transform.FindChild("Ten").gameObject.SetActive(false);
        for (int i = 0; i < 10; i++)
        {
            // Each card returns to zero scale so it is hidden before the next ten-draw tweens it
            // in.
            AnimationPanel.transform.FindChild("Ten/Baby" + i.ToString("00")).localScale = Vector3.zero;
        }
        AnimationPanel.gameObject.SetActive(false);
    }

    #endregion
}
