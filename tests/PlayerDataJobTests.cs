/*
 * Exercises PlayerData one job at a time, calling the methods the game and menu call and checking
 * return codes, balances and saved state. Stock turns the goods that can be spent into an array
 * indexed by goods id, so AssertPays can add the expected amounts per id and compare whole arrays
 * before and after an action. EditSave rewrites the XML save on disk and reloads a new PlayerData
 * from it, which the caller must use from then on. Saving runs on its own thread, so
 * TestSupport.WaitSaved comes before any read of the file and between changes to the gun list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using UnityEngine;
using Xunit;

/// <summary>
/// One test per PlayerData job, called as the game and the menu call it, on a save of the test's own.
/// The static helpers below are shared with PlayerDataRuleTests.
/// </summary>
public class PlayerDataJobTests
{
    /// <summary>
    /// Short names for the three gun types and the ammo attribute, used by the gun and data-check
    /// tests.
    /// </summary>
    internal const enGunInfoType T1 = enGunInfoType.Gun_Type_1, T2 = enGunInfoType.Gun_Type_2, T3 = enGunInfoType.Gun_Type_3;
    internal const EnumUpdateAttribute Ammo = EnumUpdateAttribute.Ammo;

    internal static MapManage Maps => TSingleton<MapManage>.Instance;

    /// <summary>
    /// Type and id are 1-based: the type's enum value less one picks the row, and id 2 reads the
    /// gun at index 1, which must exist.
    /// </summary>
    internal static GunStruct Gun(enGunInfoType type, int id) => TSingleton<GunDataManage>.Instance.m_guns[(int)type - 1][id - 1];

    // Stock of each goods id of PlayerData.getGoods: 1 bomb, 2 special bullet, 3 slow time, 4 target find, 6 coin, 7 money, 8 energy medic.
    internal static long[] Stock(PlayerData p) => new long[] { 0, p.getBombNum(), p.getSpecilalBullet(), p.getSlowTime(),
        p.getTargetFind(), 0, (long)p.Coin, (long)p.Money, p.getEnergyMedic() };

    // Runs act and checks that it paid exactly these goods, and that there was something to pay.
    internal static void AssertPays(PlayerData p, IEnumerable<(int id, int num)> goods, Action act)
    {
        // want starts as a copy of the stock and each (id, num) adds to its slot, so a repeated id
        // adds up, as money 2000 and 1000 make 3000 in the shop test; an id outside 0 to 8 throws,
        // and goods that all come to zero fail the first assert.
        long[] before = Stock(p), want = (long[])before.Clone();
        foreach ((int id, int num) in goods) want[id] += num;
        Assert.NotEqual(before, want);
        act();
        Assert.Equal(want, Stock(p));
    }

    /// <summary>
    /// Goods of seven-day day n, read from row n - 1 as (id, amount) pairs.
    /// </summary>
    internal static IEnumerable<(int, int)> DayGoods(int day) =>
        TSingleton<SevenDayManage>.Instance.m_sevenDay[day - 1].m_goods.Select(g => (g.getGoodsId(), g.getGoodsNum()));

    // Enters a map (energy refilled first) and wins it, as the game-over panel does.
    internal static void Win(PlayerData p, MapType type, int reg, int level)
    {
        // Energy is topped up by the maximum so the entry can be paid, and the win pays the base
        // money and experience of the map that startGame picked.
        p.addEnergy(p.EnergyMaxNum);
        Assert.True(p.startGame(type, reg, level));
        p.mapSuc(p.MapSucBaseMoney(), p.MapSucExperces());
    }

    /// <summary>
    /// The file name joins the player's UserMac and the user-info file name under the persistent
    /// data path, so it always names the current instance's save.
    /// </summary>
    internal static string SavePath() =>
        Path.Combine(Host.PersistentDataPath, PlayerData.Instance.UserMac + "_" + StringManage.str_file_userInfo + ".xml");

    // Changes the written save as time away would, then the game starts again on it.
    internal static PlayerData EditSave(params (string element, string attribute, object value)[] edits)
    {
        // Waits for the save thread so that the file is complete before it is read.
        TestSupport.WaitSaved();
        XmlDocument xml = new XmlDocument();
        xml.Load(SavePath());
        // Only the first element with each tag is changed, and values are written with ToString; a
        // missing tag gives a null element and SetAttribute then throws.
        foreach (var e in edits) ((XmlElement)xml.GetElementsByTagName(e.element)[0]).SetAttribute(e.attribute, e.value.ToString());
        xml.Save(SavePath());
        // Reload returns a new PlayerData on the edited file, which is why callers assign the
        // result to p.
        return TestSupport.Reload();
    }

    /// <summary>
    /// A date this many days from today, in yyyy-MM-dd form, so Days(-1) is yesterday.
    /// </summary>
    internal static string Days(int days) => DateTime.Today.AddDays(days).ToString("yyyy-MM-dd");

    // Every saved value of the player (the energy clock aside), as one string.
    internal static string Snapshot(PlayerData p)
    {
        StringBuilder s = new StringBuilder(string.Join(",", Stock(p)));
        // The empty first value puts a comma between the stock and these values, so the two parts
        // cannot run together.
        s.AppendJoin(",", "", p.getRMB(), p.getGuide(), p.BoolGuide, p.getLock(), p.EnergyNum, p.EnergyMaxNum, p.Level, p.Experience,
            p.MapRegion, p.MapPrimary, p.MapBlackOps, p.MapDailyChallenge, p.getDailyGunType(), p.getDailyGunId(),
            p.getEnterDailyNum(), p.getDailyRandTime(), p.getSevenDay(), p.getSevenDayState(), p.MapZhongjiChallenge,
            p.getKillTaskTotal(), p.getKillAwardState(), p.getLastLevelNum(), p.getLevelFinish());
        // The ranges are fixed: bounty maps 1 to 5, achievements 0 to 49 and totals 0 to 37. Guns
        // are taken by type 0 to 2 and id 0 to 4, skipping empty slots, each with its equip mark,
        // its stats and the level and timer of its 7 attributes.
        for (int i = 1; i <= 5; i++) s.Append(",m" + p.getMoneyMap(i));
        for (int i = 0; i < 50; i++) s.Append(",a" + p.getAchievementType(i));
        for (int i = 0; i < 38; i++) s.Append(",t" + p.getPlayerTotal(i));
        for (int type = 0; type < 3; type++)
        {
            for (int id = 0; id < 5; id++)
            {
                PlayerGunStruct g = p.getPlayerGunStruct(type, id);
                if (g == null) continue;
                s.Append($"|{g.GunType}-{g.GunId} e{p.checkEquip((enGunInfoType)g.GunType, g.GunId)} {g.Damage} {g.Accuracy} {g.Zoom} {g.Clip} {g.Thermal}");
                for (int a = 0; a < 7; a++) s.Append($" {g.getAttrButeLevel((EnumUpdateAttribute)a)}/{g.getAttrButeTime((EnumUpdateAttribute)a)}");
            }
        }
        return s.ToString();
    }

    [Fact]
    public void NewPlayerGetsTheShippedProfileAndTheSaveIsReadBack()
    {
        PlayerData p = TestSupport.NewPlayer();
        XmlDocument shipped = new XmlDocument();
        // The shipped profile is the TextAsset of the user-info name in Resources, and each field
        // checked must match its text.
        shipped.LoadXml(((TextAsset)Resources.Load(StringManage.str_file_userInfo)).text);
        XmlElement d = shipped.DocumentElement;
        Assert.Equal(d["money"].InnerText, p.Money.ToString());
        Assert.Equal(d["coin"].InnerText, p.Coin.ToString());
        Assert.Equal(d["bombNum"].InnerText, p.getBombNum().ToString());
        Assert.Equal(d["energy"].GetAttribute("num"), p.EnergyNum.ToString());
        Assert.Equal(d["level"].GetAttribute("value"), p.Level.ToString());
        Assert.Equal(d["map"].GetAttribute("region"), p.MapRegion.ToString());
        Assert.Equal(d["guns"]["gun"].GetAttribute("gunId"), p.getMainGun().GunId.ToString());

        // The change makes the save thread write the file, and once that is done the reloaded
        // player must have the same money.
        p.addMoney(7);
        TestSupport.WaitSaved();
        Assert.True(File.Exists(SavePath()));
        Assert.Equal(p.Money, TestSupport.Reload().Money);
    }

    [Fact]
    public void MoneyAndCoinAreAddedAndCast()
    {
        PlayerData p = TestSupport.NewPlayer();
        ulong money = p.Money, coin = p.Coin;
        // 500 added less 200 cast is 300 more money, and 50 less 20 is 30 more coin.
        p.addMoney(500);
        p.addCoin(50);
        Assert.True(p.castMoney(200));
        Assert.True(p.castCoin(20));
        Assert.Equal((money + 300, coin + 30), (p.Money, p.Coin));
        // Casting exactly the whole balance is allowed and leaves 0, and the int cast needs a
        // balance that fits an int.
        Assert.True(p.castMoney((int)p.Money));
        Assert.Equal(0UL, p.Money);
    }

    [Fact]
    public void EnergyIsCastAddedBoughtAndHealed()
    {
        PlayerData p = TestSupport.NewPlayer();
        int max = p.EnergyMaxNum;
        p.addEnergyMedic(1);
        int medics = p.getEnergyMedic();
        Assert.Equal(-2, p.useEnergyMedic());              // full: no medic taken
        // Casting the maximum brings energy to 0, and a further cast of 1 is then refused.
        Assert.True(p.castEnergy(max));
        Assert.False(p.castEnergy(1));
        Assert.Equal(-1, p.checkEnergy(medics));           // short, the medics cover it
        Assert.Equal(-2, p.checkEnergy(medics + 1));       // short even with the medics
        // At 0 energy one medic is used up and gives 1 energy.
        Assert.Equal(1, p.useEnergyMedic());
        Assert.Equal((1, medics - 1), (p.EnergyNum, p.getEnergyMedic()));
        // 1 means the energy held covers the cost by itself: 1 needed, 1 held.
        Assert.Equal(1, p.checkEnergy(1));
        p.addEnergy(2);
        Assert.Equal(3, p.EnergyNum);
        ulong coin = p.Coin;
        // Starting from 3, buyEnergy fills up to the maximum for the 5 coin passed.
        Assert.Equal(1, p.buyEnergy(5));
        Assert.Equal((max, coin - 5), (p.EnergyNum, p.Coin));
        Assert.Equal(-2, p.buyEnergy(5));                  // full: nothing bought
    }

    [Fact]
    public void GunsAreBoughtGivenEquippedAndUpgraded()
    {
        PlayerData p = TestSupport.NewPlayer();
        // Exactly the two prices are added, so both buys can succeed and the balances can be
        // checked against the table prices.
        p.addMoney(Gun(T1, 2).getNeedMoney());
        p.addCoin(Gun(T3, 2).getNeedCoin());
        ulong money = p.Money, coin = p.Coin;
        TestSupport.WaitSaved();                           // the save thread reads the gun list
        Assert.Equal(1, p.buyGunByMoney(T1, 2));
        TestSupport.WaitSaved();
        Assert.Equal(1, p.buyGunByCoin(T3, 2));
        TestSupport.WaitSaved();
        // giveGun costs nothing and fills slot (1, 0).
        p.giveGun(T2, 1);
        Assert.Equal((money - (ulong)Gun(T1, 2).getNeedMoney(), coin - (ulong)Gun(T3, 2).getNeedCoin()), (p.Money, p.Coin));
        // getPlayerGunStruct takes a 0-based type and id, so T3 id 2 is (2, 1).
        Assert.Equal(Gun(T3, 2).getDamage(), p.getPlayerGunStruct(2, 1).Damage);
        Assert.NotNull(p.getPlayerGunStruct(1, 0));

        // the first gun bought fills the free second slot; equipping it as main swaps the two
        Assert.Same(p.getPlayerGunStruct(0, 1), p.getOhterGun());
        Assert.True(p.equipGun(T1, 2, 1));
        Assert.Same(p.getPlayerGunStruct(0, 1), p.getMainGun());
        // checkEquip gives 2 for the old main gun, now in the second slot, and 0 for a gun that is
        // not equipped.
        Assert.Equal((2, 0), (p.checkEquip(T1, 1), p.checkEquip(T3, 2)));

        // level 1 has no cool-down in the table, level 2 has one; the data check finishes it once its time is over
        PlayerGunStruct gun = p.getMainGun();
        GunAttributeManage[,] up = Gun(T1, 2).m_gunAttribute;
        // After both upgrade calls only level 1's damage is on the gun, and level 2 waits on its
        // cool-down.
        float damage = gun.Damage;
        Assert.Equal(2, p.updateGunByMoney(T1, 2, Ammo));
        Assert.Equal(1, p.updateGunByCoin(T1, 2, Ammo));
        Assert.Equal(damage + up[0, 0].getDamage(), gun.Damage);
        // The first index of m_gunAttribute is the attribute row and the second the level. The
        // timer is moved back by level 2's cool-down, read as seconds and multiplied to match the
        // millisecond clock, so shouldInUpdate finds it over, adds the damage and sets the timer
        // to 0.
        gun.setAttrButeTime(Ammo, Tools.currentTimeMillis() - up[0, 1].getCdTime() * 1000L);
        p.shouldInUpdate();
        Assert.Equal((0L, damage + up[0, 0].getDamage() + up[0, 1].getDamage()), (gun.getAttrButeTime(Ammo), gun.Damage));
    }

    /// <summary>
    /// Always reads region 1's tables at index 0, the only region the callers here enter. Levels
    /// are 1-based, and any type not listed, such as the kill map, uses the kill table.
    /// </summary>
    static MapJobItem Row(MapType type, int level) => type switch
    {
        MapType.MainMap => Maps.m_map[0].m_mainJob[level - 1],
        MapType.MoneyMap => Maps.m_map[0].m_moneyJob[level - 1],
        MapType.SnipMap => Maps.m_map[0].m_snipJob[level - 1],
        MapType.DailyMap => Maps.m_map[0].m_dailyJob[level - 1],
        _ => Maps.m_killJob[level - 1],
    };

    /// <summary>
    /// Energy cost of entering each map type, taken from the same tables.
    /// </summary>
    static int Cast(MapType type) => type switch
    {
        MapType.MainMap => Maps.m_map[0].getMainCast(),
        MapType.MoneyMap => Maps.m_map[0].getMoneyCast(),
        MapType.SnipMap => Maps.m_map[0].getSnipCast(),
        MapType.DailyMap => 0,                             // the daily map takes an entry instead
        _ => Maps.getKillCast(),
    };

    [Fact]
    public void EachMapTypeIsEnteredForItsCostAndDescribedByItsRow()
    {
        PlayerData p = TestSupport.NewPlayer();
        // Each map type in turn, with energy refilled each time: the daily map at its current
        // challenge level, the others at level 1.
        foreach (MapType type in Enum.GetValues<MapType>())
        {
            p.addEnergy(p.EnergyMaxNum);
            int energy = p.EnergyNum, entries = p.getEnterDailyNum();
            int level = type == MapType.DailyMap ? p.MapDailyChallenge : 1;
            // checkMap answers 1 for each type in region 1 of a new player.
            Assert.Equal(1, p.checkMap(type, 1));
            Assert.True(p.testEnergy(type, 1, level));
            Assert.True(p.startGame(type, 1, level));
            Assert.Equal(energy - Cast(type), p.EnergyNum);
            // Only the daily map uses up one of the day's entries.
            Assert.Equal(type == MapType.DailyMap ? entries - 1 : entries, p.getEnterDailyNum());
            Assert.Equal((type, 1, level), (p.getStartGameType(), p.getStartGameReg(), p.getStartGameLevel()));
            MapJobItem row = Row(type, level);
            Assert.Equal((row.getEnemyBlood(), row.getTimeType(), row.getInfo(), row.getProtectNum(), row.getAlertType()),
                (p.getMapBlood(), p.getMapTimeType(), p.getMapInfo(), p.getProtectNum(), p.getStartMapAlertType()));
            Assert.Equal((row.getBaseMoney(), row.getFailMoney(), row.getExperces(), row.getFailExperces()),
                (p.MapSucBaseMoney(), p.MapFailBaseMoney(), p.MapSucExperces(), p.MapFailExperces()));
        }

        // refused: a main level not the current one, a region not reached, the day's entries used up, a locked bounty map
        Assert.False(p.startGame(MapType.MainMap, 1, 2));
        Assert.False(p.startGame(MapType.MainMap, 2, 1));
        // Casts entries until one is refused, which leaves none.
        while (p.castEnterDailyNum()) { }
        Assert.False(p.startGame(MapType.DailyMap, 1, p.MapDailyChallenge));
        // EditSave reloads the save, so p is now the new player with the lock info overwritten.
        p = EditSave(("lockInfo", "info", "000000"));
        Assert.False(p.testEnergy(MapType.MoneyMap, 1, 1));
        Assert.False(p.startGame(MapType.MoneyMap, 1, 1));
    }

    [Fact]
    public void MapResultsPayAndAdvance()
    {
        PlayerData p = TestSupport.NewPlayer();
        ulong coin = p.Coin;
        Win(p, MapType.KillMap, 1, 1);                     // the first win of the current kill level pays its coins
        // levelFinish 1 marks the current kill level as won.
        Assert.Equal((coin + (ulong)Maps.m_killJob[0].getCoin(), 1), (p.Coin, p.getLevelFinish()));
        ulong money = p.Money;
        int exp = p.Experience;
        // A main win pays the row's base money and experience.
        Win(p, MapType.MainMap, 1, 1);
        Assert.Equal((money + (ulong)Row(MapType.MainMap, 1).getBaseMoney(), exp + Row(MapType.MainMap, 1).getExperces()),
            (p.Money, p.Experience));
        Win(p, MapType.SnipMap, 1, 1);
        // Winning main level 1 and then snip level 1 moves both counters to 2 but leaves the
        // region at 1.
        Assert.Equal((2, 2, 1), (p.MapPrimary, p.MapBlackOps, p.MapRegion));
        // Each bounty win moves the region's next bounty level, from 1 to 2 and then back to 1.
        Win(p, MapType.MoneyMap, 1, p.getMoneyMap(1));     // the region's bounty maps take turns
        Assert.Equal(2, p.getMoneyMap(1));
        Win(p, MapType.MoneyMap, 1, p.getMoneyMap(1));
        Assert.Equal(1, p.getMoneyMap(1));

        // a loss pays the fail money and offers gift pack 1 on a bounty map; the second loss in a row the goods alert
        for (int fails = 1; fails <= 2; fails++)
        {
            p.addEnergy(p.EnergyMaxNum);
            Assert.True(p.startGame(MapType.MoneyMap, 1, 1));
            money = p.Money;
            p.mapFail(p.MapFailBaseMoney(), p.MapFailExperces());
            Assert.Equal(money + (ulong)Row(MapType.MoneyMap, 1).getFailMoney(), p.Money);
            // Both losses offer gift pack 1, and the goods alert comes only with the second.
            Assert.Equal((true, 1, fails == 2), (p.m_showLibao, p.m_liBaoId, p.m_showUseGoodsAlert));
        }

        // kill levels 7 to 10 offer gift pack 4 only once it can be had, after pack 1, 2 or 3
        for (int level = 1; level <= 6; level++) Win(p, MapType.KillMap, 1, level);
        p.addEnergy(p.EnergyMaxNum);
        Assert.True(p.startGame(MapType.KillMap, 1, 7));
        p.mapFail(p.MapFailBaseMoney(), p.MapFailExperces());
        // The bounty losses left m_showLibao true, so entering or losing here clears it, and with
        // no pack bought pack 4 is not offered.
        Assert.False(p.m_showLibao);
    }

    [Fact]
    public void NewDayDrawsADailyGunWithThreeEntries()
    {
        PlayerData p = TestSupport.NewPlayer();            // the shipped profile's last draw is long past
        GunStruct gun = p.getDailyGun();
        // The daily gun's type and id are 1-based, and the drawn gun must be one the player does
        // not own.
        Assert.Null(p.getPlayerGunStruct(gun.m_gunType - 1, gun.m_gunId - 1));
        Assert.True(p.MapRegion <= gun.getMapUse());
        // Sum adds the five level rows of one attribute from the gun table. Rows 1 to 3 all raise
        // accuracy, row 4 zoom, row 5 clip and row 6 thermal, and the clip maximum drops the
        // fraction.
        float Sum(int attr, Func<GunAttributeManage, float> add) => Enumerable.Range(0, 5).Sum(i => add(gun.m_gunAttribute[attr, i]));
        Assert.Equal(gun.getAccuracy() + Sum(1, a => a.getAccuracy()) + Sum(2, a => a.getAccuracy()) + Sum(3, a => a.getAccuracy()),
            p.getDailyGunMaxAcc());
        Assert.Equal(gun.getZoom() + Sum(4, a => a.getZoom()), p.getDailyGunMaxZoom());
        Assert.Equal((int)(gun.getClip() + Sum(5, a => a.getClip())), p.getDailyGunMaxClip());
        Assert.Equal(gun.getThermal() + Sum(6, a => a.getThermal()), p.getDailyGunMaxTheram());

        Assert.False(p.buyDailyEnterNum());                // entries left: nothing to buy
        int entries = 0;
        while (p.castEnterDailyNum()) entries++;
        Assert.Equal(3, entries);
        ulong coin = p.Coin;
        // Entries can be bought only once none are left, and buying costs 5 coin and gives 3.
        Assert.True(p.buyDailyEnterNum());
        Assert.Equal((3, coin - 5), (p.getEnterDailyNum(), p.Coin));
    }

    [Fact]
    public void KillsOpenAwardsAndAdvanceTheKillLevel()
    {
        PlayerData p = TestSupport.NewPlayer();
        KillTaskAwardStruct[] awards = TSingleton<KillTaskAwardManage>.Instance.m_killAward;
        Win(p, MapType.KillMap, 1, 1);                     // the kill game-over: mapSuc, then the kills
        // The added kills are matched against the kill goal of level 2, at index 1.
        int kills = Maps.m_killJob[1].getKillTaskShowNum();
        Assert.False(p.checkKillTaskTotal(1));
        p.addKillTaskToTal(kills);
        // Reaching the goal moves the kill level to 2 and clears the won flag that the level-1 win
        // had set.
        Assert.Equal((kills, 2, 0), (p.getKillTaskTotal(), p.MapZhongjiChallenge, p.getLevelFinish()));
        Assert.True(p.checkKillTaskTotal(1));
        Assert.True(p.checkKillTaskFinish(0));
        Assert.False(p.checkKillTaskFinish(1));
        // Awards whose limit the kill total reaches are open. Taking award 0 pays its goods, with
        // map type and value standing for goods id and amount, and leaves one fewer open.
        int open = awards.Count(a => a.getLimitNum() <= kills);
        Assert.Equal(open, p.getKillAwardNotGetNum());

        AssertPays(p, awards[0].m_award.Select(g => (g.getMapType(), g.getMapValue())), () => Assert.True(p.getKillTaskAward(0)));
        Assert.Equal(open - 1, p.getKillAwardNotGetNum());
    }

    [Fact]
    public void SevenDayRewardIsPaidOnceADayAndTheDaysCount()
    {
        PlayerData p = TestSupport.NewPlayer();
        Assert.Equal(1, p.getSevenDay());
        Assert.True(p.canGetSevenDay());
        // A second call on the same day is refused, so the day's goods are paid only once.
        AssertPays(p, DayGoods(1), () =>
        {
            Assert.True(p.getSevenDayGoods());
            Assert.False(p.getSevenDayGoods());
        });
        Assert.False(p.canGetSevenDay());

        // Setting randTime to yesterday in the save makes it the next day: day 2, and the reward
        // can be taken again.
        p = EditSave(("dailyJob", "randTime", Days(-1)));   // the next day
        Assert.Equal(2, p.getSevenDay());
        Assert.True(p.canGetSevenDay());
    }

    /// <summary>
    /// Goods ids are numbered as in Stock, and an amount of 0 adds nothing.
    /// </summary>
    internal static (int, int)[] Reward(AchievementItem a) => new[] { (1, a.getBombNum()), (2, a.getSpecialNum()),
        (3, a.getTimeNum()), (4, a.getTargetFind()), (6, a.getCoin()), (7, a.getMoneyNum()), (8, a.getEnergy()) };

    [Fact]
    public void AchievementReachedIsMarkedAndPaidOnce()
    {
        PlayerData p = TestSupport.NewPlayer();
        AchievementItem a = TSingleton<AchievementManage>.Instance.m_achievement[0];
        // Totals are indexed by the achievement type less one, and adding the target value is
        // enough for checkAchievement to mark it 1, reached.
        p.addPlayerTotal(a.type - 1, a.getValue());
        p.checkAchievement();
        Assert.Equal(1, p.getAchievementType(0));
        AssertPays(p, Reward(a), () =>
        {
            p.getAchievement(0);
            p.getAchievement(0);
        });
        // 2 marks it as paid, and the second getAchievement paid nothing.
        Assert.Equal(2, p.getAchievementType(0));
    }

    [Fact]
    public void PropsAreAddedAndCast()
    {
        PlayerData p = TestSupport.NewPlayer();
        var props = new (Action<int> add, Func<int, bool> cast, Func<int> count)[]
        {
            (p.addBombNum, p.castBombNum, p.getBombNum),
            (p.addTargetFind, p.castTargetFind, p.getTargetFind),
            (p.addSlowTime, p.castSlowTime, p.getSlowTime),
            (p.addSpecilalBullet, p.castSpecilalBullet, p.getSpecilalBullet),
            (p.addEnergyMedic, p.castEnergyMedic, p.getEnergyMedic),
        };
        foreach (var prop in props)
        {
            int n = prop.count();
            // add(-1) must change nothing: n plus 3, less the 2 cast, leaves n + 1. So n + 2 is
            // one more than owned, and a cast of 0 is refused as well.
            prop.add(3);
            prop.add(-1);
            Assert.True(prop.cast(2));
            Assert.False(prop.cast(n + 2));                // more than owned
            Assert.False(prop.cast(0));
            Assert.Equal(n + 1, prop.count());
        }
    }

    [Fact]
    public void ShopGoodsAndGiftPacksAreGranted()
    {
        PlayerData p = TestSupport.NewPlayer();
        p.addRMB(2);
        // RMB totals of 2, 5 and 10 each raise the maximum by one, from 10 to 13. The 31 is not
        // added, so the total stays at 10.
        Assert.Equal(11, p.EnergyMaxNum);                  // paying 2, 5 and 10 raises the energy maximum
        p.addRMB(3);
        Assert.Equal(12, p.EnergyMaxNum);
        p.addRMB(5);
        p.addRMB(31);                                      // more than any pack: refused
        Assert.Equal((13, 10), (p.EnergyMaxNum, p.getRMB()));

        GoodsItem[] goods = TSingleton<GoodsManage>.Instance.m_goods;
        // Goods are 1-based: getBuyGoods(2) pays item 1 of goods[1] as special bullets and
        // getBuyGoodsList(1) pays the list of goods[0], each adding its price to the RMB total.
        AssertPays(p, goods[0].m_goodsList.Select(g => (g.getMapType(), g.getMapValue())).Append((2, goods[1].getItem1Num())), () =>
        {
            p.getBuyGoods(2);
            p.getBuyGoodsList(1);
        });
        Assert.Equal(10 + goods[1].getItem1Money() + goods[0].getItem2Money(), p.getRMB());

        // getNotBuyId names the next gift pack not yet bought: 1 now, and 2 once pack 1 is paid
        // and marked in lock info 1.
        Assert.Equal(1, p.getNotBuyId());
        LiBaoData gift = TSingleton<LiBaoDataManage>.Instance.m_liBaoData[0];
        AssertPays(p, new[] { (7, gift.getMoney()), (6, gift.getCoin()), (1, gift.getBomb()), (2, gift.getBullt()),
            (3, gift.getTime()), (4, gift.getTarget()) }, () =>
        {
            p.getLiBao(1);
            p.getLiBao(1);                                 // a pack is sold once
        });
        Assert.Equal((1, 2), (p.getLockInfo(1), p.getNotBuyId()));
        // Pack 5 gives a gun, so the save thread is waited for first, and the pack marks lock info
        // 6.
        TestSupport.WaitSaved();
        p.getLiBao(5);
        LiBaoData gunGift = TSingleton<LiBaoDataManage>.Instance.m_liBaoData[4];
        Assert.NotNull(p.getPlayerGunStruct(gunGift.getGunType() - 1, gunGift.getGunId() - 1));
        Assert.Equal(1, p.getLockInfo(6));

        // getXinShouLIbao and getChuJi together pay these goods, and their two money amounts add
        // up.
        AssertPays(p, new[] { (7, 2000), (3, 3), (6, 20), (2, 3), (7, 1000) }, () =>
        {
            p.getXinShouLIbao();
            p.getChuJi();
        });
        Assert.Equal(1, p.getLockInfo(2));
        TestSupport.WaitSaved();
        // buyMoneyTask opens lock info 3, sets m_showNewTask and gives the gun at (1, 0); the save
        // thread is waited for first because the gun list changes.
        p.buyMoneyTask();
        Assert.Equal((1, true), (p.getLockInfo(3), p.m_showNewTask));
        Assert.NotNull(p.getPlayerGunStruct(1, 0));
    }

    [Fact]
    public void RealMoneyGoodsAreGrantedOnlyWhenTheStoreReportsPayment()
    {
        PlayerData p = TestSupport.NewPlayer();
        int paid = 0;
        p.m_rmbCallBack = () => paid++;
        long[] before = Stock(p);
        p.RMBBuyGoods(18);                                 // the bomb pack, as the prop panel orders it; the store answers unpaid
        Assert.Equal(before, Stock(p));
        Assert.Equal((0, 0), (paid, p.getRMB()));

        // what the store calls after a payment
        AssertPays(p, new[] { (1, TSingleton<GoodsManage>.Instance.m_goods[0].getItem1Num()) }, () => p.buySuccess(18, "YD18"));
        // buySuccess pays the pack, calls m_rmbCallBack once, records prop id 1 as bought and then
        // drops the callback.
        Assert.Equal((1, true, 1), (paid, p.m_isBuyPropSuccess, p.m_isBuyPropId));
        Assert.Null(p.m_rmbCallBack);
        // Id 0 pays the first coin pack.
        AssertPays(p, new[] { (6, TSingleton<IapManage>.Instance.m_iapCoin[0].getNum()) }, () => p.buySuccess(0, "YD00"));
    }

    [Fact]
    public void HundredExperienceLevelsUpKeepsTheRestAndRefillsEnergy()
    {
        PlayerData p = TestSupport.NewPlayer();
        int level = p.Level;
        // Energy is lowered first so the refill on level-up can be seen.
        p.castEnergy(3);
        p.addExperience(99);
        Assert.Equal((level, 99, false), (p.Level, p.Experience, p.m_isLevelUp));
        // 99 plus 5 is 104, which makes one level at 100 and keeps 4.
        p.addExperience(5);
        Assert.Equal((level + 1, 4, p.EnergyMaxNum, true), (p.Level, p.Experience, p.EnergyNum, p.m_isLevelUp));
    }

    [Fact]
    public void GuideFlagsAreSetReadAndCleared()
    {
        PlayerData p = TestSupport.NewPlayer();
        p.setGuideByIndex(1);
        p.setGuideByIndex(3);
        // The ids match the lowest index whose flag is still clear: 2 with flags 1 and 3 set, 1
        // once flag 1 is cleared, and 3 for small flags 1 and 2.
        Assert.Equal((1, 0, 1, 2), (p.getGuideByIndex(1), p.getGuideByIndex(2), p.getGuideByIndex(3), p.getGuideId()));
        p.castGuidByIndex(1);
        Assert.Equal((0, 1), (p.getGuideByIndex(1), p.getGuideId()));
        p.setSmallGuideByIndex(1);
        p.setSmallGuideByIndex(2);
        Assert.Equal((1, 1, 3), (p.getSmallGuideByIndex(1), p.getSmallGuideByIndex(2), p.getSmallGuideId()));
        p.setGuideByIndex(2);                              // a guide step starts the small guide again
        Assert.Equal(1, p.getSmallGuideId());
    }

    [Fact]
    public void DataCheckKeepsEveryValueAndTestMoneyStaysClosed()
    {
        TestSupport.NewPlayer();
        // The energy clock is set 100 s back, written in milliseconds, before the gun timer is
        // started below.
        PlayerData p = EditSave(("energy", "num", 5), ("energy", "time", Tools.currentTimeMillis() - 100000));
        Assert.Equal(2, p.updateGunByMoney(T1, 1, Ammo));
        Assert.Equal(1, p.updateGunByMoney(T1, 1, Ammo));  // still cooling down
        string before = Snapshot(p);
        // Two runs of the data check, with a cool-down still running and the energy clock behind,
        // must leave every value in the snapshot as it was.
        p.shouldInUpdate();
        p.shouldInUpdate();
        Assert.Equal(before, Snapshot(p));
        p.m_isTestAdd = true;
        // TestAddMoney changes nothing even with m_isTestAdd set.
        p.TestAddMoney();
        Assert.Equal(before, Snapshot(p));
    }
}
