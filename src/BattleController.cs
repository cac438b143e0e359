/*
 * Drives an automatic, server-fed battle loop on a UI panel. Awake registers FightHeartBeat as the
 * receiver of the server's fight notification and sends the first request; each notification
 * starts FightPlay, which fills both sides' slots, replays the actions through BattlePlay and
 * PlayHurtAni, resets the slots, counts down and then requests the next battle. The loop therefore
 * continues as long as two-group notifications keep arriving. The static flagString is shown on
 * the Flag object while it holds text, and button handlers toggle a full-screen log and open one
 * dialog at a time.
 */
using UnityEngine;
using System.Collections;
using GameServer.ShareModel;
using GameServer.BaseModel;
using GameLib.GameService;
using System.Collections.Generic;
using Client;
using GameServer.IService;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

public class BattleController : MonoBehaviour
{
    public GameObject Flag;
    /// <summary>
    /// Static, so the full-screen log mode survives re-enabling and is shared by every instance.
    /// </summary>
    public static bool isFullScreenBattleText;

    /// <summary>
    /// Full health bar width; bars are scaled against it in PlayHurtAni and restored to it in
    /// resetFightData.
    /// </summary>
    public int bloodWidth = 86;
    /// <summary>
    /// True while the panel sits at the local origin, so the guide check in Update runs once per
    /// arrival there.
    /// </summary>
    private bool isOnEnable;

    public static string flagString = string.Empty;

    /// <summary>
    /// A negative level shows "?" instead of a number; side 0 is the Left group, any other value
    /// the Right group.
    /// </summary>
    public void setLabelLV(int mLeftRight, int mLevel)
    {
        if (mLevel < 0)
            transform.FindChild((mLeftRight == 0 ? "Left" : "Right") + "/LabelLV").GetComponent<UILabel>().text = "?";
        else
            transform.FindChild((mLeftRight == 0 ? "Left" : "Right") + "/LabelLV").GetComponent<UILabel>().text = mLevel.ToString();
    }

    public void setLabelTitle(int mLeftRight, string name)
    {
        transform.FindChild((mLeftRight == 0 ? "Left" : "Right") + "/LabelTitile").GetComponent<UILabel>().text = name.ToString();
    }

    /// <summary>
    /// Activates the slot child named by pos on the chosen side and sets its icon from the
    /// Atlas/Common path, its quality frame and its level text; the slot stays active until
    /// resetFightData hides it.
    /// </summary>
    public void setPosInfo(int mLeftRight, string pos, string name, string level, string hp, string atlas, string sprite, int quality)
    {
        GameObject p = transform.FindChild((mLeftRight == 0 ? "Left" : "Right") + "/" + pos).gameObject;
        p.SetActive(true);

        UISprite spriteModel = transform.FindChild((mLeftRight == 0 ? "Left" : "Right") + "/" + pos + "/Model").GetComponent<UISprite>();
        CommonMethod.SetSprite("Atlas/Common/" + atlas, sprite, spriteModel, new Vector2(88,86));
        
        //设置边框
        UISprite spriteQuality = transform.FindChild((mLeftRight == 0 ? "Left" : "Right") + "/" + pos + "/Frame").GetComponent<UISprite>();
        Item.ShowBabyQualityBG(quality, spriteQuality);

        transform.FindChild((mLeftRight == 0 ? "Left" : "Right") + "/" + pos + "/LabelLV").GetComponent<UILabel>().text = level;
    }

    void Awake()
    {
        // Registers this instance for the server's FightHeartBeat notification with its four
        // parameter types, then sends the first request that starts the request-and-replay cycle.
        Env.TheU3DClient.RegisterInvokeInstance(null, this, "FightHeartBeat", typeof(List<FighterGroup>), typeof(List<FightData>), typeof(List<ItemValue>), typeof(FightResult));
        BattleSend();
    }

    void OnEnable()
    {
        // Finds the player's current copy group, then its copy, so the tip marker can show when
        // the player's FC is at least the copy's FC.
        int bcgID = GameRoleData.RoleData.roleInfo.Sys_User_Fight_Notes.sufn_cur_bcg_id;
        Base_Copy_Group bcg = GameBaseData.baseDatas.Base_Copy_Groups.Find(c => c.bcg_id == bcgID);
        Base_Copy bc = GameBaseData.baseDatas.Base_Copys.Find(c => c.bc_id == bcg.bc_id);

        Debug.Log("su_FC="+GameRoleData.RoleData.roleInfo.Sys_User.su_FC);
        Debug.Log("bc.bc_FC="+bc.bc_FC);
        if (GameRoleData.RoleData.roleInfo.Sys_User.su_FC >= bc.bc_FC)
        {
            transform.Find("ButtonTip/Tip").gameObject.SetActive(true);
        }
        else
        {
            transform.Find("ButtonTip/Tip").gameObject.SetActive(false);
        }
        if (WindowsManager.WindowsType != WindowsType.Venture)
        {
            return;
        }
    }

