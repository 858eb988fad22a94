/*
 * Checks the rules PlayerData keeps for currency, gun purchases and upgrades, energy, level
 * rewards, map regions, kill awards, the seven-day gift, achievements and the save file, each case
 * starting from TestSupport.NewPlayer. Time rules are reached by moving a stored timestamp back
 * with EditSave and going on with the PlayerData it hands back, instead of waiting. Return codes
 * are compared exactly, so the order in which a method tests its refusals is pinned too. Each gun
 * added comes after TestSupport.WaitSaved.
 */
using System;
using Xunit;
using static PlayerDataJobTests;

/// <summary>
/// The rules, branches and refusals the PlayerData jobs rest on, through PlayerData as the game calls it.
/// </summary>
public class PlayerDataRuleTests
{
    [Fact]
    public void CurrencyRefusesZeroNegativeAndMoreThanOwned()
    {
        PlayerData p = TestSupport.NewPlayer();
        // Both balances are kept first, so the final tuple comparison shows that none of the adds
        // and casts here changed either one.
        ulong money = p.Money, coin = p.Coin;
        p.addMoney(0);
        p.addMoney(-5);
        p.addCoin(0);
        p.addCoin(-5);
        Assert.False(p.castMoney(0));
        Assert.False(p.castMoney(-5));
        // The smallest refused overdraw is one more than the whole balance; the int cast relies on
        // the starting balance fitting an int.
        Assert.False(p.castMoney((int)money + 1));
        Assert.False(p.castCoin(0));
        Assert.False(p.castCoin(-5));
        Assert.False(p.castCoin((int)coin + 1));
        Assert.Equal((money, coin), (p.Money, p.Coin));
    }

    [Fact]
    public void BuyingAGunAnswersEachRefusalCodeAndTakesTheExactPrice()
    {
        PlayerData p = TestSupport.NewPlayer();
        // Emptying both balances first means every refusal below is reached with nothing to spend.
        p.castMoney((int)p.Money);
        p.castCoin((int)p.Coin);
        // The Null type and an owned gun give the same code whichever currency pays, so both buy
        // methods run through one loop as delegates.
        foreach (Func<enGunInfoType, int, int> buy in new Func<enGunInfoType, int, int>[] { p.buyGunByMoney, p.buyGunByCoin })
        {
            Assert.Equal(-1, buy(enGunInfoType.Gun_Type_Null, 1));
            Assert.Equal(-2, buy(T1, 1));                  // owned (the shipped profile's gun)
        }
        // With no money at all this still answers -3, not -6, so the currency a gun is sold for is
        // tested before its price.
        Assert.Equal(-3, p.buyGunByMoney(T2, 1));          // sold for coins only
        Assert.Equal(-3, p.buyGunByCoin(T1, 2));           // sold for money only
        Assert.Equal(-6, p.buyGunByMoney(T1, 2));          // too poor
        Assert.Equal(-6, p.buyGunByCoin(T2, 1));
        // The refused purchases added nothing: the slot getPlayerGunStruct(0, 1) reads stays null.
        Assert.Null(p.getPlayerGunStruct(0, 1));

        // Each balance gets exactly one gun's table price, so the (0, 0) at the end shows each
        // purchase took that price and no more.
        p.addMoney(Gun(T1, 2).getNeedMoney());
        p.addCoin(Gun(T2, 1).getNeedCoin());
        TestSupport.WaitSaved();                           // the save thread reads the gun list
        Assert.Equal(1, p.buyGunByMoney(T1, 2));
        TestSupport.WaitSaved();
        Assert.Equal(1, p.buyGunByCoin(T2, 1));
        Assert.Equal((0UL, 0UL), (p.Money, p.Coin));
    }

