/*
 * Holds string keys naming effects, grouped under UI, pet debuff and hit, tap, chest, lottery and
 * scene-transition use, plus one integer index for scene switching. Because string comparisons are
 * case-sensitive, the exact spelling of each value matters. No member of FXDNSItem.AniformIndex is
 * -1, so passing ANIFORM_INDEX_FIGHT to FXDNSItem.GetRealFXName matches no part and gives back the
 * generic name.
 */
using UnityEngine;

public class EffectConst{

    //ui相关
    public const string FX_DIE1 = "defeated_1";
    public const string FX_DIE2 = "defeated2";
    public const string FX_EVOLVE = "evolve";
    public const string FX_PRESTIGE = "prestige";
    public const string FX_SP_BUFF1 = "fx_sp_buff1";
    public const string FX_SP_BUFF2 = "fx_sp_buff2";
    public const string FX_SP_BUFF4 = "fx_sp_buff4";
    public const string FX_SP_BUFF5 = "fx_sp_buff5";

    //宠物 特效相关
    public const string FX_ICE = "fx_ice";          //冰霜DEBUFF
    public const string FX_FIRE = "fx_fire";        //火焰DEBUFF
    public const string FX_SHOCK = "fx_shock";      //白银DEBUFF
    public const string FX_POISON = "fx_poison";    //毒素DEBUFF

    public const string FX_BEHIT = "fx_beHit";      //清脆爆裂声
    public const string FX_BEHIT2 = "fx_beHit2";    //噗噗噗

    /// <summary>
    /// Spelled "behit" in lower case, while FX_BEHIT uses "beHit".
    /// </summary>
    public const string FX_BEHIT_SPECIAL = "fx_behit_special";    //清脆爆裂声

    /// <summary>
    /// One hit variant for each of the four debuff elements above.
    /// </summary>
    public const string FX_BEHIT_FIRE = "fx_behit_fire";
    public const string FX_BEHIT_ICE = "fx_behit_ice";
    public const string FX_BEHIT_SHOCK = "fx_behit_shock";
    public const string FX_BEHIT_POISON = "fx_behit_poison";


    public const string FX_TAP = "fx_tap";          //点击
    public const string FX_FIREWORKS = "fx_fireworks";  //烟火效果
    public const string FX_CHEST = "fx_chest";      //宝箱光效
    public const string FX_EVOLVE_BEGIN = "fx_evolve_begin";   //进入进化动画播放
    public const string FX_MOVEINTO_FIGHTSCENE = "fx_moveinto_fightscene";   //进入战斗场景
    public const string FX_MOVEOUT_FIGHTSCENE = "fx_moveout_fightscene";   //战斗场景退出
    public const string FX_MOVEINTO_LOTTERYSCENE = "fx_moveinto_lotteryscene";   //进入抽奖场景
    public const string FX_MOVEOUT_LOTTERYSCENE = "fx_moveout_lotteryscene";   //抽奖场景退出
    public const string FX_LOTTERY = "fx_lottery";  //eg peon 圆盘光影特效
    public const string FX_BOOM_VIP = "fx_boom_vip";              //爆炸Vip

    //场景切换特效
    public const int ANIFORM_INDEX_FIGHT = -1;  //战斗
}