    void Update()
    {
        // Checked every frame because flagString is public and static and can change at any time.
        if (string.IsNullOrEmpty(flagString))
        {
            if (Flag.activeSelf)
                Flag.SetActive(false);
        }
        else
        {
            if (!Flag.activeSelf)
                Flag.SetActive(true);
            Flag.transform.FindChild("LabelName").GetComponent<UILabel>().text = flagString;
        }


        // The panel counts as shown when it sits at the local origin; CheckNewPlayerGuide(303)
        // runs once per arrival, and moving away rearms it.
        if (transform.localPosition == Vector3.zero)
        {
            if (!isOnEnable)
            {
                isOnEnable = true;
                WindowsManager.CheckNewPlayerGuide(303);
            }
        }
        else
        {
            if (isOnEnable)
                isOnEnable = false;
        }
    }

    [CommandID((int)ServerCommand.FightHeartBeat)]
    [MethodType(MethodTypeEnum.Notification)]
    public void FightHeartBeat(List<FighterGroup> mFighterGroup, List<FightData> mFightData,List<ItemValue> itemValue,FightResult mFightResult)
    {
        // Unity's object check is false once this component is destroyed, so a notification
        // arriving after that starts no coroutine.
        if (this)
            StartCoroutine(FightPlay(mFighterGroup, mFightData,itemValue,mFightResult));
    }

    IEnumerator FightPlay(List<FighterGroup> mFighterGroup, List<FightData> mFightData, List<ItemValue> itemValue, FightResult mFightResult)
    {
        //战斗开始
        if (this)
        {
            // Clears the shared flag text once the enemy group's name contains it.
            if (mFighterGroup.Count > 1 && mFighterGroup[1].name.IndexOf(flagString) >= 0)
                flagString = string.Empty;

            // Both maps are keyed by a side digit plus the position text, 0 for the first group on
            // the Left and 1 for the second on the Right; bloodData keeps each unit's starting hp
            // for the health bar ratio. Dictionary.Add throws on a repeated key, so each position
            // may appear once per side.
            Dictionary<string, int> bloodData = new Dictionary<string, int>();
            Dictionary<string, string> nameData = new Dictionary<string, string>();
            UITextList battleInfoLabel = transform.FindChild("BottomBG").GetComponent<UITextList>();
            battleInfoLabel.Add("[ffffff]正在搜索敌人...[-]");
            // Only a notification with exactly two groups is played; with any other count the
            // coroutine ends without sending the next request.
            if (mFighterGroup.Count == 2)
            {
                // pos is 0 for the first group and 1 for every later one, selecting Left then
                // Right and marking the enemy group.
                int pos = 0;
                string enemyName = string.Empty;
                string strFightBG = string.Empty;
                foreach (FighterGroup fighterGroup in mFighterGroup)
                {
                    this.setLabelLV(pos, fighterGroup.level);
                    this.setLabelTitle(pos, fighterGroup.name);
                    foreach (Fighter fighter in fighterGroup.fighters)
                    {
                        string posKey = pos + fighter.pos.ToString();
                        bloodData.Add(posKey, fighter.hp);
                        nameData.Add(posKey, fighter.name);
                        this.setPosInfo(pos, fighter.pos.ToString(), fighter.name, fighter.level.ToString(), fighter.hp.ToString(), fighter.atlas, fighter.sprite, fighter.quality);
                    }
                    if (pos == 1)
                    {
                        enemyName = " LV." + fighterGroup.level + " " + fighterGroup.name + " 敌人数:" + fighterGroup.fighters.Count;
                        strFightBG = fighterGroup.bg;
                    }
                    pos = 1;
                }
                
                
                //背景图片
                UITexture texFightBG = transform.Find("FightBG").GetComponent<UITexture>();
                // An enemy group with no background falls back to a default resource path.
                if (string.IsNullOrEmpty(strFightBG))
                    strFightBG = "FightBG/beijing(11)";
                texFightBG.mainTexture = Resources.Load(strFightBG) as Texture;

                battleInfoLabel.Add("[ffffff]您遇到了[-][21ee34]" + enemyName + "[-]");

                //战斗
                yield return StartCoroutine(BattlePlay(mFightData, mFightResult,bloodData,nameData,battleInfoLabel,itemValue));

                //重置图标
                resetFightData();


                yield return new WaitForSeconds(0.5f);

                transform.Find("FightFlagNum").gameObject.SetActive(true);
                UILabel FlagNum = transform.Find("FightFlagNum").GetComponent<UILabel>();
                // Counts down from 9 to 1, one second each, before the flag background flashes for
                // one second.
                for (int i = 9; i > 0; i--)
                {
                    FlagNum.text = i.ToString();
                    yield return new WaitForSeconds(1);
                }
                FlagNum.text = string.Empty;
                transform.Find("FightFlagBG").gameObject.SetActive(true);
                yield return new WaitForSeconds(1);
                transform.Find("FightFlagBG").gameObject.SetActive(false);

                yield return new WaitForSeconds(0.5f);
                ClientStatus cs = Env.TheU3DClient.Run();
                // Waits until the client is connected and not reconnecting, then asks for the next
                // battle.
                while (true)
                {
                    yield return new WaitForEndOfFrame();
                    cs = Env.TheU3DClient.Run();
                    if ((cs == ClientStatus.ConnectedServer || cs == ClientStatus.Success) && LoginScript.isReconnect == -1)
                        break;
                }
                // Sending this request closes the cycle: the server's next FightHeartBeat
                // notification starts FightPlay again.
                BattleSend();
            }
        }
    }