    [Fact]
    public void UpgradeCoolsDownOrEndsAtOnceUpToTheMaxLevel()
    {
        PlayerData p = TestSupport.NewPlayer();
        Assert.Equal(-2, p.updateGunByMoney(T3, 1, Ammo)); // not owned
        TestSupport.WaitSaved();
        // Owning type 2 makes the next -5 come from the missing thermal upgrade rather than the
        // not-owned -2.
        p.giveGun(T2, 1);
        Assert.Equal(-5, p.updateGunByMoney(T2, 1, EnumUpdateAttribute.Thermal));  // no thermal upgrade for type 2
        Assert.Equal(-5, p.updateGunByCoin(T2, 1, EnumUpdateAttribute.Thermal));
        p.castMoney((int)p.Money);
        p.castCoin((int)p.Coin);
        // The shipped gun is owned and below its max level, so with both balances empty this -6 is
        // the funds refusal.
        Assert.Equal(-6, p.updateGunByMoney(T1, 1, Ammo));
        Assert.Equal(-6, p.updateGunByCoin(T1, 1, Ammo));

        // Enough for every level below; each step still checks the exact deduction.
        p.addMoney(100000);
        p.addCoin(1000);
        PlayerGunStruct gun = p.getPlayerGunStruct(0, 0);
        // Row 0 of this [row, level] table is read as the Ammo upgrade's price, cool-down and
        // damage for each level.
        GunAttributeManage[,] up = Gun(T1, 1).m_gunAttribute;
        float damage = gun.Damage;
        for (int level = 0; level < GunDataManage.GunMaxLevel; level++)
        {
            ulong money = p.Money, coin = p.Coin;
            // Even levels pay in money and odd ones in coins, e.g. level 0 money and level 1
            // coins, so both paths meet each level's own price. A level with a positive cool-down
            // answers 1 and holds its damage back; one without answers 2 and applies it at once.
            bool byCoin = level % 2 == 1, cools = up[0, level].getCdTime() > 0;
            Assert.Equal(cools ? 1 : 2, byCoin ? p.updateGunByCoin(T1, 1, Ammo) : p.updateGunByMoney(T1, 1, Ammo));
            Assert.Equal(byCoin ? (money, coin - (ulong)up[0, level].getNeedCoin()) : (money - (ulong)up[0, level].getNeedMoney(), coin),
                (p.Money, p.Coin));
            if (cools)
            {
                // While cooling, the gun keeps its old damage.
                Assert.Equal(damage, gun.Damage);
                coin = p.Coin;
                int price = p.getCDCoin(T1, 1, Ammo);
                Assert.InRange(price, 1, up[0, level].getCdCoin());     // the whole time left: up to the table's price
                // Hurrying charges the quoted price exactly and ends the cool-down, after which
                // the damage below is applied.
                Assert.Equal(1, p.fastUpdateGunCDTime(T1, 1, Ammo));
                Assert.Equal(coin - (ulong)price, p.Coin);
            }
            // Damage grows as a running sum of each level's table damage, whichever path ended the
            // level.
            damage += up[0, level].getDamage();
            Assert.Equal(damage, gun.Damage);
            Assert.Equal(-3, p.getCDCoin(T1, 1, Ammo));                 // nothing left to hurry
        }
        // After GunMaxLevel upgrades the max check and both upgrade methods answer -3.
        Assert.Equal(-3, p.checkIsMaxLevel(T1, 1, Ammo));
        Assert.Equal(-3, p.updateGunByMoney(T1, 1, Ammo));
        Assert.Equal(-3, p.updateGunByCoin(T1, 1, Ammo));

        // This first Barrel upgrade is not checked; the second must answer 1, starting a cool-down
        // the next calls are refused for.
        p.updateGunByMoney(T1, 1, EnumUpdateAttribute.Barrel);
        Assert.Equal(1, p.updateGunByMoney(T1, 1, EnumUpdateAttribute.Barrel));
        Assert.Equal(-4, p.updateGunByCoin(T1, 1, EnumUpdateAttribute.Barrel));    // still cooling down
        p.castCoin((int)p.Coin);
        Assert.Equal(-4, p.fastUpdateGunCDTime(T1, 1, EnumUpdateAttribute.Barrel));  // no coins to hurry it

        // a cool-down started 30 days ago, still unfinished in the save: hurrying it costs the least
        p = EditSave(("gun", "attr2Time", Tools.currentTimeMillis() - 30L * 24 * 3600 * 1000));
        // The price floors at 1 coin: a cool-down still marked unfinished is quoted rather than
        // answered -3, however long ago it began.
        Assert.Equal(1, p.getCDCoin(T1, 1, EnumUpdateAttribute.Barrel));
    }

