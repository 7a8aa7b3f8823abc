/*
 * Builds the fixed configuration for one ninja from an index. The constructor first sets values
 * that every ninja shares. It then maps the index to a NinjaName, and a switch fills that ninja's
 * skill unlock levels, descriptions, skin-unlock treasures, element, per-level coin and jade
 * costs, skill timing pairs, unlock method and cost, level caps and star rating. Numbers are not
 * stored as written: ints are XORed with keys from PublicHolder.Instance.GlobalData, floats have
 * myfloatSecretor subtracted, and int arrays go through EncrptyInts, so every reader of these
 * fields must apply the matching reverse step. PublicHolder.Instance.GlobalData must already exist
 * when a NinjaProperty is built, because nearly every line reads it.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;
using System.Xml.Serialization;


public partial class CSGlobalData : MonoBehaviour
{
    public partial class NinjaProperty
    {
        //---------------------------------------------------
        //构造和初始化
        public NinjaProperty(int _nn)
        {
            // Both arguments are zero XORed with myintSecretor, so each one equals the key itself.
            // XORing a stored value with the same key again gives back the plain number, here (0 ^
            // k) ^ k = 0, so the upgrade cost record starts at an encoded zero.
            this.ninjaUpgradeCost = new NinjaUpgradeCost(0^PublicHolder.Instance.GlobalData.myintSecretor, 0^PublicHolder.Instance.GlobalData.myintSecretor);
            // The skin list starts with exactly one entry, byte 0, for every ninja, so it is never
            // empty right after construction.
            mAllNinjaSkin = new List<byte> { 0 };
            // Each of the six bounds is stored with myfloatSecretor subtracted. To read one, add
            // the key back: (7.9 - k) + k gives 7.9 within float rounding. These bounds are set
            // before the switch, so they are the same for every ninja.
            maxSkillBound = new float[]{7.9f - PublicHolder.Instance.GlobalData.myfloatSecretor,
                                        25.6f - PublicHolder.Instance.GlobalData.myfloatSecretor,
                                        23.4f - PublicHolder.Instance.GlobalData.myfloatSecretor,
                                        25f - PublicHolder.Instance.GlobalData.myfloatSecretor,
                                        26f - PublicHolder.Instance.GlobalData.myfloatSecretor,
                                        5.7f - PublicHolder.Instance.GlobalData.myfloatSecretor};           //最大的alpha召唤区间
            // Created empty here. Every branch of the switch, default included, then adds two
            // treasure entries, each a treasure name with a level.
            mUnlockSkinTreasure1 = new List<NinjaUnlockSkinTreasure>();

            // Any out-of-range index, whether negative or at least NinjaKind, falls back to 0, so
            // a bad index builds ninja 0 instead of failing. For example, both -3 and NinjaKind
            // itself become 0.
            if (_nn < 0 || _nn >= PublicHolder.Instance.GlobalData.NinjaKind)
                _nn = 0;

            // The clamped index is cast straight to NinjaName. The enum's numeric values must
            // therefore line up with 0 to NinjaKind - 1 for the intended case to be chosen.
            name = (NinjaName)(_nn);
            // Each named case fills the full set of per-ninja tables. A NinjaName with no case
            // lands in default, which sets fewer fields.
            switch (name)
            {
                // This is the only case that sets mIsLocked, and the only one with unlockType
                // ByNothing and a zero unlock cost.
                case NinjaName.XiaoHei:
                    // The three skill-unlock levels go through EncrptyInts before storage. Do not
                    // compare the stored array directly with plain numbers such as 30.
                    mUnlockSkillLevel = PublicHolder.Instance.GlobalData.EncrptyInts(new[] { 30, 60, 90 });
                    // There are four descriptions against three unlock levels. The first string is
                    // empty for this ninja.
                    mSkillDescribe = new[]{ "",
                                            "[替身大师]：出场自带一个卷轴",
                                            "[炎魂守卫]：出场自带一个火焰卷轴，受到伤害时爆炸清屏，并召唤炎魂守卫",
                                            "[火焰替身]：吃到的卷轴会变成火焰卷轴"};
                    // A single skin-wearing level, passed through EncrptyInts like the other int
                    // arrays.
                    mPutOnSkinLevel = PublicHolder.Instance.GlobalData.EncrptyInts(new[] { 60 });
                    mUnlockSkinTreasure1.Add(new NinjaUnlockSkinTreasure(TreasureName.HuoWenShi, 5));     //5级解锁秘宝火纹石
                    mUnlockSkinTreasure1.Add(new NinjaUnlockSkinTreasure(TreasureName.ZhiHunShi, 10));     //10级解锁秘宝轩辕治魂石

                    mProperty = PropertyName.Fire;
                    // Zero XORed with the int key, the same encoded-zero pattern used for the
                    // upgrade cost arguments.
                    this.mIsLocked = 0^PublicHolder.Instance.GlobalData.myintSecretor;
                    this.unlockType = UnlockType.ByNothing;
                    // The unlock cost is keyed with myuintSecretor, not myintSecretor. Code
                    // reading iUnlockCost must XOR with the uint key: (0 ^ u) ^ u = 0.
                    this.iUnlockCost = 0 ^ PublicHolder.Instance.GlobalData.myuintSecretor;
                    // Two level caps, each keyed on its own, which read back as 60 and 100: (60 ^
                    // k) ^ k = 60.
                    this.mMaxLevel = new[] { 60^PublicHolder.Instance.GlobalData.myintSecretor, 100^PublicHolder.Instance.GlobalData.myintSecretor };
                    // The star rating is stored as a plain number with no key, unlike the caps
                    // beside it.
                    this.mNinjaStar = 1;

                    // Ninety-nine coin costs, rising from 50 to 43500. The step grows from 50 to
                    // 100, 150, 200, 250, 300 and finally 1000. That is one entry fewer than the
                    // higher cap of 100.
                    NextLevelCoinCost = PublicHolder.Instance.GlobalData.EncrptyInts(new[] { 50, 100, 150, 200, 250, 300, 350, 400, 450, 500,
                                                                                  600, 700, 800, 900, 1000, 1100, 1200, 1300, 1400, 1500,
                                                                                  1650, 1800, 1950, 2100, 2250, 2400, 2550, 2700, 2850, 3000,
                                                                                  3200, 3400, 3600, 3800, 4000, 4200, 4400, 4600, 4800, 5000,
                                                                                  5250, 5500, 5750, 6000, 6250, 6500, 6750, 7000, 7250, 7500,
                                                                                  7800, 8100, 8400, 8700, 9000, 9300, 9600, 9900, 10200, 11000,
                                                                                  11500, 12000, 12500, 13000, 13500, 14000, 14500, 15000, 15500, 16300,
                                                                                  17100, 17900, 18700, 19500, 20300, 21100, 21900, 22700, 23500,
                                                                                  24500, 25500, 26500, 27500, 28500, 29500, 30500, 31500, 32500, 33500, 34500, 35500, 36500, 37500, 38500, 39500, 40500, 41500, 42500, 43500});
                    // Forty jade costs, rising by 10 every four or five entries, from 10 to 90.
                    this.NextLevelJadeCost = PublicHolder.Instance.GlobalData.EncrptyInts(new[] {10, 10, 10, 10, 20, 20, 20, 20, 30, 30,
                                                                                          30, 30, 40, 40, 40, 40, 50, 50, 50, 50,
                                                                                          60, 60, 60, 60, 60, 70, 70, 70, 70, 70,
                                                                                          80, 80, 80, 80, 80, 90, 90, 90, 90, 90});

                    // Six pairs, each number stored with myfloatSecretor subtracted. In the fifth
                    // pair the first value is 0. In the last pair the second value is negative:
                    // -0.3 is stored as -0.3 - k and read back by adding k.
                    skillTimeBound = new[]{ new float[] { 2.0f - PublicHolder.Instance.GlobalData.myfloatSecretor, 0.2f - PublicHolder.Instance.GlobalData.myfloatSecretor },           //幻术
                                            new float[] { 9.0f - PublicHolder.Instance.GlobalData.myfloatSecretor, 0.8f - PublicHolder.Instance.GlobalData.myfloatSecretor },           //烈火送葬
                                            new float[] { 6.0f - PublicHolder.Instance.GlobalData.myfloatSecretor, 0.4f - PublicHolder.Instance.GlobalData.myfloatSecretor },
                                            new float[] { 7.0f - PublicHolder.Instance.GlobalData.myfloatSecretor, 0.6f - PublicHolder.Instance.GlobalData.myfloatSecretor },           //天火送葬
                                            new float[] { 0.0f - PublicHolder.Instance.GlobalData.myfloatSecretor, 1.0f - PublicHolder.Instance.GlobalData.myfloatSecretor },
                                            new float[] { 15.0f - PublicHolder.Instance.GlobalData.myfloatSecretor, -0.3f - PublicHolder.Instance.GlobalData.myfloatSecretor }};

                    break;

                // This case never sets mIsLocked, so that field keeps whatever it held before the
                // constructor body ran. The same holds for every case except the first.
                case NinjaName.AJMD:
                    mUnlockSkillLevel = PublicHolder.Instance.GlobalData.EncrptyInts(new[] { 30, 60, 90 });
                    // Only the second of the four descriptions has text. The other three are
                    // empty.
                    mSkillDescribe = new[]{ "",
                                            "[风样男子]：使用风球额外加1秒",
                                            "",
                                            ""};
                    mPutOnSkinLevel = PublicHolder.Instance.GlobalData.EncrptyInts(new[] { 60 });
                    mUnlockSkinTreasure1.Add(new NinjaUnlockSkinTreasure(TreasureName.HuoWenShi, 10));     //10级解锁秘宝火纹石
                    mUnlockSkinTreasure1.Add(new NinjaUnlockSkinTreasure(TreasureName.ZhiHunShi, 20));     //20级解锁秘宝轩辕治魂石

                    mProperty = PropertyName.Wind;

                    // Fifty-nine coin costs, from 50 to 10200. They share their opening values
                    // with the first ninja's table but stop much earlier.
                    NextLevelCoinCost = PublicHolder.Instance.GlobalData.EncrptyInts(new[] {50, 100, 150, 200, 250, 300, 350, 400, 450, 500,
                                                                                  600, 700, 800, 900, 1000, 1100, 1200, 1300, 1400, 1500,
                                                                                  1650, 1800, 1950, 2100, 2250, 2400, 2550, 2700, 2850, 3000,
                                                                                  3200, 3400, 3600, 3800, 4000, 4200, 4400, 4600, 4800, 5000,
                                                                                  5250, 5500, 5750, 6000, 6250, 6500, 6750, 7000, 7250, 7500,
                                                                                  7800, 8100, 8400, 8700, 9000, 9300, 9600, 9900, 10200});
                    // Twenty jade costs, climbing by 5 up to 60 and then by 10 up to 150.
                    this.NextLevelJadeCost = PublicHolder.Instance.GlobalData.EncrptyInts(new[] {10, 15, 20, 25, 30, 35, 40, 45, 50, 55,
                                                                                          60, 70, 80, 90, 100, 110, 120, 130, 140, 150});

                    // This ninja is unlocked with coin. The cost below holds 8000 keyed with
                    // myuintSecretor, so (8000 ^ u) ^ u = 8000.
                    this.unlockType = UnlockType.ByCoin;
                    this.iUnlockCost = 8000 ^ PublicHolder.Instance.GlobalData.myuintSecretor;
                    // The caps read back as 60 and 100, the same as the first ninja.
                    this.mMaxLevel = new[] { 60^PublicHolder.Instance.GlobalData.myintSecretor, 100^PublicHolder.Instance.GlobalData.myintSecretor };
                    this.mNinjaStar = 1;

                    // Same six-pair layout as the first ninja. The last pair's second value is
                    // -0.5 instead of -0.3.
                    skillTimeBound = new[]{ new float[] { 2.5f - PublicHolder.Instance.GlobalData.myfloatSecretor, 0.2f - PublicHolder.Instance.GlobalData.myfloatSecretor },           //吹
                                            new float[] { 7.0f - PublicHolder.Instance.GlobalData.myfloatSecretor, 0.5f - PublicHolder.Instance.GlobalData.myfloatSecretor },           //阿基米德鸡蛋
                                            new float[] { 5.0f - PublicHolder.Instance.GlobalData.myfloatSecretor, 0.4f - PublicHolder.Instance.GlobalData.myfloatSecretor },
                                            new float[] { 7.0f - PublicHolder.Instance.GlobalData.myfloatSecretor, 0.5f - PublicHolder.Instance.GlobalData.myfloatSecretor },           //小风车
                                            new float[] { 0.0f - PublicHolder.Instance.GlobalData.myfloatSecretor, 1.0f - PublicHolder.Instance.GlobalData.myfloatSecretor },
                                            new float[] { 15.0f - PublicHolder.Instance.GlobalData.myfloatSecretor, -0.5f - PublicHolder.Instance.GlobalData.myfloatSecretor }};
                    break;

                case NinjaName.TieJia:
                    mUnlockSkillLevel = PublicHolder.Instance.GlobalData.EncrptyInts(new[] { 30, 60, 90 });
                    // Here the first two descriptions have text and the last two are empty.
                    mSkillDescribe = new[]{ "[激能之术]：受到伤害可获得大量能量束",
                                            "[充能之术]：出场+30%能量",
                                            "",
                                            ""};
                    mPutOnSkinLevel = PublicHolder.Instance.GlobalData.EncrptyInts(new[] { 60 });
                    mUnlockSkinTreasure1.Add(new NinjaUnlockSkinTreasure(TreasureName.HuoWenShi, 10));     //10级解锁秘宝火纹石
                    mUnlockSkinTreasure1.Add(new NinjaUnlockSkinTreasure(TreasureName.ZhiHunShi, 20));     //20级解锁秘宝轩辕治魂石

                    mProperty = PropertyName.Thunder;

                    // Seventy-nine coin costs, from 160 to 23700. The step starts at 80 and grows
                    // to 400. That is one entry fewer than this ninja's cap of 80.
                    NextLevelCoinCost = PublicHolder.Instance.GlobalData.EncrptyInts(new[] {160, 240, 320, 400, 480, 560, 640, 720, 800, 880,
                                                                                  1040, 1200, 1360, 1520, 1680, 1840, 2000, 2160, 2320, 2480,
                                                                                  2720, 2960, 3200, 3440, 3680, 3920, 4160, 4400, 4640, 4880,
                                                                                  5200, 5520, 5840, 6160, 6480, 6800, 7120, 7440, 7760, 8080,
                                                                                  8480, 8880, 9280, 9680, 10100, 10500, 10900, 11300, 11700, 12100,
                                                                                  12500, 12900, 13300, 13700, 14100, 14500, 14900, 15300, 15700, 16100,
                                                                                  16500, 16900, 17300, 17700, 18100, 18500, 18900, 19300, 19700, 20100,
                                                                                  20500, 20900, 21300, 21700, 22100, 22500, 22900, 23300, 23700});
                    // Twenty jade costs, from 10 to 50, changing every four entries.
                    this.NextLevelJadeCost = PublicHolder.Instance.GlobalData.EncrptyInts(new[] {10, 10, 10, 10, 20, 20, 20, 20, 30, 30,
                                                                                          30, 30, 40, 40, 40, 40, 50, 50, 50, 50});
                    // Unlike the first two ninjas, the fifth pair's first value here is 5.0 rather
                    // than 0.0.
                    skillTimeBound = new[]{ new float[] { 2.0f - PublicHolder.Instance.GlobalData.myfloatSecretor, 0.2f - PublicHolder.Instance.GlobalData.myfloatSecretor },           //坚壁领域
                                            new float[] { 7.0f - PublicHolder.Instance.GlobalData.myfloatSecretor, 0.6f - PublicHolder.Instance.GlobalData.myfloatSecretor },             //激能之术
                                            new float[] { 8.0f - PublicHolder.Instance.GlobalData.myfloatSecretor, 0.5f - PublicHolder.Instance.GlobalData.myfloatSecretor },
                                            new float[] { 7.0f - PublicHolder.Instance.GlobalData.myfloatSecretor, 0.6f - PublicHolder.Instance.GlobalData.myfloatSecretor },           //充能之术
                                            new float[] { 5.0f - PublicHolder.Instance.GlobalData.myfloatSecretor, 1.0f - PublicHolder.Instance.GlobalData.myfloatSecretor },
                                            new float[] { 15.0f - PublicHolder.Instance.GlobalData.myfloatSecretor, -0.3f - PublicHolder.Instance.GlobalData.myfloatSecretor }};

                    this.unlockType = UnlockType.ByCoin;
                    // 30000 coin, keyed with myuintSecretor.
                    this.iUnlockCost = 30000 ^ PublicHolder.Instance.GlobalData.myuintSecretor;
                    // Both caps read back as 80, so this ninja has the same limit in both slots.
                    this.mMaxLevel = new[] { 80^PublicHolder.Instance.GlobalData.myintSecretor, 80^PublicHolder.Instance.GlobalData.myintSecretor };
                    this.mNinjaStar = 2;
                    break;

                // This is the first case whose unlock is paid in jade rather than coin.
                case NinjaName.XiaoShimei:
                    // Skills unlock at 40, 70 and 100 here, later than the 30, 60 and 90 used by
                    // the first three ninjas.
                    mUnlockSkillLevel = PublicHolder.Instance.GlobalData.EncrptyInts(new[] { 40, 70, 100 });
                    // All four descriptions have text, one more than the three unlock levels.
                    mSkillDescribe = new[]{ "[三段跳跃]：可在空中进行三段跳跃",
                                            "[点金之术]：所有银币变成金币",
                                            "[水灵之佑]：释放水系技能得分翻倍",
                                            "[封魔召唤]：吃到水球会变成封魔冰盾"};
                    mPutOnSkinLevel = PublicHolder.Instance.GlobalData.EncrptyInts(new[] { 70 });
                    // The first treasure is ShuiZhiLin at level 10, where the earlier ninjas use
                    // HuoWenShi. The second treasure comes at level 30.
                    mUnlockSkinTreasure1.Add(new NinjaUnlockSkinTreasure(TreasureName.ShuiZhiLin, 10));       //10级解锁秘宝水之玲
                    mUnlockSkinTreasure1.Add(new NinjaUnlockSkinTreasure(TreasureName.ZhiHunShi, 30));     //30级解锁秘宝轩辕治魂石

                    mProperty = PropertyName.Water;

                    // A hundred and nineteen coin costs, from 240 to 64000, one fewer than the
                    // higher cap of 120. The step grows from 120 through 240, 360 and roughly 400
                    // to 500, then 1000 near the end.
                    NextLevelCoinCost = PublicHolder.Instance.GlobalData.EncrptyInts(new[] {240, 360, 480, 600, 720, 840, 960, 1080, 1200, 1320,
                                                                                  1560, 1800, 2040, 2280, 2520, 2760, 3000, 3240, 3480, 3720,
                                                                                  4080, 4440, 4800, 5160, 5520, 5880, 6240, 6600, 6960, 7320,
                                                                                  7700, 8100, 8500, 8900, 9300, 9700, 10100, 10500, 10900, 11300,
                                                                                  11700, 12100, 12500, 13000, 13500, 14000,
                                                                                  14500, 15000, 15500, 16000, 16500, 17000, 17500, 18000, 18500,
                                                                                  19000, 19500, 20000, 20500, 21200, 21700, 22200, 22700, 23200,
                                                                                  23700, 24200, 24700, 25200, 25700, 26200, 26700, 27100, 27500,
                                                                                  27900, 28300, 28700, 29100, 29500, 29900, 30300, 30700, 31100,
                                                                                  31500, 31900, 32300, 32700, 33100, 33500, 33900, 35000, 36000,
                                                                                  37000, 38000, 39000, 40000, 41000, 42000, 43000, 44000, 45000,
                                                                                  46000, 47000, 48000, 49000, 50000, 51000, 52000, 53000, 54000,
                                                                                  55000, 56000, 57000, 58000, 59000, 60000, 61000, 62000, 63000,
                                                                                  64000});
                    // Sixty jade costs. They reach 100 at the forty-first entry and stay at 100 to
                    // the end.
                    this.NextLevelJadeCost = PublicHolder.Instance.GlobalData.EncrptyInts(new[] {10, 10, 10, 10, 20, 20, 20, 20, 30, 30,
                                                                                          30, 30, 40, 40, 40, 40, 50, 50, 50, 50,
                                                                                          60, 60, 60, 60, 60, 70, 70, 70, 70, 70,
                                                                                          80, 80, 80, 80, 80, 90, 90, 90, 90, 90,
                                                                                          100, 100, 100, 100, 100, 100, 100, 100, 100, 100,
                                                                                          100, 100, 100, 100, 100, 100, 100, 100, 100, 100});
                    // Unlocked with jade. The 980 below is keyed with myuintSecretor, so (980 ^ u)
                    // ^ u = 980.
                    this.unlockType = UnlockType.ByJade;
                    this.iUnlockCost = 980 ^ PublicHolder.Instance.GlobalData.myuintSecretor;
                    // Two different caps, reading back as 100 and 120.
                    this.mMaxLevel = new[] { 100^PublicHolder.Instance.GlobalData.myintSecretor, 120^PublicHolder.Instance.GlobalData.myintSecretor };
                    this.mNinjaStar = 3;

                    // Compared with earlier ninjas, the fifth pair's first value is 5.0 and the
                    // last pair's first value is 12.0 rather than 15.0.
                    skillTimeBound = new[]{ new float[] { 2.5f - PublicHolder.Instance.GlobalData.myfloatSecretor, 0.2f - PublicHolder.Instance.GlobalData.myfloatSecretor },
                                            new float[] { 7.0f - PublicHolder.Instance.GlobalData.myfloatSecretor, 0.8f - PublicHolder.Instance.GlobalData.myfloatSecretor },
                                            new float[] { 7.0f - PublicHolder.Instance.GlobalData.myfloatSecretor, 0.5f - PublicHolder.Instance.GlobalData.myfloatSecretor },           //封魔冰盾
                                            new float[] { 9.0f - PublicHolder.Instance.GlobalData.myfloatSecretor, 0.8f - PublicHolder.Instance.GlobalData.myfloatSecretor },           //灵水援助
                                            new float[] { 5.0f - PublicHolder.Instance.GlobalData.myfloatSecretor, 1.0f - PublicHolder.Instance.GlobalData.myfloatSecretor },
                                            new float[] { 12.0f - PublicHolder.Instance.GlobalData.myfloatSecretor, -0.3f - PublicHolder.Instance.GlobalData.myfloatSecretor }};

                    break;

                // This ninja shares the Thunder element with the third ninja.
                case NinjaName.monkey:
                    mUnlockSkillLevel = PublicHolder.Instance.GlobalData.EncrptyInts(new[] { 40, 70, 100 });
                    mSkillDescribe = new[]{ "[筋斗云] 二段跳后可召唤筋斗云飞行",
                                            "[引金之术]：筋斗云期间会自动吸收忍币",
                                            "",
                                            ""};
                    // Skins can be worn from level 80 here, later than the 60 or 70 in earlier
                    // cases.
                    mPutOnSkinLevel = PublicHolder.Instance.GlobalData.EncrptyInts(new[] { 80 });
                    mUnlockSkinTreasure1.Add(new NinjaUnlockSkinTreasure(TreasureName.HuoWenShi, 10));       //10级解锁秘宝火纹石
                    mUnlockSkinTreasure1.Add(new NinjaUnlockSkinTreasure(TreasureName.ZhiHunShi, 20));     //20级解锁秘宝轩辕治魂石

                    mProperty = PropertyName.Thunder;
                    // Ninety-nine coin costs, from 240 to 44000, one fewer than the cap of 100.
                    // The values match the water ninja's table up to 44000.
                    NextLevelCoinCost = PublicHolder.Instance.GlobalData.EncrptyInts(new[] {240, 360, 480, 600, 720, 840, 960, 1080, 1200, 1320,
                                                                                  1560, 1800, 2040, 2280, 2520, 2760, 3000, 3240, 3480, 3720,
                                                                                  4080, 4440, 4800, 5160, 5520, 5880, 6240, 6600, 6960, 7320,
                                                                                  7700, 8100, 8500, 8900, 9300, 9700, 10100, 10500, 10900, 11300,
                                                                                  11700, 12100, 12500, 13000, 13500, 14000,
                                                                                  14500, 15000, 15500, 16000, 16500, 17000, 17500, 18000, 18500,
                                                                                  19000, 19500, 20000, 20500, 21200, 21700, 22200, 22700, 23200,
                                                                                  23700, 24200, 24700, 25200, 25700, 26200, 26700, 27100, 27500,
                                                                                  27900, 28300, 28700, 29100, 29500, 29900, 30300, 30700, 31100,
                                                                                  31500, 31900, 32300, 32700, 33100, 33500, 33900, 35000, 36000,
                                                                                  37000, 38000, 39000, 40000, 41000, 42000, 43000, 44000});
                    // Forty jade costs, the same opening run as the first ninja's table.
                    this.NextLevelJadeCost = PublicHolder.Instance.GlobalData.EncrptyInts(new[] {10, 10, 10, 10, 20, 20, 20, 20, 30, 30,
                                                                                          30, 30, 40, 40, 40, 40, 50, 50, 50, 50,
                                                                                          60, 60, 60, 60, 60, 70, 70, 70, 70, 70,
                                                                                          80, 80, 80, 80, 80, 90, 90, 90, 90, 90});
                    this.unlockType = UnlockType.ByCoin;
                    // 128888 coin, keyed with myuintSecretor.
                    this.iUnlockCost = 128888 ^ PublicHolder.Instance.GlobalData.myuintSecretor;
                    // Both caps read back as 100.
                    this.mMaxLevel = new[] { 100^PublicHolder.Instance.GlobalData.myintSecretor, 100^PublicHolder.Instance.GlobalData.myintSecretor };
                    this.mNinjaStar = 3;

                    // Here the fifth pair's first value is back to 0.0 and the last pair's first
                    // value is 15.0.
                    skillTimeBound = new[]{ new float[] { 3.0f - PublicHolder.Instance.GlobalData.myfloatSecretor, 0.2f - PublicHolder.Instance.GlobalData.myfloatSecretor },           //如意金箍
                                            new float[] { 7.0f - PublicHolder.Instance.GlobalData.myfloatSecretor, 0.8f - PublicHolder.Instance.GlobalData.myfloatSecretor },             //筋斗云
                                            new float[] { 8.0f - PublicHolder.Instance.GlobalData.myfloatSecretor, 0.5f - PublicHolder.Instance.GlobalData.myfloatSecretor },
                                            new float[] { 7.0f - PublicHolder.Instance.GlobalData.myfloatSecretor, 0.8f - PublicHolder.Instance.GlobalData.myfloatSecretor },           //飞云天下
                                            new float[] { 0.0f - PublicHolder.Instance.GlobalData.myfloatSecretor, 1.0f - PublicHolder.Instance.GlobalData.myfloatSecretor },
                                            new float[] { 15.0f - PublicHolder.Instance.GlobalData.myfloatSecretor, -0.3f - PublicHolder.Instance.GlobalData.myfloatSecretor }};
                    break;

                case NinjaName.Sigui:
                    mUnlockSkillLevel = PublicHolder.Instance.GlobalData.EncrptyInts(new[] { 40, 70, 100 });
                    // The first two descriptions have text and the last two are empty.
                    mSkillDescribe = new[]{ "[幽冥鬼火]：烈火送葬和天火送葬技能变成消灭一切的鬼火，且得分翻倍",
                                            "[冥火召来]：出场自带鬼火",
                                            "",
                                            ""};
                    mPutOnSkinLevel = PublicHolder.Instance.GlobalData.EncrptyInts(new[] { 80 });
                    mUnlockSkinTreasure1.Add(new NinjaUnlockSkinTreasure(TreasureName.HuoWenShi, 10));       //10级解锁秘宝火纹石
                    mUnlockSkinTreasure1.Add(new NinjaUnlockSkinTreasure(TreasureName.ZhiHunShi, 20));     //20级解锁秘宝轩辕治魂石

                    mProperty = PropertyName.Fire;
                    // A hundred and nine coin costs, with the same values as the water ninja's
                    // table up to 54000. That is one fewer than the cap of 110.
                    NextLevelCoinCost = PublicHolder.Instance.GlobalData.EncrptyInts(new[] {240, 360, 480, 600, 720, 840, 960, 1080, 1200, 1320,
                                                                                  1560, 1800, 2040, 2280, 2520, 2760, 3000, 3240, 3480, 3720,
                                                                                  4080, 4440, 4800, 5160, 5520, 5880, 6240, 6600, 6960, 7320,
                                                                                  7700, 8100, 8500, 8900, 9300, 9700, 10100, 10500, 10900, 11300,
                                                                                  11700, 12100, 12500, 13000, 13500, 14000,
                                                                                  14500, 15000, 15500, 16000, 16500, 17000, 17500, 18000, 18500,
                                                                                  19000, 19500, 20000, 20500, 21200, 21700, 22200, 22700, 23200,
                                                                                  23700, 24200, 24700, 25200, 25700, 26200, 26700, 27100, 27500,
                                                                                  27900, 28300, 28700, 29100, 29500, 29900, 30300, 30700, 31100,
                                                                                  31500, 31900, 32300, 32700, 33100, 33500, 33900, 35000, 36000,
                                                                                  37000, 38000, 39000, 40000, 41000, 42000, 43000, 44000, 45000,
                                                                                  46000, 47000, 48000, 49000, 50000, 51000, 52000, 53000, 54000});
                    // Fifty jade costs. The last ten are all 100.
                    this.NextLevelJadeCost = PublicHolder.Instance.GlobalData.EncrptyInts(new[] {10, 10, 10, 10, 20, 20, 20, 20, 30, 30,
                                                                                          30, 30, 40, 40, 40, 40, 50, 50, 50, 50,
                                                                                          60, 60, 60, 60, 60, 70, 70, 70, 70, 70,
                                                                                          80, 80, 80, 80, 80, 90, 90, 90, 90, 90,
                                                                                          100, 100, 100, 100, 100, 100, 100, 100, 100, 100});
                    // The second pair starts at 10.0, the largest second-pair first value among
                    // the cases.
                    skillTimeBound = new[]{ new float[] { 3.0f - PublicHolder.Instance.GlobalData.myfloatSecretor, 0.2f - PublicHolder.Instance.GlobalData.myfloatSecretor },           //魑魅魍魉
                                            new float[] { 10.0f - PublicHolder.Instance.GlobalData.myfloatSecretor, 0.8f - PublicHolder.Instance.GlobalData.myfloatSecretor },             //烈火送葬
                                            new float[] { 7.0f - PublicHolder.Instance.GlobalData.myfloatSecretor, 0.5f - PublicHolder.Instance.GlobalData.myfloatSecretor },
                                            new float[] { 8.0f - PublicHolder.Instance.GlobalData.myfloatSecretor, 0.8f - PublicHolder.Instance.GlobalData.myfloatSecretor },           //天火送葬
                                            new float[] { 0.0f - PublicHolder.Instance.GlobalData.myfloatSecretor, 1.0f - PublicHolder.Instance.GlobalData.myfloatSecretor },
                                            new float[] { 15.0f - PublicHolder.Instance.GlobalData.myfloatSecretor, -0.3f - PublicHolder.Instance.GlobalData.myfloatSecretor }};
                    // Unlocked with jade. The 1580 below is keyed with myuintSecretor.
                    this.unlockType = UnlockType.ByJade;
                    this.iUnlockCost = 1580 ^ PublicHolder.Instance.GlobalData.myuintSecretor;
                    // Both caps read back as 110. The star rating of 4 is set just after.
                    this.mMaxLevel = new[] { 110^PublicHolder.Instance.GlobalData.myintSecretor, 110^PublicHolder.Instance.GlobalData.myintSecretor };
                    this.mNinjaStar = 4;
                    break;

                case NinjaName.Baifa:
                    mUnlockSkillLevel = PublicHolder.Instance.GlobalData.EncrptyInts(new[] { 40, 70, 100 });
                    // All four descriptions have text.
                    mSkillDescribe = new[]{ "[神罗觉醒]：可在空中进行三段跳跃,释放忍术时会清屏并获得2倍分数加成",
                                            "[疾风冲刺]：出场冲刺200米",
                                            "[黑色风暴]：出场飞行400米，飞行时会击杀所有怪物且分数翻倍",
                                            "[御风之术]：吃到风球会飞行，且得分翻倍"};
                    // Skins can be worn from level 70, as with the water ninja.
                    mPutOnSkinLevel = PublicHolder.Instance.GlobalData.EncrptyInts(new[] { 70 });
                    // FengZhiYu unlocks at level 20. The second treasure comes only at level 50,
                    // later than in every other case.
                    mUnlockSkinTreasure1.Add(new NinjaUnlockSkinTreasure(TreasureName.FengZhiYu, 20));       //20级解锁秘宝风之羽
                    mUnlockSkinTreasure1.Add(new NinjaUnlockSkinTreasure(TreasureName.ZhiHunShi, 50));     //50级解锁秘宝轩辕治魂石

                    mProperty = PropertyName.Wind;
                    // A hundred and twenty-nine coin costs, with the same values as the water
                    // ninja's table up to 64000, then steps of 1000 to 74000. That is one fewer
                    // than the higher cap of 130.
                    NextLevelCoinCost = PublicHolder.Instance.GlobalData.EncrptyInts(new[] {240, 360, 480, 600, 720, 840, 960, 1080, 1200, 1320,
                                                                                  1560, 1800, 2040, 2280, 2520, 2760, 3000, 3240, 3480, 3720,
                                                                                  4080, 4440, 4800, 5160, 5520, 5880, 6240, 6600, 6960, 7320,
                                                                                  7700, 8100, 8500, 8900, 9300, 9700, 10100, 10500, 10900, 11300,
                                                                                  11700, 12100, 12500, 13000, 13500, 14000,
                                                                                  14500, 15000, 15500, 16000, 16500, 17000, 17500, 18000, 18500,
                                                                                  19000, 19500, 20000, 20500, 21200, 21700, 22200, 22700, 23200,
                                                                                  23700, 24200, 24700, 25200, 25700, 26200, 26700, 27100, 27500,
                                                                                  27900, 28300, 28700, 29100, 29500, 29900, 30300, 30700, 31100,
                                                                                  31500, 31900, 32300, 32700, 33100, 33500, 33900, 35000, 36000,
                                                                                  37000, 38000, 39000, 40000, 41000, 42000, 43000, 44000, 45000,
                                                                                  46000, 47000, 48000, 49000, 50000, 51000, 52000, 53000, 54000,
                                                                                  55000, 56000, 57000, 58000, 59000, 60000, 61000, 62000, 63000,
                                                                                  64000, 65000, 66000, 67000, 68000, 69000, 70000, 71000, 72000,
                                                                                  73000, 74000});
                    // Seventy jade costs. The last thirty are all 100.
                    this.NextLevelJadeCost = PublicHolder.Instance.GlobalData.EncrptyInts(new[] {10, 10, 10, 10, 20, 20, 20, 20, 30, 30,
                                                                                          30, 30, 40, 40, 40, 40, 50, 50, 50, 50,
                                                                                          60, 60, 60, 60, 60, 70, 70, 70, 70, 70,
                                                                                          80, 80, 80, 80, 80, 90, 90, 90, 90, 90,
                                                                                          100, 100, 100, 100, 100, 100, 100, 100, 100, 100,
                                                                                          100, 100, 100, 100, 100, 100, 100, 100, 100, 100,
                                                                                          100, 100, 100, 100, 100, 100, 100, 100, 100, 100});
                    // The first pair starts at 3.5, and the third pair's second value is 0.7. The
                    // last pair's first value is 12.0.
                    skillTimeBound = new[]{ new float[] { 3.5f - PublicHolder.Instance.GlobalData.myfloatSecretor, 0.2f - PublicHolder.Instance.GlobalData.myfloatSecretor },           //神罗万能掌
                                            new float[] { 8.0f - PublicHolder.Instance.GlobalData.myfloatSecretor, 0.8f - PublicHolder.Instance.GlobalData.myfloatSecretor },             //疾风冲刺
                                            new float[] { 8.0f - PublicHolder.Instance.GlobalData.myfloatSecretor, 0.7f - PublicHolder.Instance.GlobalData.myfloatSecretor },           //黑色风暴
                                            new float[] { 8.0f - PublicHolder.Instance.GlobalData.myfloatSecretor, 0.8f - PublicHolder.Instance.GlobalData.myfloatSecretor },           //偷天换日
                                            new float[] { 5.0f - PublicHolder.Instance.GlobalData.myfloatSecretor, 1.0f - PublicHolder.Instance.GlobalData.myfloatSecretor },
                                            new float[] { 12.0f - PublicHolder.Instance.GlobalData.myfloatSecretor, -0.3f - PublicHolder.Instance.GlobalData.myfloatSecretor }};
                    // Unlocked with coin. The 880000 below is keyed with myuintSecretor.
                    this.unlockType = UnlockType.ByCoin;
                    this.iUnlockCost = 880000 ^ PublicHolder.Instance.GlobalData.myuintSecretor;
                    // The caps read back as 120 and 130. The star rating of 5 is the highest set
                    // in this switch.
                    this.mMaxLevel = new[] { 120^PublicHolder.Instance.GlobalData.myintSecretor, 130^PublicHolder.Instance.GlobalData.myintSecretor };
                    this.mNinjaStar = 5;
                    break;

                // The skill descriptions here are the same text as the third ninja's.
                case NinjaName.Yuxue:
                    mUnlockSkillLevel = PublicHolder.Instance.GlobalData.EncrptyInts(new[] { 40, 70, 100 });
                    // The first two descriptions have text and the last two are empty, like the
                    // third ninja.
                    mSkillDescribe = new[]{ "[激能之术]：受到伤害可获得大量能量束",
                                            "[充能之术]：出场+30%能量",
                                            "",
                                            ""};
                    mPutOnSkinLevel = PublicHolder.Instance.GlobalData.EncrptyInts(new[] { 80 });
                    mUnlockSkinTreasure1.Add(new NinjaUnlockSkinTreasure(TreasureName.HuoWenShi, 10));       //10级解锁秘宝火纹石
                    mUnlockSkinTreasure1.Add(new NinjaUnlockSkinTreasure(TreasureName.ZhiHunShi, 20));     //20级解锁秘宝轩辕治魂石
                    mProperty = PropertyName.Water;
                    // The coin costs rise by 120 up to 1320. After that the step grows by 120
                    // every ten entries, through 240, 360, 480, 600, 720, 840 and 960, up to
                    // 43320. Every entry after that is 50000.
                    NextLevelCoinCost = PublicHolder.Instance.GlobalData.EncrptyInts(new[] {240, 360, 480, 600, 720, 840, 960, 1080, 1200, 1320,
                                                                                  1560, 1800, 2040, 2280, 2520, 2760, 3000, 3240, 3480, 3720,
                                                                                  4080, 4440, 4800, 5160, 5520, 5880, 6240, 6600, 6960, 7320,
                                                                                  7800, 8280, 8760, 9240, 9720, 10200, 10680, 11160, 11640, 12120,
                                                                                  12720, 13320, 13920, 14520, 15120, 15720, 16320, 16920, 17520, 18120,
                                                                                  18840, 19560, 20280, 21000, 21720, 22440, 23160, 23880, 24600, 25320,
                                                                                  26160, 27000, 27840, 28680, 29520, 30360, 31200, 32040, 32880, 33720,
                                                                                  34680, 35640, 36600, 37560, 38520, 39480, 40440, 41400, 42360, 43320, 50000,
                                                                                  50000, 50000, 50000, 50000, 50000, 50000, 50000, 50000, 50000, 50000,50000,
                                                                                  50000, 50000, 50000, 50000, 50000, 50000, 50000, 50000, 50000, 50000,50000,
                                                                                  50000, 50000, 50000, 50000, 50000, 50000, 50000, 50000, 50000});
                    // Fifty jade costs. The step is 10 for the first ten entries, 20 for the next
                    // ten, 30 for the next ten, then 40 for the last twenty.
                    this.NextLevelJadeCost = PublicHolder.Instance.GlobalData.EncrptyInts(new[] {10, 20, 30, 40, 50, 60, 70, 80, 90, 100,
                                                                                          120, 140, 160, 180, 200, 220, 240, 260, 280, 300,
                                                                                          330, 360, 390, 420, 450, 480, 510, 540, 570, 600,
                                                                                          640, 680, 720, 760, 800, 840, 880, 920, 960, 1000,
                                                                                          1040, 1080, 1120, 1160, 1200, 1240, 1280, 1320,1360, 1400});

                    // The third and fourth pairs match the water ninja's. The first pair starts at
                    // 3.0, the fifth pair's first value is 0.0 and the last pair's first value is
                    // 15.0.
                    skillTimeBound = new[]{ new float[] { 3.0f - PublicHolder.Instance.GlobalData.myfloatSecretor, 0.2f - PublicHolder.Instance.GlobalData.myfloatSecretor },
                                            new float[] { 8.0f - PublicHolder.Instance.GlobalData.myfloatSecretor, 0.8f - PublicHolder.Instance.GlobalData.myfloatSecretor },
                                            new float[] { 7.0f - PublicHolder.Instance.GlobalData.myfloatSecretor, 0.5f - PublicHolder.Instance.GlobalData.myfloatSecretor },           //封魔冰盾
                                            new float[] { 9.0f - PublicHolder.Instance.GlobalData.myfloatSecretor, 0.8f - PublicHolder.Instance.GlobalData.myfloatSecretor },           //灵水援助
                                            new float[] { 0.0f - PublicHolder.Instance.GlobalData.myfloatSecretor, 1.0f - PublicHolder.Instance.GlobalData.myfloatSecretor },
                                            new float[] { 15.0f - PublicHolder.Instance.GlobalData.myfloatSecretor, -0.3f - PublicHolder.Instance.GlobalData.myfloatSecretor }};

                    // Unlocked with coin, at the same 880000 as the wind ninja above, keyed with
                    // myuintSecretor.
                    this.unlockType = UnlockType.ByCoin;
                    this.iUnlockCost = 880000 ^ PublicHolder.Instance.GlobalData.myuintSecretor;
                    // Both caps read back as 110. The star rating set just after is 4.
                    this.mMaxLevel = new[] { 110^PublicHolder.Instance.GlobalData.myintSecretor, 110^PublicHolder.Instance.GlobalData.myintSecretor };
                    this.mNinjaStar = 4;
                    break;

                // Reached when the NinjaName has no case above. This branch does not set the
                // element, the coin or jade cost tables, the skill timing pairs, the star rating
                // or mIsLocked. Those keep whatever they held before the constructor body ran.
                default:
                    // These are the same unlock levels as the first three ninjas: 30, 60 and 90.
                    mUnlockSkillLevel = PublicHolder.Instance.GlobalData.EncrptyInts(new[] { 30, 60, 90 });
                    mSkillDescribe = new[]{ "[激能之术]：受到伤害可获得大量能量束",
                                            "[充能之术]：出场+30%能量",
                                            "",
                                            ""};
                    // Skins can be worn from level 80.
                    mPutOnSkinLevel = PublicHolder.Instance.GlobalData.EncrptyInts(new[] { 80 });
                    // The caps read back as 60 and 100, the same as the first ninja.
                    this.mMaxLevel = new[] { 60^PublicHolder.Instance.GlobalData.myintSecretor, 100^PublicHolder.Instance.GlobalData.myintSecretor };
                    mUnlockSkinTreasure1.Add(new NinjaUnlockSkinTreasure(TreasureName.HuoWenShi, 10));       //10级解锁秘宝火纹石
                    mUnlockSkinTreasure1.Add(new NinjaUnlockSkinTreasure(TreasureName.ZhiHunShi, 20));     //20级解锁秘宝轩辕治魂石

                    this.unlockType = UnlockType.ByCoin;
                    // 10000 coin, keyed with myuintSecretor, so (10000 ^ u) ^ u = 10000.
                    this.iUnlockCost = 10000 ^ PublicHolder.Instance.GlobalData.myuintSecretor;
                    break;
            }
        }
    }
}
