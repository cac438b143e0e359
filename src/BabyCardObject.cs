/*
 * Fills a baby card's stat labels, skill text and frame art from the base data tables each time
 * the card becomes active. OnEnable reads BaseBaby (inherited from BabyObject) to find the
 * attribute row by ba_id and the level 1 skill by bs_id, and writes the labels from them. It then
 * passes bb_quality to CardShowQuality, which swaps the bg and kuang materials.
 */
using GameServer.BaseModel;
using GameServer.Model;
using System.Linq;
using UnityEngine;

public class BabyCardObject : BabyObject
{
    public UITexture bg;
    public UITexture kuang;
    public UILabel labelHP;
    public UILabel labelINP;
    public UILabel labelATC;
    public UILabel labelDEF;
    public UILabel labelDESC;

    void OnEnable() 
    {
        // Only the attribute row whose ba_id matches the card's baby is used, and the four stat
        // labels below are written straight from it.
        Base_Attribute info = Client.GameBaseData.BaseDatas.Base_Attributes.Find((Base_Attribute c) => { return c.ba_id == BaseBaby.ba_id; });
        labelHP.text = info.ba_HP.ToString();
        labelINP.text = info.ba_INP.ToString();
        labelATC.text = info.ba_ATC.ToString();
        labelDEF.text = info.ba_DEF.ToString();
        // Only the level 1 entry of the baby's skill is described; when no such entry exists, the
        // description label is blanked.
        Base_Skill skill = Client.GameBaseData.BaseDatas.Base_Skills.FirstOrDefault((Base_Skill c) => { return c.bs_id == BaseBaby.bs_id && c.bs_level == 1; });
        if (skill == null) { labelDESC.text = string.Empty; }
        else
        {
            string strProbability = string.Empty;
            // bs_odds falls into one of three bands, each with its own release text: 0 to 30,
            // above 30 up to 70, and above 70 up to 100. For example, bs_odds 50 lands in the
            // middle band. A value outside 0 to 100 leaves strProbability empty, so nothing
            // follows the colon on the release line.
            if (skill.bs_odds >= 0 && skill.bs_odds <= 30) { strProbability = "不易释放"; }
            else if (skill.bs_odds > 30 && skill.bs_odds <= 70) { strProbability = "容易释放"; }
            else if (skill.bs_odds > 70 && skill.bs_odds <= 100) { strProbability = "极易释放"; }
            // The description has three lines separated by \n: the skill name, the release band
            // text, then bs_desc.
            labelDESC.text = "技能:" + skill.bs_name + "\n" + "施放:" + strProbability + "\n" + skill.bs_desc;
        }

        // Quality art is applied last, after the text, using the baby's bb_quality code.
        CardShowQuality(BaseBaby.bb_quality);
    }

    #region 属性

    /// <summary>
    /// Each quality code selects a bg and kuang material from Resources under Texture/, and each
    /// widget's mainTexture is taken from its new material so the two stay in step. A null bg or
    /// kuang widget is skipped, so a card may carry only one of them.
    /// </summary>
    private void CardShowQuality(int nQuality)
    {
        switch (nQuality)
        {
            case 10506:
                if (bg != null) 
                { 
                    bg.material = Resources.Load<Material>("Texture/ui4_07");
                    bg.mainTexture = this.bg.material.mainTexture;
                }
                if (kuang != null)
                {
                    kuang.material = Resources.Load<Material>("Texture/ui4_21");
                    kuang.mainTexture = this.kuang.material.mainTexture;
                }
                break;
            case 10505:
                if (bg != null)
                { 
                    bg.material = Resources.Load<Material>("Texture/ui4_08"); 
                    bg.mainTexture = this.bg.material.mainTexture; 
                }
                if (kuang != null)
                {
                    kuang.material = Resources.Load<Material>("Texture/ui4_18");
                    kuang.mainTexture = this.kuang.material.mainTexture;
                }
                break;
            case 10504:
                if (bg != null)
                { 
                    bg.material = Resources.Load<Material>("Texture/ui4_17"); 
                    bg.mainTexture = this.bg.material.mainTexture; 
                }
                if (kuang != null)
                {
                    kuang.material = Resources.Load<Material>("Texture/ui4_20");
                    kuang.mainTexture = this.kuang.material.mainTexture;
                }
                break;
            // Codes 10503 and 10502 load the same pair (ui4_06, ui4_19) as the default case, so
            // any unlisted code looks the same as these two.
            case 10503:
                if (bg != null) 
                { 
                    bg.material = Resources.Load<Material>("Texture/ui4_06");
                    bg.mainTexture = this.bg.material.mainTexture; 
                }
                if (kuang != null)
                {
                    kuang.material = Resources.Load<Material>("Texture/ui4_19");
                    kuang.mainTexture = this.kuang.material.mainTexture;
                }
                break;
            case 10502:
                if (bg != null) 
                { 
                    bg.material = Resources.Load<Material>("Texture/ui4_06"); 
                    bg.mainTexture = this.bg.material.mainTexture; 
                }
                if (kuang != null)
                {
                    kuang.material = Resources.Load<Material>("Texture/ui4_19");
                    kuang.mainTexture = this.kuang.material.mainTexture;
                }
                break;
            default:
                if (bg != null) 
                { 
                    bg.material = Resources.Load<Material>("Texture/ui4_06");
                    bg.mainTexture = this.bg.material.mainTexture; 
                }
                if (kuang != null)
                {
                    kuang.material = Resources.Load<Material>("Texture/ui4_19");
                    kuang.mainTexture = this.kuang.material.mainTexture;
                }
               break;
        }
    }

    #endregion
}//class BabyCardObject