    [Fact]
    public void EnergyComesBackOnePointPer600SecondsAway()
    {
        PlayerData p = TestSupport.NewPlayer();
        // Emptying the energy first makes every point below one that came back with time.
        p.castEnergy(p.EnergyNum);
        // away 3 periods and 30.5 s: 3 points back, 9:30 to the next one
        p = EditSave(("energy", "time", Tools.currentTimeMillis() - (3 * 600 + 30) * 1000L - 500));
        // 1830.5 s away is 3 whole periods with 30.5 s over; the 569.5 s left shows as 09:30, so
        // the half second does not take a second off the wait.
        Assert.Equal(3, p.EnergyNum);
        Assert.Equal("09:30", p.getEnergyLeftTime());
        // 100 periods away would give 100 points.
        p = EditSave(("energy", "time", Tools.currentTimeMillis() - 100 * 600 * 1000L));
        Assert.Equal(p.EnergyMaxNum, p.EnergyNum);         // no more than the maximum
        // At the maximum no wait is shown.
        Assert.Equal("00:00", p.getEnergyLeftTime());
        // a point spent this very millisecond is no clock set back: the data check keeps the rest
        p.castEnergy(1);
        p.EnergyTime = Tools.currentTimeMillis();
        p.shouldInUpdate();
        Assert.Equal(p.EnergyMaxNum - 1, p.EnergyNum);
    }

    [Fact]
    public void EachLevelUpPaysThatLevelsReward()
    {
        PlayerData p = TestSupport.NewPlayer();
        // level reached, goods id, number: 2 and 3 coins, 4 target finds, 5 slow times, 6 special bullets, 7 a bomb, later coins
        var rewards = new (int level, int id, int num)[] { (2, 6, 5), (3, 6, 5), (4, 4, 5), (5, 3, 2), (6, 2, 2), (7, 1, 1), (8, 6, 3) };
        foreach (var r in rewards)
        {
            // One point is spent before each level-up so the refill to EnergyMaxNum checked after
            // it is visible.
            p.castEnergy(1);
            // 100 experience is exactly one level here, with Experience back to 0, and AssertPays
            // is given the one goods id and count expected from it.
            AssertPays(p, new[] { (r.id, r.num) }, () => p.addExperience(100));
            Assert.Equal((r.level, 0, p.EnergyMaxNum), (p.Level, p.Experience, p.EnergyNum));
        }
    }

    [Fact]
    public void RegionAdvancesWhenItsMainAndSniperLevelsAreDone()
    {
        PlayerData p = TestSupport.NewPlayer();
        MapRegionItem region = Maps.m_map[0];
        // Every main level of region 1 is won in order, from 1 to the job count.
        for (int level = 1; level <= region.m_mainJob.Length; level++) Win(p, MapType.MainMap, 1, level);
        Assert.Equal(1, p.MapRegion);                      // the sniper levels are still open
        Assert.Equal(-3, p.checkMap(MapType.MainMap, 1));  // the main levels are done
        // Every sniper level but the last: the region must still not move.
        for (int level = 1; level < region.m_snipJob.Length; level++) Win(p, MapType.SnipMap, 1, level);
        Assert.Equal(1, p.MapRegion);
        Win(p, MapType.SnipMap, 1, region.m_snipJob.Length);
        // The last sniper win moves to region 2, sets the main and black-ops progress to 1 and
        // raises the new-map flag.
        Assert.Equal((2, 1, 1, true), (p.MapRegion, p.MapPrimary, p.MapBlackOps, p.m_showNewMap));
    }

    [Fact]
    public void KillAwardsOpenAtTheirLimitsAndATakenOneStaysTaken()
    {
        PlayerData p = TestSupport.NewPlayer();
        KillTaskAwardStruct[] awards = TSingleton<KillTaskAwardManage>.Instance.m_killAward;
        // One kill short of the first limit opens nothing.
        p.addKillTaskToTal(awards[0].getLimitNum() - 1);
        Assert.Equal(0, p.getKillAwardNotGetNum());
        p.addKillTaskToTal(1);                             // just at the first limit
        // 0 is not reached and 1 open; reaching the limit exactly counts.
        Assert.Equal((1, 0, 1), (p.getKillAwardStateById(0), p.getKillAwardStateById(1), p.getKillAwardNotGetNum()));
        Assert.True(p.getKillTaskAward(0));
        p.addKillTaskToTal(awards[awards.Length - 1].getLimitNum());   // past every limit
        // Award 0 reads 2 once taken and keeps it after more kills, while each later award reads
        // 1; with four awards, say, the string is 2111.
        Assert.Equal("2" + new string('1', awards.Length - 1), p.getKillAwardState());
        // The taken award no longer counts as waiting.
        Assert.Equal(awards.Length - 1, p.getKillAwardNotGetNum());
    }