    IEnumerator BattlePlay(List<FightData> mFightData, FightResult mFightResult, Dictionary<string, int> bloodData, Dictionary<string, string> nameData, UITextList battleInfoLabel, List<ItemValue> itemValues)
    {
        // Actions replay strictly in list order: each attacker's animation finishes before any of
        // its hits, and each hit finishes before the next one starts.
        foreach (FightData fightData in mFightData)
        {
            // bs_id -1 marks a plain attack; any other value is a skill id looked up in the base
            // skill table, whose multiplier and extra damage go to the log.
            if (fightData.bs_id == -1)
            {
                // index 1 puts the attacker on the Right, so its name key starts with "1" while
                // its targets' keys start with "0"; an attacker with index 1 at position P uses
                // key "1P".
                string battleInfo = "," + nameData[(fightData.index == 1 ? "1" : "0") + fightData.attackerPos.ToString()] + "[-]";
                battleInfoLabel.Add("[ffffff]" + battleInfo + "[-][ffffff]开展了攻击。[-]");

                Transform item = transform.FindChild((fightData.index == 1 ? "Right" : "Left") + "/" + fightData.attackerPos);
                AttackAniMgr itemMgr = item.GetComponent<AttackAniMgr>();
                itemMgr.PlayAttackAni(item.localPosition, false,false);
                // isPlaying is cleared when the attacker's effect ends.
                while (itemMgr.isPlaying)
                    yield return new WaitForEndOfFrame();

                foreach (HurtData hurtData in fightData.hurtDatas)
                {
                    string strJiangong = "攻击";
                    if (hurtData.hurt_state == HurtState.Dodge)
                    {
                        strJiangong = "闪避";
                    }
                    battleInfoLabel.Add("[ffffff]您" + strJiangong + "了[-][ffffff]" + nameData[(fightData.index == 1 ? "0" : "1") + hurtData.injuredPos.ToString()] + "[-]");
                    yield return StartCoroutine(PlayHurtAni(hurtData, fightData, bloodData, false));
                }
            }
            else
            {
                string battleInfo = "," + nameData[(fightData.index == 1 ? "1" : "0") + fightData.attackerPos.ToString()]+"[-]";
                Base_Skill skill = GameBaseData.baseDatas.Base_Skills.Find(c => c.bs_id == fightData.bs_id);
                battleInfoLabel.Add("[ffffff]" + battleInfo + "[-][ffffff]施展了[-][ff0000]" + skill.bs_name + "[-][ffffff]技能。[-]");
                battleInfoLabel.Add("[ffffff]攻击力x" + skill.bs_main_hurt + "[-]" + "，技能附加伤害为" + skill.bs_spurt_hurt);
                
                //播放技能动画
                Transform item = transform.FindChild((fightData.index == 1 ? "Right" : "Left") + "/" + fightData.attackerPos);
                AttackAniMgr itemMgr = item.GetComponent<AttackAniMgr>();
                // The skill flag makes the attacker play the skill effect before its movement
                // instead of the plain attack effect after it.
                itemMgr.PlayAttackAni(item.localPosition, true,false);
                while (itemMgr.isPlaying)
                    yield return new WaitForEndOfFrame();

                foreach (HurtData hurtData in fightData.hurtDatas)
                {
                    string strJiangong = "攻击";
                    if (hurtData.hurt_state == HurtState.Dodge)
                    {
                        strJiangong = "闪避";
                    }
                    battleInfoLabel.Add("[ffffff]您" + strJiangong + "了[-][ffffff]" + nameData[(fightData.index == 1 ? "0" : "1") + hurtData.injuredPos.ToString()] + "[-]");
                    yield return StartCoroutine(PlayHurtAni(hurtData, fightData, bloodData, true));
                }
            }
        }
        // Drops are listed only on a win; a result other than Win or Lose adds no closing line.
        if (mFightResult == FightResult.Win)
        {
            battleInfoLabel.Add("[ffffff]您已经打败了对手。[-]");
            foreach (ItemValue itemValue in itemValues)
            {
                //显示  新获得
                // Zero amounts are not logged.
                if (itemValue.nValue > 0)
                {
                    battleInfoLabel.Add("[ffffff]怪物掉落[-]" + Item.GetItemName(itemValue, false, true));
                }
            }
        }
        else if (mFightResult == FightResult.Lose)
            battleInfoLabel.Add("[ffffff]您被打败了！[-]");
    }