    [Fact]
    public void SevenDayCountsEveryDayAwayAndEndsAfterTheSeventh()
    {
        TestSupport.NewPlayer();                           // day 1
        // Moving randTime back three days makes today day 4.
        PlayerData p = EditSave(("dailyJob", "randTime", Days(-3)));
        Assert.Equal(4, p.getSevenDay());
        AssertPays(p, DayGoods(4), () => Assert.True(p.getSevenDayGoods()));
        // Only the fourth of the seven digits turns to 1; days 1 to 3, passed away from the game,
        // count toward the day but stay unclaimed.
        Assert.Equal("0001000", p.getSevenDayState());

        p = EditSave(("dailyJob", "randTime", Days(-4)));   // day 8
        // A stock snapshot before the refused claim shows nothing is paid after the seventh day.
        long[] stock = Stock(p);
        Assert.False(p.canGetSevenDay());
        Assert.False(p.getSevenDayGoods());
        Assert.Equal(stock, Stock(p));
    }

    [Fact]
    public void AchievementIsMarkedOnlyAtItsValueAndNotReopenedOnceTaken()
    {
        PlayerData p = TestSupport.NewPlayer();
        AchievementItem[] all = TSingleton<AchievementManage>.Instance.m_achievement;
        // The first achievement whose target is above 1, so target - 1 is a nonzero total still
        // short of it.
        int id = Array.FindIndex(all, a => a.getValue() > 1);
        // The total counter is addressed by type - 1.
        p.addPlayerTotal(all[id].type - 1, all[id].getValue() - 1);
        p.checkAchievement();
        long[] stock = Stock(p);
        p.getAchievement(id);                              // not reached: nothing paid
        // 0 is not reached, 1 reached, 2 taken.
        Assert.Equal(0, p.getAchievementType(id));
        Assert.Equal(stock, Stock(p));
        p.addPlayerTotal(all[id].type - 1, 1);
        p.checkAchievement();
        Assert.Equal(1, p.getAchievementType(id));
        p.getAchievement(id);
        p.checkAchievement();
        // checkAchievement after the claim does not put a taken achievement back to reached.
        Assert.Equal(2, p.getAchievementType(id));
    }

    [Fact]
    public void SaveAndLoadKeepEveryValue()
    {
        // Fields across the save are moved off their defaults first, through the calls the game
        // uses, so a value dropped or swapped between save and load changes the snapshot.
        PlayerData p = TestSupport.NewPlayer();
        p.addMoney(1234);
        p.addCoin(56);
        p.addRMB(5);
        p.addBombNum(1);
        p.addTargetFind(2);
        p.addSlowTime(3);
        p.addSpecilalBullet(4);
        p.addEnergyMedic(5);
        Win(p, MapType.KillMap, 1, 1);
        Win(p, MapType.MainMap, 1, 1);
        Win(p, MapType.SnipMap, 1, 1);
        Win(p, MapType.MoneyMap, 1, 1);                    // level 2 through the experience
        p.addKillTaskToTal(Maps.m_killJob[1].getKillTaskShowNum());   // kill level 2, first award open
        // One kill past the shown number.
        p.addKillTaskToTal(1);
        Win(p, MapType.KillMap, 1, 2);
        p.castEnergy(2);
        TestSupport.WaitSaved();
        p.buyGunByMoney(T1, 2);
        p.equipGun(T1, 2, 1);
        p.updateGunByMoney(T1, 2, Ammo);
        p.updateGunByMoney(T1, 2, Ammo);                   // cooling down
        p.addPlayerTotal(0, 1);
        p.checkAchievement();
        p.getAchievement(0);
        p.castEnterDailyNum();
        p.getSevenDayGoods();
        p.setGuideByIndex(2);
        p.getLiBao(1);
        // Reload reads the save back, and its snapshot text must match the one taken before.
        string saved = Snapshot(p);
        Assert.Equal(saved, Snapshot(TestSupport.Reload()));
    }

    // A save that fails to read halfway is not written over with what was read of it.
    [Fact]
    public void ASaveThatFailsToReadIsNotWrittenOver()
    {
        TestSupport.NewPlayer().addMoney(1234);
        // The non-numeric level value makes the read of this save fail partway.
        PlayerData p = EditSave(("level", "value", "x"));
        // The file as it stands after the bad edit.
        string save = System.IO.File.ReadAllText(SavePath());
        // A change followed by a finished save wait still leaves the file as it was.
        p.addMoney(1);
        TestSupport.WaitSaved();
        Assert.Equal(save, System.IO.File.ReadAllText(SavePath()));
    }
}