    IEnumerator PlayHurtAni(HurtData hurtData, FightData fightData, Dictionary<string, int> bloodData, bool mPlaySkill)
    {
        // The target sits on the side opposite the attacker, so index 1 picks Left; mPlaySkill is
        // passed on so a skill hit plays the skill effect on the target too.
        Transform hurtItem = transform.FindChild((fightData.index == 1 ? "Left" : "Right") + "/" + hurtData.injuredPos.ToString());
        AttackAniMgr hurtItemMgr = hurtItem.GetComponent<AttackAniMgr>();
        hurtItemMgr.PlayAttackAni(hurtItem.localPosition,mPlaySkill,true);
        while (hurtItemMgr.isPlaying)
            yield return new WaitForEndOfFrame();

        string posKey = (fightData.index == 1 ? "0" : "1") + hurtData.injuredPos.ToString();
        // Bar width is current hp over starting hp times bloodWidth; 50 of 200 with width 86 gives
        // 21.5, truncated to 21.
        int iblood = bloodData[posKey];
        UISprite spriteBlood2 = transform.FindChild((fightData.index == 1 ? "Left" : "Right") + "/" + hurtData.injuredPos.ToString() + "/SpriteBlood2").GetComponent<UISprite>();
        float fblood = iblood;
        float fcur_hp = hurtData.cur_hp;
        spriteBlood2.width = (int)((fcur_hp / fblood) * this.bloodWidth);

        Transform labelBloodItem = transform.FindChild((fightData.index == 1 ? "Left" : "Right") + "/" + hurtData.injuredPos.ToString() + "/LabelBlood");
        UILabel labelBlood = labelBloodItem.GetComponent<UILabel>();
        // Dodge, crit and ordinary hits each get their own colour and text, with crit and ordinary
        // hits showing the damage as a negative number.
        if (hurtData.hurt_state == HurtState.Dodge)
        {
            labelBlood.text = "[16ec00]闪避[-]";
        }
        else if (hurtData.hurt_state == HurtState.Crit)
        {
            labelBlood.text = "[ff6000]-" + hurtData.hurt_hp + "(暴击)[-]";
        }
        else
        {
            labelBlood.text = "[fe3728]-" + hurtData.hurt_hp + "[-]";
        }

        //播放伤血动画
        GameObject glabelBloodItem = labelBloodItem.gameObject;
        glabelBloodItem.SetActive(true);
        // The label floats toward y 67 and stops once within 0.5 of it; alpha starts at 3 and
        // drops 0.05 per frame, so it falls below 1 only after 40 frames.
        Vector3 risenPosition = new Vector3(-9.3f, 67.0f, 0);
        float alpha = 3;
        float smoothTime = 0.1f;
        Vector3 velocity = Vector3.zero;
        while (labelBloodItem.localPosition.y < (risenPosition.y - 0.5f))
        {
            labelBloodItem.localPosition = Vector3.SmoothDamp(labelBloodItem.localPosition, risenPosition, ref velocity, smoothTime);
            alpha = alpha - 0.05f;
            labelBloodItem.GetComponent<UILabel>().alpha = alpha;
            yield return new WaitForEndOfFrame();
        }
        // Returns the label to its resting place, full opacity and empty text so the next hit on
        // this slot starts the same way.
        labelBloodItem.localPosition = new Vector3(-9.3f, 3.5f, 0);
        labelBloodItem.GetComponent<UILabel>().alpha = 1;
        labelBlood.text = string.Empty;

        // A unit whose hp reaches zero or below is hidden for the rest of the battle.
        if (hurtData.cur_hp <= 0)
        {
            hurtItem.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Puts the enemy header back to its unknown state and, for Pos1 to Pos7 on both sides, refills
    /// the health bar and hides the slot, so the next battle shows only the units it sends.
    /// </summary>
    void resetFightData()
    {
        setLabelLV(1, -1);
        setLabelTitle(1, "???");
        for (int i = 1; i <= 7; i++)
        {
            Transform leftSlot = transform.FindChild("Left/Pos" + i);
            leftSlot.gameObject.SetActive(false);

            UISprite spriteBlood2 = transform.FindChild("Left/Pos" + i + "/SpriteBlood2").GetComponent<UISprite>();
            spriteBlood2.width = this.bloodWidth;

            Transform rightSlot = transform.FindChild("Right/Pos" + i);
            UISprite spriteBlood3 = transform.FindChild("Right/Pos" + i + "/SpriteBlood2").GetComponent<UISprite>();
            spriteBlood3.width = this.bloodWidth;
            
            rightSlot.gameObject.SetActive(false);
        }
    }


    void BattleSend()
    {
        // The reply arrives as the FightHeartBeat notification registered in Awake.
        CommonMethod.SendMsg(ServerCommand.FightHeartBeat);
    }

    /// <summary>
    /// Full-screen mode moves Flag to y 384, hides the tip and count buttons and makes the log
    /// background 596 high; normal mode restores y 74.2, the buttons and a height of 296.
    /// </summary>
    void OnButtonBattleTypeClick()
    {
        if (!BattleController.isFullScreenBattleText)
        {
            Flag.transform.localPosition = new Vector3(Flag.transform.localPosition.x, 384.0f, Flag.transform.localPosition.z);
            Transform ButtonTip = transform.FindChild("ButtonTip");
            Transform ButtonCount = transform.FindChild("ButtonCount");
            ButtonTip.gameObject.SetActive(false);
            ButtonCount.gameObject.SetActive(false);

            Transform labeltextItem = transform.FindChild("BottomBG");
            UISprite sprite = labeltextItem.GetComponent<UISprite>();
            sprite.height = 596;
        }
        else
        {
            Flag.transform.localPosition = new Vector3(Flag.transform.localPosition.x, 74.2f, Flag.transform.localPosition.z);
            Transform ButtonTip = transform.FindChild("ButtonTip");
            Transform ButtonCount = transform.FindChild("ButtonCount");
            ButtonTip.gameObject.SetActive(true);
            ButtonCount.gameObject.SetActive(true);

            Transform labeltextItem = transform.FindChild("BottomBG");
            UISprite sprite = labeltextItem.GetComponent<UISprite>();
            sprite.height = 296;
        }
        BattleController.isFullScreenBattleText = !BattleController.isFullScreenBattleText;
    }

    void OnButtonBattleMapClick()
    {
        WindowsManager.OpenWindow((int)WindowsType.WorldMap);
    }

    void OnButtonBattleFastClick()
    {
        // Each dialog button hides all four dialogs first, so only the chosen one is visible.
        hideAllPopWindow();
        Transform fastFightItem = transform.FindChild("Dialog/GameFastFight");
        fastFightItem.gameObject.SetActive(true);
    }

    void OnButtonBattleSettingClick()
    {
        hideAllPopWindow();
        Transform settingItem = transform.FindChild("Dialog/GameSetting");
        settingItem.gameObject.SetActive(true);
    }

    void OnButtonTipClick()
    {
        hideAllPopWindow();
        Transform tipItem = transform.FindChild("Dialog/GameTip");
        tipItem.gameObject.SetActive(true);
    }

    void OnButtonCountClick()
    {
        hideAllPopWindow();
        Transform countItem = transform.FindChild("Dialog/GameCount");
        countItem.gameObject.SetActive(true);
    }

    void hideAllPopWindow()
    {
        Transform fastFightItem = transform.FindChild("Dialog/GameFastFight");
        fastFightItem.gameObject.SetActive(false);

        Transform settingItem = transform.FindChild("Dialog/GameSetting");
        settingItem.gameObject.SetActive(false);

        Transform tipItem = transform.FindChild("Dialog/GameTip");
        tipItem.gameObject.SetActive(false);

        Transform countItem = transform.FindChild("Dialog/GameCount");
        countItem.gameObject.SetActive(false);
    }
}
