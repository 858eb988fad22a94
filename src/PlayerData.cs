/*
 * Holds one player's whole progress in a lazily created singleton: currencies, level, energy, map
 * progress, owned and equipped guns, consumable items, unlock flags, achievements, and daily and
 * seven-day state. getMac must run first, because the device ID it sets is passed to FileManage
 * and used for the analytics account. loadData then parses the XML save, fills every field,
 * credits energy regained while away and rolls a new daily gun once a new day has begun. Numbers
 * are kept in memory shifted by a random offset behind per-value locks, and counters held as
 * strings pass through DESC_.EncryptStaticData and the Tools decode helpers. Almost every mutating
 * method ends in SaveDataThread, which runs savePlayerData on a background thread and folds
 * requests made during a running save into one follow-up save.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Xml;
using UnityEngine;

/// <summary>
/// All state lives in this single instance. Each offset-stored value locks its own object, and
/// m_thread and m_saveCount share m_lockThread with the save thread.
/// </summary>
public class PlayerData
{
    /// <summary>
    /// Seconds per regenerated energy point. energyUpdate and getEnergyLeftTime multiply it by 1000
    /// to compare it with millisecond timestamps, so 600 means one point every ten minutes.
    /// loadData stores it through setEnergyNumAddTime before the energy block reads it.
    /// </summary>
    private const int energyTimeAdd = 600;
    public delegate void RMBCallBack();
    /// <summary>
    /// Invoked once at the end of buySuccess and then set back to null, so a caller must register
    /// again for each purchase it wants to hear about.
    /// </summary>
    public RMBCallBack m_rmbCallBack = null;
    public GameScene m_playerInScene = null;
    /// <summary>
    /// Backing field for the lazily created singleton returned by Instance.
    /// </summary>
    private static PlayerData mInstance = null;
    /// <summary>
    /// The save thread in flight. savePlayerData sets it back to null under m_lockThread once the
    /// file has been written, which lets the next request create a fresh thread.
    /// </summary>
    private Thread m_thread = null;
    /// <summary>
    /// Counts save requests that arrive while a save is running. Any nonzero count turns into
    /// exactly one extra save, so five requests during one write still cause only one more write.
    /// </summary>
    private int m_saveCount = 0;
    //用于随机计量消耗的量
    private System.Random m_rand = new System.Random();
    /// <summary>
    /// Minutes, then seconds. D2 pads the int minutes and the custom 00 format rounds the float
    /// seconds to two digits, so 475 seconds prints as 07:55.
    /// </summary>
    private string m_timeFormat = "{0:D2}:{1:00}";
    //数据是否加载成功
    public bool m_loadDataSuc = true;
    /// <summary>
    /// The instance is created on first access with no locking, so that first access should come
    /// from a single thread.
    /// </summary>
    public static PlayerData Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new PlayerData();
            }

            return mInstance;
        }
    }

    //平台账户
    string m_userMac;

    /// <summary>
    /// Written only by getMac and null until then. loadData and savePlayerData pass it to
    /// FileManage together with the file name.
    /// </summary>
    public string UserMac
    {
        get { return m_userMac; }
    }
    int m_phoneType;
    /// <summary>
    /// Picks which billing-code getter RMBBuyGoods uses: 1, 2 or 3. Any other value leaves the code
    /// unset, and buyGoods is still called.
    /// </summary>
    public int PhoneType
    {
        set { m_phoneType = value; }
        get { return m_phoneType; }
    }

    /// <summary>
    /// 切换默认移动渠道
    /// 1:移动（默认）
    /// 2:联通
    /// 3:电信
    /// </summary>
    int m_sitchYD = 1;
    public int SwitchYD
    {
        get { return m_sitchYD; }
    }

    /// <summary>
    /// Written by RMBBuyGoods just before it calls the Java buyGoods method, together with
    /// m_buyCodeId. Nothing else in this class writes them.
    /// </summary>
    string m_buyCode;
    public string BuyCode
    {
        get
        {
            return m_buyCode;
        }
    }
    int m_buyCodeId = 0;
    public int BuyCodeId
    {
        get
        {
            return m_buyCodeId;
        }
    }

    /// <summary>
    /// Type, 1-based region and 1-based level of the map last started through startGame. The
    /// map-info getters, mapSuc and mapFail all index the map tables with these values, so
    /// startGame must have succeeded before any of them run.
    /// </summary>
    private int m_mapType = 0;
    private int m_mapReg = 0;
    private int m_mapLevel = 0;

    /// <summary>
    /// Several of these UI flags are raised here. mapSuc sets m_showNewMap when the region changes,
    /// buyMoneyTask sets m_showNewTask, and mapFail sets the use-goods prompt and the gift-pack
    /// prompt, with m_liBaoId naming the pack to offer.
    /// </summary>
    public bool m_showNewMap = false;
    public bool m_updateGun = false;
    public bool m_showNewTask = false;
    public bool m_showUseGoodsAlert = false;
    public bool m_showLibao = false;
    public int m_liBaoId = 0;
    public bool m_showDailyBuy = false;
    /// <summary>
    /// Failures since the last success. mapFail raises m_showUseGoodsAlert at the second one and
    /// restarts the count, and mapSuc resets it to zero.
    /// </summary>
    private int m_failNumToalert = 0;
    /// <summary>
    /// Incremented by each successful startGame. It is reset by mapSuc and by the second-failure
    /// branch of mapFail.
    /// </summary>
    private int m_showAlertPlayNum = 0;

    /// <summary>
    /// -1失败
    /// 1 胜利
    /// </summary>
    public int m_gameOverType = 0;
    /// <summary>
    /// 0为点击升级
    /// 1为点击枪
    /// </summary>
    public int m_updateGunType = 0;
    public int m_updateGunId = 0;

    //最后登录时间
    private long m_startTime = 0;
    private long m_endTime = 0;
    //金币
    public ulong m_money = 0;
    //偏移量
    private int m_moneyOffset = 0;

    private ulong m_moneyFake = 0;
    //银币
    private ulong m_coin = 0;
    //偏移量
    private int m_coinOffset = 0;

    private ulong m_coinFake = 0;
    private int m_level = 0;
    //偏移量
    private int m_levelOffset = 0;

    private int m_levelFake = 0;
    private int m_experience = 0;
    //偏移量
    private int m_experienceOffset = 0;

    private int m_experienceFake = 0;

    public bool m_isLevelUp = false;

    //地图区域
    private int m_mapRegion = 0;
    //偏移量
    private int m_mapRegionOffset = 0;

    private int m_mapRegionFake = 0;
    //主要任务
    private int m_mapPrimary = 0;
    //偏移量
    private int m_mapPrimaryOffset = 0;

    private int m_mapPrimaryFake = 0;
    //黑色行动模式
    private int m_mapBlackOps = 0;
    //偏移量
    private int m_mapBlackOpsOffset = 0;

    private int m_mapBlackOpsFake = 0;
    //每日任务
    private int m_mapDailyChallenge = 0;
    private int m_mapDailyChallengeOffset = 0;

    private int m_mapDailyChallengeFake = 0;
    //今日可进入每日任务次数
    private string m_enterDailyNum = string.Empty;
    //每日试枪，枪械类型type=1/2/3   1/2/3/4
    private string m_dailyGunType = string.Empty;
    //每日试枪，枪械类型ID 具体枪械
    private string m_dailyGunId = string.Empty;
    //每日刷新，枪械的时间
    private string m_dailyRandTime = string.Empty;
    //七日天数
    private string m_sevenDay = string.Empty;
    /// <summary>
    /// Holds the result of canGetSevenDay at the end of loadData. getSevenDayGoods clears it after
    /// a reward has been taken.
    /// </summary>
    public bool m_alertSevenDay = false;
    //七日每天的领取状态
    //字符串一位代表一天，0未领取，1已领取
    private string m_sevenDayState = string.Empty;

    //猎杀目标
    private int m_mapZhongjiChallenge = 0;
    //偏移量
    private int m_mapZhongjiChallengeOffset = 0;

    private int m_mapZhongjiChallengeFake = 0;
    //猎杀目标完成数量
    private string m_killTaskTotal = string.Empty;
    //0000000  第一个档表示第一段奖励
    //0 表示可以领取状态  1表示不可领取  2表示已经领取
    public string m_killAwardState = string.Empty;
    /// <summary>
    /// 上次完成关卡后积累的数量
    /// 如果这次的关卡失败则上次的数量要保存下来
    /// 如果这次的关卡胜利了则上次关卡完成数量如果超过下一个关卡的最大值则要保存剩料部分
    /// 保证等级为7是可以继续累计
    /// </summary>
    private string m_lastLevelNum = string.Empty;
    /// <summary>
    /// 0未完成
    /// 1已完成
    /// </summary>
    private string m_levelFinish = string.Empty;



    //出关火战斗次数
    private int m_fightMapNum = 0;
    //偏移量
    private int m_fightMapNumOffset = 0;

    //体力恢复时间
    private long m_energyTime = 0;
    //当前体力
    private int m_energyNum = 0;
    //偏移量
    private int m_energyNumOffset = 0;

    private int m_energyNumFake = 0;
    //体力上限
    private int m_energyMaxNum = 0;
    //偏移量
    private int m_energyMaxNumOffset = 0;

    private int m_energyMaxNumFake = 0;
    //枪械数量ID
    private int m_gunNum = 0;
    //道具      体力药膏
    private string m_bombNum = string.Empty;
    /// <summary>
    /// Item counts are held as encoded text. The set, add and cast methods of each item decode the
    /// number, change it and encode the whole value again.
    /// </summary>
    private string m_targetFind = string.Empty;
    private string m_slowTime = string.Empty;
    private string m_specialBullet = string.Empty;

    private string m_energyMedic = string.Empty;


    // 0000结构0123为引导 456为非小型新手指引
    private string m_smallGuide = string.Empty;
    //是否为新手
    private int m_boolGuide = 0;
    //新手指引用到的变量  第一位表示进入关卡提示  第二位为目标指引 第三位为时间凝聚  第四位为狙击介绍  第五位为道具栏使用 第六位为商店
    private string m_guide = string.Empty;
    //玩家RMB充值数量
    private string m_RMB = string.Empty;

    //解锁信息
    //000100 6位每一位代表一个解锁信息  从左到右   0   1   2   3   4   5
    //                                           飞卡  驱魔  市区  沙漠  夜袭   追逃     
    private string m_lockInfo = string.Empty;
    //********
    //每人最初可以拥有10个体力值
    //每隔固定的时间会新增一个体力
    private string m_eneryNumAddTime = string.Empty;
    //当前购买礼包的ID  用来给用户验证是否购买成功
    //这里为了防止客户端修改数据，进行验证，只有购买成功之后才能设置该值
    public bool m_isBuyLiBao = false;
    //是否购买成功
    public bool m_isBuyPropSuccess = false;
    //用于立即使用道具  购买成功后使用该道具
    public int m_isBuyPropId = 0;
    //失败后赠送礼包的概率
    private int m_LiBaoPercent = 100;
    //是否配置测试金币
    public bool m_isTestAdd = false;

    /// <summary>
    /// One lock object per offset-stored value, so reading or writing one value never waits on
    /// another. Each lock also keeps a value and its offset consistent with each other.
    /// </summary>
    private object m_moneyObj = new object();
    private object m_coinObj = new object();
    private object m_levelObj = new object();
    private object m_experienceObj = new object();
    private object m_mapRegionObj = new object();
    private object m_mapPrimaryObj = new object();
    private object m_mapBlackOpsObj = new object();
    private object m_mapDailyChallengeObj = new object();
    private object m_mapZhongjiChallengeObj = new object();
    private object m_fightMapNumObj = new object();
    private object m_energyNumObj = new object();
    private object m_energyMaxNumObj = new object();

    //玩家拥有的枪  按枪类型分组
    private Dictionary<int, PlayerGunStruct>[] m_playerGuns = new Dictionary<int, PlayerGunStruct>[3];
    //装备的枪  1为主枪，2为副枪
    private PlayerGunStruct[] m_playerEquipGun = new PlayerGunStruct[3];

    public string m_orderId = string.Empty;

    /// <summary>
    /// When the file has a startTime element, loadData raises an older value up to the load moment.
    /// After a load it is therefore never earlier than that moment.
    /// </summary>
    public long StartTime
    {
        get { return m_startTime; }
        set { m_startTime = value; }
    }

    /// <summary>
    /// savePlayerData writes the later of this value and the current time as endTime, so the saved
    /// end time never moves backwards.
    /// </summary>
    public long EndTime
    {
        get { return m_endTime; }
        set { m_endTime = value; }
    }

    /// <summary>
    /// The setter stores value plus a random offset in -1000..999, and the getter subtracts the
    /// offset again under m_moneyObj. A negative offset cast to ulong wraps around, and the
    /// getter's subtraction wraps back the same way in unchecked arithmetic, so the round trip
    /// returns the value that was set: 500 stored with offset -3 reads back as 500.
    /// </summary>
    public ulong Money
    {
        get
        {
            lock (m_moneyObj)
            {
                return m_money - (ulong)m_moneyOffset;
            }
        }
        set
        {
            if (value >= 0)
            {
                m_moneyFake = value;
                lock (m_moneyObj)
                {
                    m_moneyOffset = m_rand.Next(-1000, 1000);
                    m_money = m_moneyFake + (ulong)m_moneyOffset;
                }
            }
        }
    }

    /// <summary>
    /// Same offset scheme as Money, guarded by m_coinObj.
    /// </summary>
    public ulong Coin
    {
        get
        {
            lock (m_coinObj)
            {
                return m_coin - (ulong)m_coinOffset;
            }
        }
        set
        {
            if (value >= 0)
            {
                m_coinFake = value;
                lock (m_coinObj)
                {
                    m_coinOffset = m_rand.Next(-1000, 1000);
                    m_coin = m_coinFake + (ulong)m_coinOffset;
                }
            }
        }
    }

    /// <summary>
    /// Same offset scheme with int arithmetic. A negative value is dropped and the old level is
    /// kept.
    /// </summary>
    public int Level
    {
        get
        {
            lock (m_levelObj)
            {
                return m_level - m_levelOffset;
            }
        }
        set
        {
            if (value >= 0)
            {
                m_levelFake = value;
                lock (m_levelObj)
                {
                    m_levelOffset = m_rand.Next(-1000, 1000);
                    m_level = m_levelFake + m_levelOffset;
                }
            }
        }
    }

    /// <summary>
    /// Same scheme as Level. Negative values are dropped, so subtracting below zero leaves the old
    /// experience in place.
    /// </summary>
    public int Experience
    {
        get
        {
            lock (m_experienceObj)
            {
                return m_experience - m_experienceOffset;
            }
        }
        set
        {
            if (value >= 0)
            {
                m_experienceFake = value;
                lock (m_experienceObj)
                {
                    m_experienceOffset = m_rand.Next(-1000, 1000);
                    m_experience = m_experienceFake + m_experienceOffset;
                }
            }
        }
    }

    /// <summary>
    /// Unlike Money, zero is rejected too (value &gt; 0), so assigning 0 leaves the old region in
    /// place. The map tables are indexed with MapRegion - 1.
    /// </summary>
    public int MapRegion
    {
        get
        {
            lock (m_mapRegionObj)
            {
                return m_mapRegion - m_mapRegionOffset;
            }
        }
        set
        {
            if (value > 0)
            {
                m_mapRegionFake = value;
                lock (m_mapRegionObj)
                {
                    m_mapRegionOffset = m_rand.Next(-1000, 1000);
                    m_mapRegion = m_mapRegionFake + m_mapRegionOffset;
                }
            }
        }
    }

    /// <summary>
    /// Current 1-based main-mission level in the current region. mapSuc increments it and resets it
    /// to 1 when the region advances. Zero and negative values are dropped.
    /// </summary>
    public int MapPrimary
    {
        get
        {
            lock (m_mapPrimaryObj)
            {
                return m_mapPrimary - m_mapPrimaryOffset;
            }
        }
        set
        {
            if (value > 0)
            {
                m_mapPrimaryFake = value;
                lock (m_mapPrimaryObj)
                {
                    m_mapPrimaryOffset = m_rand.Next(-1000, 1000);
                    m_mapPrimary = m_mapPrimaryFake + m_mapPrimaryOffset;
                }
            }
        }
    }

    /// <summary>
    /// Current 1-based sniper level in the current region. mapSuc increments it on each sniper win
    /// and resets it to 1 with the region.
    /// </summary>
    public int MapBlackOps
    {
        get
        {
            lock (m_mapBlackOpsObj)
            {
                return m_mapBlackOps - m_mapBlackOpsOffset;
            }
        }
        set
        {
            if (value > 0)
            {
                m_mapBlackOpsFake = value;
                lock (m_mapBlackOpsObj)
                {
                    m_mapBlackOpsOffset = m_rand.Next(-1000, 1000);
                    m_mapBlackOps = m_mapBlackOpsFake + m_mapBlackOpsOffset;
                }
            }
        }
    }

    /// <summary>
    /// 1-based daily challenge level. randDailyGun derives it from the daily gun type, and
    /// getStartGameLevel reports it for daily maps.
    /// </summary>
    public int MapDailyChallenge
    {
        get
        {
            lock (m_mapDailyChallengeObj)
            {
                return m_mapDailyChallenge - m_mapDailyChallengeOffset;
            }
        }
        set
        {
            if (value > 0)
            {
                m_mapDailyChallengeFake = value;
                lock (m_mapDailyChallengeObj)
                {
                    m_mapDailyChallengeOffset = m_rand.Next(-1000, 1000);
                    m_mapDailyChallenge = m_mapDailyChallengeFake + m_mapDailyChallengeOffset;
                }
            }
        }
    }

    /// <summary>
    /// Accepts zero, unlike the map progress counters, and uses the same random offset.
    /// </summary>
    public int FightMapNum
    {
        get
        {
            lock (m_fightMapNumObj)
            {
                return m_fightMapNum - m_fightMapNumOffset;
            }
        }
        set
        {
            if (value >= 0)
            {
                lock (m_fightMapNumObj)
                {
                    m_fightMapNumOffset = m_rand.Next(-1000, 1000);
                    m_fightMapNum = m_fightMapNumOffset + value;
                }
            }
        }
    }

    /// <summary>
    /// Millisecond timestamp from which the current regeneration interval is counted. energyUpdate
    /// advances it by whole intervals, and it is reset to now whenever the bar becomes or stays
    /// full.
    /// </summary>
    public long EnergyTime
    {
        get { return m_energyTime; }
        set { m_energyTime = value; }
    }

    /// <summary>
    /// Values below zero or above EnergyMaxNum are silently dropped and the old count stays, so
    /// EnergyMaxNum must be set before EnergyNum. loadData sets the maximum first.
    /// </summary>
    public int EnergyNum
    {
        get
        {
            lock (m_energyNumObj)
            {
                return m_energyNum - m_energyNumOffset;
            }
        }
        set
        {
            if (value >= 0 && value <= EnergyMaxNum)
            {
                m_energyNumFake = value;
                lock (m_energyNumObj)
                {
                    m_energyNumOffset = m_rand.Next(-1000, 1000);
                    m_energyNum = m_energyNumFake + m_energyNumOffset;
                }
            }
        }
    }

    /// <summary>
    /// Lowering the maximum does not clamp EnergyNum right away. energyUpdate clamps on its next
    /// run, when the stored count is at or above the new maximum.
    /// </summary>
    public int EnergyMaxNum
    {
        get
        {
            lock (m_energyMaxNumObj)
            {
                return m_energyMaxNum - m_energyMaxNumOffset;
            }
        }
        set
        {
            if (value >= 0)
            {
                m_energyMaxNumFake = value;
                lock (m_energyMaxNumObj)
                {
                    m_energyMaxNumOffset = m_rand.Next(-1000, 1000);
                    m_energyMaxNum = m_energyMaxNumFake + m_energyMaxNumOffset;
                }
            }
        }
    }

    /// <summary>
    /// Loaded from the gunNum attribute of the guns element. savePlayerData writes the number of
    /// gun elements it actually produces, not this field.
    /// </summary>
    public int GunNum
    {
        get { return m_gunNum; }
        set { m_gunNum = value; }
    }

    //获取设备的ID
    public void getMac()
    {
        try
        {
            // Uses Unity's Java bridge to reach the current Android activity and call its
            // getDeviceId method. Off Android, or when the call throws, the catch below applies.
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            m_userMac = jo.Call<string>("getDeviceId");
            // If the Java call returns null, Replace throws and the fixed fallback ID below is
            // used instead.
            m_userMac = m_userMac.Replace("-", string.Empty);
        }
        catch (System.Exception)
        {
            // Every failure maps to the same fixed ID, so all such devices pass the same ID to
            // FileManage and to the analytics account.
            m_userMac = "AB1284CDEF";
        }
        // addExperience reports new levels to the account created here, so getMac must run before
        // any experience is added.
        account = TDGAAccount.SetAccount(m_userMac);
    }


    public TDGAAccount account = null;

    //加载用户信息 进行逻辑处理 
    public void loadData()
    {

        // Current time in milliseconds. The stored start and end times are raised to it.
        long lastTime = Tools.currentTimeMillis();
        // Local wall-clock time, used for the new-day test and the seven-day count below.
        DateTime nowTime = System.DateTime.Now;
        // m_userMac goes into the file lookup, so getMac must already have run when loadData is
        // called.
        XmlDocument xml = FileManage.GetUserFile(StringManage.str_file_userInfo,
            m_userMac);
        XmlElement mns = xml.DocumentElement;

        // The three owned-gun dictionaries are created here and nowhere else, so every gun method
        // depends on loadData having run. They are replaced before the try, so even a failed load
        // leaves three empty dictionaries.
        for (int i = 0; i < 3; i++)
        {
            m_playerGuns[i] = new Dictionary<int, PlayerGunStruct>();

        }

        // Any parse error lands in the catch at the end; int.Parse throws on the empty string that
        // GetAttribute returns for a missing attribute. Fields already read keep their new values,
        // later ones keep their old values, and m_loadDataSuc turns false, which blocks every
        // later save.
        try
        {
            // Stored before the energy block, because energyUpdate divides elapsed time by this
            // interval.
            setEnergyNumAddTime(energyTimeAdd);

            //账户初始化
            XmlNodeList xnl_startTime = mns.GetElementsByTagName("startTime");
            // Like every lookup below, the element is used only when exactly one exists. Here
            // there is no fallback, so with zero or several elements StartTime keeps its previous
            // value.
            if (xnl_startTime != null && xnl_startTime.Count == 1)
            {
                StartTime = Int64.Parse(xnl_startTime[0].InnerText);
                if (StartTime < lastTime)
                {
                    StartTime = lastTime;
                }
            }
            xnl_startTime = mns.GetElementsByTagName("endTime");
            if (xnl_startTime != null && xnl_startTime.Count == 1)
            {
                EndTime = Int64.Parse(xnl_startTime[0].InnerText);
                if (EndTime < lastTime)
                {
                    EndTime = lastTime;
                }
            }


            //账户金钱
            XmlNodeList xnl_money = mns.GetElementsByTagName("money");
            if (xnl_money != null && xnl_money.Count == 1)
            {

                Money = ulong.Parse(xnl_money[0].InnerText);
            }
            else
            {
                Money = 0;
            }

            //账户钻石
            XmlNodeList xnl_coin = mns.GetElementsByTagName("coin");
            if (xnl_coin != null && xnl_coin.Count == 1)
            {
                Coin = ulong.Parse(xnl_coin[0].InnerText);
            }
            else
            {
                Coin = 0;
            }

            //体力药膏
            XmlNodeList xnl_energy_medic = mns.GetElementsByTagName("energyMedic");
            if (xnl_energy_medic != null && xnl_energy_medic.Count == 1)
            {
                setEnergyMedic(xnl_energy_medic[0].InnerText);
            }
            else
            {
                setEnergyMedic("0");
            }

            //RMB
            XmlNodeList xnl_rmb = mns.GetElementsByTagName("RMB");
            if (xnl_rmb != null && xnl_rmb.Count == 1)
            {
                // setRMB turns non-numeric text and negative numbers into 0, so a damaged RMB
                // value does not abort the load.
                setRMB(xnl_rmb[0].InnerText);
            }
            else
            {
                setRMB("0");
            }

            //新手指引
            XmlNodeList xnl_guide = mns.GetElementsByTagName("guide");
            if (xnl_guide != null && xnl_guide.Count == 1)
            {
                setGuide(xnl_guide[0].InnerText);
            }
            else
            {
                setGuide("0");
            }


            XmlNodeList xnl_newguide = mns.GetElementsByTagName("newGuide");
            if (xnl_newguide != null && xnl_newguide.Count == 1)
            {
                // BoolGuide is a plain int property, outside both the offset scheme and the text
                // encoding.
                BoolGuide = int.Parse(xnl_newguide[0].InnerText);
            }
            else
            {
                BoolGuide = 0;

            }
            //小型新手指引用0
            setSmallGuide("0");

            XmlNodeList xnl_targetFind = mns.GetElementsByTagName("targetFind");
            if (xnl_targetFind != null && xnl_targetFind.Count == 1)
            {
                setTargetFind(xnl_targetFind[0].InnerText);
            }
            else
            {
                setTargetFind("0");

            }

            XmlNodeList xnl_bombNum = mns.GetElementsByTagName("bombNum");
            if (xnl_bombNum != null && xnl_bombNum.Count == 1)
            {
                setBombNum(xnl_bombNum[0].InnerText);
            }
            else
            {
                setBombNum("0");
            }

            XmlNodeList xnl_slowTime = mns.GetElementsByTagName("slowTime");
            if (xnl_slowTime != null && xnl_slowTime.Count == 1)
            {
                setSlowTime(xnl_slowTime[0].InnerText);
            }
            else
            {
                setSlowTime("0");
            }

            XmlNodeList xnl_specialBullet = mns.GetElementsByTagName("specialBullet");
            if (xnl_specialBullet != null && xnl_specialBullet.Count == 1)
            {
                setSpecilalBullet(xnl_specialBullet[0].InnerText);
            }
            else
            {
                setSpecilalBullet("0");
            }


            //解锁信息
            XmlNodeList xnl_lock = mns.GetElementsByTagName("lockInfo");
            if (xnl_lock != null && xnl_lock.Count == 1)
            {
                // Only the info attribute is read. The element's text is ignored.
                string info = ((XmlElement)xnl_lock[0]).GetAttribute("info");
                if (!string.IsNullOrEmpty(info))
                {
                    // A short value gets three zero flags appended, so a stored 001 becomes
                    // 001000.
                    if (info.Length < 6)
                    {
                        info += "000";
                    }
                }
                else
                {
                    // An empty attribute and a missing element both become 001000. Its third flag
                    // is set, so getLockInfo(3) returns 1 and money maps start open.
                    info = "001000";
                }
                setLock(info);
            }
            else
            {
                setLock("001000");
            }

            //天数
            XmlNodeList xnl_sevenDay = mns.GetElementsByTagName("sevenDay");
            if (xnl_sevenDay != null && xnl_sevenDay.Count == 1)
            {
                XmlElement xel = ((XmlElement)xnl_sevenDay[0]);
                setSevenDay(xel.GetAttribute("day"));
                setSevenDayState(xel.GetAttribute("state"));
            }
            else
            {
                // Defaults are day 0, which the new-day branch below turns into 1, and seven
                // unclaimed days.
                setSevenDay("0");
                setSevenDayState("0000000");
            }


            //账户体力
            XmlNodeList xnl_energy = mns.GetElementsByTagName("energy");
            if (xnl_energy != null && xnl_energy.Count == 1)
            {
                // maxNum, time and num must all be numbers. A missing attribute throws and ends
                // the load.
                XmlElement xel = ((XmlElement)xnl_energy[0]);
                string time = xel.GetAttribute("time");
                string num = xel.GetAttribute("num");
                int maxNum = int.Parse(xel.GetAttribute("maxNum"));

                //修正
                long _time = long.Parse(time);

                int _num = int.Parse(num);
                // The stored maximum is accepted only in 1..19. Anything else becomes 10.
                if (maxNum > 0 && maxNum < 20)
                {
                    EnergyMaxNum = maxNum;
                }
                else
                {
                    EnergyMaxNum = 10;
                }
                // The count is clamped to the maximum before assignment, because the EnergyNum
                // setter would otherwise drop it and keep the old value.
                if (_num > EnergyMaxNum)
                {
                    EnergyNum = EnergyMaxNum;
                }
                else
                {
                    EnergyNum = _num;
                }

                // EnergyTime must be set before energyUpdate, which credits the points regained
                // since then. With 3 stored, a 600-second interval and 1,500 seconds away, energy
                // becomes 5.
                EnergyTime = _time;
                energyUpdate();
            }
            else
            {

                // Without an energy element only the count is set. EnergyMaxNum keeps its current
                // value and EnergyTime is not touched.
                EnergyNum = 0;
            }
            //账户等级和经验
            XmlNodeList xnl_level = mns.GetElementsByTagName("level");
            if (xnl_level != null && xnl_level.Count == 1)
            {
                XmlElement xel = ((XmlElement)xnl_level[0]);
                Level = int.Parse(xel.GetAttribute("value"));
                Experience = int.Parse(xel.GetAttribute("experience"));
            }
            else
            {

                Level = 1;
                Experience = 0;
            }

            XmlNodeList xnl_moneyJob = mns.GetElementsByTagName("moneyJob");
            if (xnl_moneyJob != null && xnl_moneyJob.Count == 1)
            {
                XmlElement xel = ((XmlElement)xnl_moneyJob[0]);
                // Slots 1..5 take attributes level_1..level_5. savePlayerData writes
                // getMoneyMap(i) - 1, which is exactly the stored value, so a round trip leaves
                // the values unchanged.
                for (int i = 0; i < m_MoneyMap.Length; i++)
                {
                    setMoneyMap(i + 1, xel.GetAttribute("level_" + (i + 1)));
                }
            }
            else
            {

                for (int i = 0; i < m_MoneyMap.Length; i++)
                {
                    setMoneyMap(i + 1, "0");
                }
            }

            //赏金猎杀目标
            XmlNodeList xnl_zhongJiJob = mns.GetElementsByTagName("zhongjiJob");
            if (xnl_zhongJiJob != null && xnl_zhongJiJob.Count == 1)
            {
                XmlElement xel = ((XmlElement)xnl_zhongJiJob[0]);
                MapZhongjiChallenge = int.Parse(xel.GetAttribute("level"));
                setKillTaskTotal(xel.GetAttribute("totalNum"));
                setKillAwardState(xel.GetAttribute("awardGet"));
                setLastLevelNum(xel.GetAttribute("lastLevelNum"));
                setLevelFinish(xel.GetAttribute("levelFinish"));
            }
            else
            {
                // Only the level is defaulted. The kill total, award state, per-level count and
                // finish flag keep whatever they held before.
                MapZhongjiChallenge = 1;
            }


            //玩家游戏的基础数据
            XmlNodeList xnl_map = mns.GetElementsByTagName("map");
            // region and fightNum are attributes of map, while mainJob and snipJob are child
            // elements, and only the first of each is read. A missing child leaves a null element,
            // and GetAttribute then throws.
            if (xnl_map != null && xnl_map.Count == 1)
            {
                XmlElement xel_map = (XmlElement)xnl_map[0];
                //region 区域
                MapRegion = int.Parse(xel_map.GetAttribute("region"));
                //fightNum 战斗次数用于出关火提示
                FightMapNum = int.Parse(xel_map.GetAttribute("fightNum"));

                //主要任务--------------------------------------
                XmlNodeList xnl_mainJob = xel_map.GetElementsByTagName("mainJob");
                MapPrimary = int.Parse(((XmlElement)xnl_mainJob[0]).GetAttribute("level"));
                //黑色任动模式-----------------------------------------
                XmlNodeList xnl_snipJob = xel_map.GetElementsByTagName("snipJob");
                MapBlackOps = int.Parse(((XmlElement)xnl_snipJob[0]).GetAttribute("level"));

            }
            else
            {

                // A file without a map element starts every progress counter at 1 and the fight
                // counter at 0.
                MapRegion = 1;
                MapPrimary = 1;
                MapBlackOps = 1;
                MapDailyChallenge = 1;
                FightMapNum = 0;

            }

            //读取枪械信息
            XmlNodeList xnl_guns = mns.GetElementsByTagName("guns");
            if (xnl_guns != null && xnl_guns.Count == 1)
            {
                XmlElement xel = ((XmlElement)xnl_guns[0]);
                GunNum = int.Parse(xel.GetAttribute("gunNum"));
            }


            // Matches gun elements anywhere below the root, not only inside guns.
            XmlNodeList xnl_gun = mns.GetElementsByTagName("gun");

            foreach (XmlNode xnl_gunNode in xnl_gun)
            {
                XmlElement xel = ((XmlElement)xnl_gunNode);
                // The attribute name gunTtpe is the same one savePlayerData writes, so renaming it
                // on one side alone breaks loading.
                int gunType = int.Parse(xel.GetAttribute("gunTtpe"));
                int gunid = int.Parse(xel.GetAttribute("gunId"));
                //读取枪信息

                //最后一种枪类型（暗杀）不存
                if (gunType >= 4)
                {
                    // Types 4 and above are skipped, and types 1..3 map to dictionary indices
                    // 0..2. A type of 0 or below fails on the array index and aborts the load.
                    continue;
                }


                //attribute
                int ar1_level = int.Parse(xel.GetAttribute("attr1Level"));
                // Seven attribute levels with their cooldown start times, in the attr1..attr7
                // order savePlayerData uses: Ammo, Barrel, Muzzle, Stock, Sights, Clip, Thermal.
                Int64 ar1_time = Int64.Parse(xel.GetAttribute("attr1Time"));
                int ar2_level = int.Parse(xel.GetAttribute("attr2Level"));
                Int64 ar2_time = Int64.Parse(xel.GetAttribute("attr2Time"));
                int ar3_level = int.Parse(xel.GetAttribute("attr3Level"));
                Int64 ar3_time = Int64.Parse(xel.GetAttribute("attr3Time"));
                int ar4_level = int.Parse(xel.GetAttribute("attr4Level"));
                Int64 ar4_time = Int64.Parse(xel.GetAttribute("attr4Time"));
                int ar5_level = int.Parse(xel.GetAttribute("attr5Level"));
                Int64 ar5_time = Int64.Parse(xel.GetAttribute("attr5Time"));
                int ar6_level = int.Parse(xel.GetAttribute("attr6Level"));
                Int64 ar6_time = Int64.Parse(xel.GetAttribute("attr6Time"));
                int ar7_level = int.Parse(xel.GetAttribute("attr7Level"));
                Int64 ar7_time = Int64.Parse(xel.GetAttribute("attr7Time"));

                //对应具体枪未安装后的属性
                float dama = float.Parse(xel.GetAttribute("damage"));
                // Current stat values are restored exactly as saved. They are not recomputed from
                // the attribute levels.
                float acc = float.Parse(xel.GetAttribute("accuracy"));
                float zoom = float.Parse(xel.GetAttribute("zoom"));
                float clip = float.Parse(xel.GetAttribute("clip"));
                float therm = float.Parse(xel.GetAttribute("thermal"));
                int equipType = int.Parse(xel.GetAttribute("equipType"));

                PlayerGunStruct myPlayerGunStruct = new PlayerGunStruct();

                myPlayerGunStruct.GunType = gunType;
                myPlayerGunStruct.GunId = gunid;

                myPlayerGunStruct.setAttrButeLevel(EnumUpdateAttribute.Ammo, ar1_level);
                myPlayerGunStruct.setAttrButeTime(EnumUpdateAttribute.Ammo, ar1_time);
                myPlayerGunStruct.setAttrButeLevel(EnumUpdateAttribute.Barrel, ar2_level);
                myPlayerGunStruct.setAttrButeTime(EnumUpdateAttribute.Barrel, ar2_time);
                myPlayerGunStruct.setAttrButeLevel(EnumUpdateAttribute.Muzzle, ar3_level);
                myPlayerGunStruct.setAttrButeTime(EnumUpdateAttribute.Muzzle, ar3_time);
                myPlayerGunStruct.setAttrButeLevel(EnumUpdateAttribute.Stock, ar4_level);
                myPlayerGunStruct.setAttrButeTime(EnumUpdateAttribute.Stock, ar4_time);
                myPlayerGunStruct.setAttrButeLevel(EnumUpdateAttribute.Sights, ar5_level);
                myPlayerGunStruct.setAttrButeTime(EnumUpdateAttribute.Sights, ar5_time);
                myPlayerGunStruct.setAttrButeLevel(EnumUpdateAttribute.Clip, ar6_level);
                myPlayerGunStruct.setAttrButeTime(EnumUpdateAttribute.Clip, ar6_time);
                myPlayerGunStruct.setAttrButeLevel(EnumUpdateAttribute.Thermal, ar7_level);
                myPlayerGunStruct.setAttrButeTime(EnumUpdateAttribute.Thermal, ar7_time);
                myPlayerGunStruct.Damage = dama;
                myPlayerGunStruct.Accuracy = acc;
                myPlayerGunStruct.Zoom = zoom;
                myPlayerGunStruct.Clip = clip;
                myPlayerGunStruct.Thermal = therm;
                // Keyed by zero-based gun ID. A second gun element with the same type and ID makes
                // Add throw, which ends the load and disables saving.
                m_playerGuns[gunType - 1].Add(gunid - 1, myPlayerGunStruct);

                //装备只装填第1、2把枪，1为主枪，2为副枪
                //这里保存装备的数据
                if (equipType == 1 || equipType == 2)
                {
                    // Slot 1 is the main gun and slot 2 the secondary, and index 0 stays unused. A
                    // later gun with the same equipType replaces an earlier one.
                    m_playerEquipGun[equipType] = myPlayerGunStruct;
                }
            }

            //成就

            XmlNodeList xnl_ach = mns.GetElementsByTagName("ach");
            if (xnl_ach != null && xnl_ach.Count == 1)
            {
                XmlElement xel_ach = (XmlElement)xnl_ach[0];

                // Exactly 50 attributes, achType_1..achType_50, fill slots 0..49.
                for (int i = 1; i <= 50; i++)
                {
                    string achType = xel_ach.GetAttribute("achType_" + i);
                    setAchievementType(i - 1, achType);

                }
            }


            //静态成就生成
            XmlNodeList xnl_totalNum = mns.GetElementsByTagName("totalNum");
            if (xnl_totalNum != null && xnl_totalNum.Count == 1)
            {
                XmlElement xel_total = (XmlElement)xnl_totalNum[0];
                // Exactly 38 attributes, total_1..total_38, fill counter slots 0..37.
                for (int i = 1; i <= 38; i++)
                {
                    string total = xel_total.GetAttribute("total_" + i);
                    setPlayerTotal(i - 1, total);
                }
            }
            //每日试枪————————————
            XmlNodeList xnl_dailyJob = mns.GetElementsByTagName("dailyJob");
            if (xnl_dailyJob != null && xnl_dailyJob.Count == 1)
            {
                XmlElement xel_daily = (XmlElement)xnl_dailyJob[0];
                // Only the roll time is read at this point, because whether the rest of dailyJob
                // is used depends on it.
                setDailyRandTime(xel_daily.GetAttribute("randTime"));
            }
            // A roll time at or before today's local midnight means the last roll was on an
            // earlier day, so the daily state is rebuilt. Otherwise the saved daily state is
            // restored unchanged.
            if (DateTime.Compare(getDailyRandTime(), new DateTime(nowTime.Year, nowTime.Month, nowTime.Day, 0, 0, 0)) <= 0)
            {
                if (xnl_dailyJob != null && xnl_dailyJob.Count == 1)
                {
                    XmlElement xel_daily = (XmlElement)xnl_dailyJob[0];
                    // The saved level is read here, but randDailyGun below overwrites it based on
                    // the new gun type.
                    MapDailyChallenge = int.Parse(xel_daily.GetAttribute("level"));
                }
                else
                {
                    MapDailyChallenge = 1;
                }

                //七日天数
                if (getSevenDay() == 0)
                {
                    // A fresh seven-day count starts at day 1.
                    setSevenDay("1");
                }
                else
                {
                    // Whole days between the last roll date and today are added to the day count.
                    // With the last roll two days earlier and a count of 3, the count becomes 5.
                    int passedDays = (int)Mathf.Abs((float)(new DateTime(getDailyRandTime().Year, getDailyRandTime().Month, getDailyRandTime().Day, 0, 0, 0) - new DateTime(nowTime.Year, nowTime.Month, nowTime.Day, 0, 0, 0)).TotalDays);
                    passedDays += getSevenDay();
                    setSevenDay(passedDays + string.Empty);
                }
                // Picks the new daily gun, stores the new roll time and requests a save while the
                // load is still running.
                randDailyGun();


                //次数重置   次数没有必要保存
                setEnterDailyNum("3");
            }
            else if (xnl_dailyJob != null && xnl_dailyJob.Count == 1)
            {
                // Same day as the last roll, so level, gun and remaining entries are restored as
                // saved.
                XmlElement xel_daily = (XmlElement)xnl_dailyJob[0];

                MapDailyChallenge = int.Parse(xel_daily.GetAttribute("level"));
                setDailyGunType(xel_daily.GetAttribute("gunType"));
                setDailyGunId(xel_daily.GetAttribute("gunId"));
                setEnterDailyNum(xel_daily.GetAttribute("enterNum"));
            }
            else
            {
                // With neither a new day nor a saved dailyJob, fixed defaults are used with no
                // entries left.
                MapDailyChallenge = 1;
                setDailyGunType("1");
                setDailyGunId("2");
                setEnterDailyNum("0");
            }
            //每日试枪------------------

            //是否领取七日大奖


            m_alertSevenDay = canGetSevenDay();
        } catch (Exception e) {
            // A save that fails to read is not written over.
            m_loadDataSuc = false;
            Debug.Log(e.ToString());
        }

    }



    /// <summary>
    /// Chooses the daily gun from one randomly rolled type. A count from 1 to 20 is also rolled,
    /// and the catalog is walked repeatedly, counting down once for each gun the player does not
    /// own whose getMapUse() is at least MapRegion. The gun where the count reaches zero wins: with
    /// two such guns and a count of 5, two full passes bring the count to 1, and the first eligible
    /// gun of the third pass is chosen.
    /// </summary>
    private void randDailyGun()
    {
        //随机获取一把枪
        int gunType = m_rand.Next(0, 3);
        int _gunId = 0;
        //总的数量
        int gunNum = m_rand.Next(0, 20) + 1;
        // back_gunNum never changes, so comparing against it tests whether nothing has been
        // counted yet.
        int back_gunNum = gunNum;

        Dictionary<int, GunStruct> guns = TSingleton<GunDataManage>.Instance.m_guns[gunType];
        while (gunNum > 0)
        {
            foreach (GunStruct gunStruct in guns.Values)
            {
                if (gunType == 0)
                {
                    // ID 4 of the first type is never offered, not even as a fallback.
                    if (gunStruct.m_gunId == 4)
                    {
                        continue;
                    }
                }

                if (!m_playerGuns[gunType].ContainsKey(gunStruct.m_gunId - 1)
                    && MapRegion <= gunStruct.getMapUse())
                {
                    gunNum--;
                    if (gunNum == 0)
                    {
                        _gunId = gunStruct.m_gunId;
                        break;
                    }
                }
                // Until the first eligible gun is counted, each visited gun replaces the fallback
                // choice.
                if (back_gunNum == gunNum)
                {
                    _gunId = gunStruct.m_gunId;
                }
            }
            // A whole pass with no eligible gun ends the search, leaving the last visited gun as
            // the pick.
            if (back_gunNum == gunNum)
            {
                break;
            }
        }

        // Stored as a 1-based type, unlike the zero-based index rolled above.
        setDailyGunType((gunType + 1) + string.Empty);

        setDailyGunId(_gunId + string.Empty);

        // Type 3 plays daily level 2, and types 1 and 2 play level 1.
        switch (getDailyGunType())
        {
            case 1:
                MapDailyChallenge = 1;
                break;
            case 2:
                MapDailyChallenge = 1;
                break;
            case 3:
                MapDailyChallenge = 2;
                break;
        }
        // Stored as local date-time text and read back with DateTime.Parse in getDailyRandTime, so
        // both sides use the current culture's format.
        setDailyRandTime(System.DateTime.Now.ToString());
        SaveDataThread();

    }



    /// <summary>
    /// Credits energy regained since EnergyTime in whole intervals of getEnergyNumAddTime() seconds
    /// and keeps the unfinished part of the current interval. With 3 of 10 points, a 600-second
    /// interval and 1,500 seconds elapsed, two points are added for a total of 5. EnergyTime then
    /// moves forward by 1,200 seconds, so the remaining 300 seconds still count toward the next
    /// point.
    /// </summary>
    private void energyUpdate()
    {
        //更新体力
        long _time = EnergyTime;
        int _num = EnergyNum;
        long currTime = Tools.currentTimeMillis();
        // At or above the maximum the count is clamped, and the timer is pulled up to now, so time
        // spent with a full bar is not credited later.
        if (_num >= EnergyMaxNum)
        {
            EnergyNum = EnergyMaxNum;
            EnergyTime = _time;
            if (EnergyTime < currTime)
            {
                EnergyTime = currTime;
            }
        }
        else
        {
            // A stored time later than now sets energy to 0 and leaves the stored time as it is.
            if (_time > currTime)
            {
                EnergyNum = 0;
                EnergyTime = _time;
            }
            else
            {
                //当前时间减去体力时间
                //获取至少补充了多少个体力
                int numTime = (int)((currTime - _time) / (getEnergyNumAddTime() * 1000));

                int _numTime = numTime + _num;

                // Reaching the maximum discards any partial interval by restarting the timer at
                // now.
                if (_numTime >= EnergyMaxNum)
                {
                    EnergyNum = EnergyMaxNum;
                    EnergyTime = currTime;
                }
                else
                {
                    EnergyNum = _numTime;
                    EnergyTime = _time + (numTime * (getEnergyNumAddTime() * 1000));
                }
            }
        }

    }

    //货币增减
    public void addMoney(int addNum)
    {
        // Only positive amounts are added. Zero and negative amounts return without a save.
        if (addNum <= 0)
        {
            return;
        }

        // Clamps at ulong.MaxValue instead of wrapping: with Money at MaxValue - 3, adding 5
        // leaves MaxValue.
        if (ulong.MaxValue - (ulong)addNum <= Money)
        {
            Money = ulong.MaxValue;
        }
        else
        {
            Money = Money + (ulong)addNum;
        }

        // Every balance change requests a background save, and requests made during a running save
        // are merged.
        SaveDataThread();

    }

    /// <summary>
    /// Mirror of addMoney for Coin, with the same clamp at ulong.MaxValue and the same save
    /// request.
    /// </summary>
    public void addCoin(int addNum)
    {
        if (addNum <= 0)
        {
            return;
        }

        if (ulong.MaxValue - (ulong)addNum <= Coin)
        {
            Coin = ulong.MaxValue;
        }
        else
        {
            Coin = Coin + (ulong)addNum;
        }
        SaveDataThread();
    }



    //体力增减
    public void addEnergy(int addNum)
    {

        if (addNum <= 0)
        {
            return;
        }

        // A full bar takes nothing and requests no save.
        if (EnergyNum >= EnergyMaxNum)
        {

            return;
        }

        // If the amount would reach the maximum, the bar is set full and the regen timer restarts
        // at now. With 7 of 10 and 5 added, the test 10 - 5 <= 7 holds, so the result is 10.
        if (EnergyMaxNum - addNum <= EnergyNum)
        {
            EnergyNum = EnergyMaxNum;
            EnergyTime = Tools.currentTimeMillis();
        }
        else
        {

            EnergyNum = EnergyNum + addNum;
        }

        SaveDataThread();
    }

    //体力减
    public bool castEnergy(int castNum)
    {

        if (castNum <= 0)
        {

            return false;
        }
        if (castNum > EnergyNum)
        {
            return false;
        }
        // Regeneration is not counted while the bar is full, so spending the first point from a
        // full bar starts the timer at now.
        if (EnergyNum >= EnergyMaxNum)
        {
            EnergyTime = Tools.currentTimeMillis();
        }
        EnergyNum = EnergyNum - castNum;
        if (EnergyNum < 0)
        {
            EnergyNum = 0;
        }


        SaveDataThread();

        return true;
    }

    /// <summary>
    /// Returns 1 on success, -1 for a non-positive price, -2 when the bar is already full and -3
    /// when Coin is short. Success spends moneyNum Coin, not Money.
    /// </summary>
    public int buyEnergy(int moneyNum)
    {

        if (moneyNum <= 0)
        {
            return -1;
        }

        if (EnergyNum >= EnergyMaxNum)
        {
            return -2;
        }
        if (castCoin(moneyNum))
        {
            Dictionary<string, object> d1 = new Dictionary<string, object>();
            d1.Add("buyEnergy", "购买体力");
            TalkingDataGA.OnEvent("buyProps", d1);
            // Adding the full maximum always fills the bar, because addEnergy clamps to
            // EnergyMaxNum and restarts the regen timer.
            addEnergy(EnergyMaxNum);
            return 1;
        }


        return -3;
    }

    /// <summary>
    /// Returns false for a non-positive amount or one larger than Money. Otherwise it subtracts the
    /// amount and requests a save.
    /// </summary>
    public bool castMoney(int castNum)
    {

        if (castNum <= 0)
        {
            return false;
        }

        if ((ulong)castNum > Money)
        {
            return false;
        }

        Money = Money - (ulong)castNum;

        if (Money < 0)
        {
            Money = 0;
        }
        SaveDataThread();
        return true;
    }

    /// <summary>
    /// Same as castMoney for Coin. buyEnergy and buyDailyEnterNum spend through it.
    /// </summary>
    public bool castCoin(int castNum)
    {

        if (castNum <= 0)
        {
            return false;
        }

        if ((ulong)castNum > Coin)
        {
            return false;
        }

        Coin = Coin - (ulong)castNum;

        if (Coin < 0)
        {
            Coin = 0;
        }


        SaveDataThread();
        return true;
    }

    //枪的操作
    //对 具体枪的属性强化 需要金钱
    public int updateGunByMoney(enGunInfoType gunType, int gunId, EnumUpdateAttribute gunAttribute)
    {
        // Return codes: -1 invalid type, attribute or gun; -2 gun not owned; -3 attribute already
        // at GunDataManage.GunMaxLevel (these three come from checkIsMaxLevel); -4 an upgrade of
        // this attribute is still pending; -5 no Money price at this level; -6 too little Money. A
        // result of 1 means the upgrade waits on a cooldown, and 2 means it was applied at once.
        int r = checkIsMaxLevel(gunType, gunId, gunAttribute);
        if (r < 0)
        {
            return r;
        }

        Dictionary<int, GunStruct> guns = TSingleton<GunDataManage>.Instance.m_guns[(int)gunType - 1];
        GunStruct myGunStruct = guns[gunId - 1];


        PlayerGunStruct myPlayerGunStruct = m_playerGuns[(int)gunType - 1][gunId - 1];


        int currLevel = myPlayerGunStruct.getAttrButeLevel(gunAttribute);

        // A nonzero start time means an earlier upgrade of this attribute is still pending.
        long time = myPlayerGunStruct.getAttrButeTime(gunAttribute);
        if (time != 0)
        {
            return -4;
        }
        // Price and cooldown come from the row of the level being left: at level 2, row
        // [attribute, 2] is used. getCDCoin later reads the same row as level - 1, after the level
        // has been increased.
        GunAttributeManage myGunAttribute = myGunStruct.m_gunAttribute[(int)gunAttribute, currLevel];

        int needMoney = myGunAttribute.getNeedMoney();
        if (needMoney <= 0)
        {
            return -5;
        }

        if (Money < (ulong)needMoney)
        {
            return -6;
        }

        Money -= (ulong)needMoney;

        Dictionary<string, object> d1 = new Dictionary<string, object>();
        d1.Add("updateGunByMoney_" + ((int)gunType) + "_" + gunId, "升级枪" + ((int)gunType) + "_" + gunId);
        TalkingDataGA.OnEvent("Gun", d1);

        // The level rises before the cooldown starts, so a pending upgrade already counts toward
        // the max-level checks.
        myPlayerGunStruct.setAttrButeLevel(gunAttribute, currLevel + 1);

        // Updates the max-level counters and achievements if this attribute has just reached the
        // top level.
        checkGunA(gunType, gunId, gunAttribute);
        // With a cooldown only the start time is stamped, and UpdateGun is not called yet. Without
        // one, UpdateGun applies the stat change now.
        if (myGunAttribute.getCdTime() > 0)
        {
            myPlayerGunStruct.setAttrButeTime(gunAttribute, Tools.currentTimeMillis());

            SaveDataThread();
            return 1;
        }

        myPlayerGunStruct.UpdateGun(gunAttribute);

        SaveDataThread();

        return 2;
    }

    //对 使用钻石强化 具体枪的属性
    public int updateGunByCoin(enGunInfoType gunType, int gunId, EnumUpdateAttribute gunAttribute)
    {
        // Same steps and return codes as updateGunByMoney, priced in Coin through getNeedCoin. No
        // analytics event is sent.
        int r = checkIsMaxLevel(gunType, gunId, gunAttribute);
        if (r < 0)
        {
            return r;
        }

        Dictionary<int, GunStruct> guns = TSingleton<GunDataManage>.Instance.m_guns[(int)gunType - 1];
        GunStruct myGunStruct = guns[gunId - 1];


        PlayerGunStruct myPlayerGunStruct = m_playerGuns[(int)gunType - 1][gunId - 1];


        int currLevel = myPlayerGunStruct.getAttrButeLevel(gunAttribute);
        long time = myPlayerGunStruct.getAttrButeTime(gunAttribute);
        if (time != 0)
        {
            return -4;
        }
        GunAttributeManage myGunAttribute = myGunStruct.m_gunAttribute[(int)gunAttribute, currLevel];
        int needMoney = myGunAttribute.getNeedCoin();
        if (needMoney <= 0)
        {
            return -5;
        }

        if (Coin < (ulong)needMoney)
        {
            return -6;
        }

        Coin -= (ulong)needMoney;

        myPlayerGunStruct.setAttrButeLevel(gunAttribute, currLevel + 1);

        checkGunA(gunType, gunId, gunAttribute);
        if (myGunAttribute.getCdTime() > 0)
        {
            myPlayerGunStruct.setAttrButeTime(gunAttribute, Tools.currentTimeMillis());
            //存档
            SaveDataThread();
            return 1;
        }

        myPlayerGunStruct.UpdateGun(gunAttribute);
        //存档
        SaveDataThread();
        return 2;
    }

    //用金钱购买枪
    public int buyGunByMoney(enGunInfoType gunType, int gunId)
    {
        // Returns -1 for an invalid type or gun, -2 when the gun is already owned, -3 when it has
        // no Money price, -6 when Money is short, and 1 after the purchase.
        if (gunType >= enGunInfoType.Gun_Type_Null)
        {
            return -1;
        }
        Dictionary<int, GunStruct> guns = TSingleton<GunDataManage>.Instance.m_guns[(int)gunType - 1];
        if (guns == null || guns.Count == 0)
        {
            return -1;
        }

        // Gun IDs are 1-based, while both the catalog and the owned dictionaries are keyed from 0.
        GunStruct gunStruct = guns[gunId - 1];
        if (gunStruct == null)
        {
            return -1;
        }
        PlayerGunStruct playerGunStruct = null;
        //玩家已经购买了，或者装备
        if (m_playerGuns[(int)gunType - 1].ContainsKey(gunId - 1))
        {
            return -2;
        }

        int needMoney = gunStruct.getNeedMoney();
        if (needMoney <= 0)
        {
            return -3;
        }

        if (Money < (ulong)needMoney)
        {
            return -6;
        }

        Dictionary<string, object> d1 = new Dictionary<string, object>();
        d1.Add("buyGunByMoney_" + ((int)gunType) + "_" + gunId, "银元购买枪" + ((int)gunType) + "_" + gunId);
        TalkingDataGA.OnEvent("Gun", d1);

        Money -= (ulong)needMoney;

        // A new gun starts with every attribute at level 0, no cooldown and the catalog's base
        // stats.
        playerGunStruct = new PlayerGunStruct();
        playerGunStruct.GunType = (int)gunType;
        playerGunStruct.GunId = gunId;
        playerGunStruct.setAttrButeLevel(EnumUpdateAttribute.Ammo, 0);
        playerGunStruct.setAttrButeTime(EnumUpdateAttribute.Ammo, 0);
        playerGunStruct.setAttrButeLevel(EnumUpdateAttribute.Barrel, 0);
        playerGunStruct.setAttrButeTime(EnumUpdateAttribute.Barrel, 0);
        playerGunStruct.setAttrButeLevel(EnumUpdateAttribute.Muzzle, 0);
        playerGunStruct.setAttrButeTime(EnumUpdateAttribute.Muzzle, 0);
        playerGunStruct.setAttrButeLevel(EnumUpdateAttribute.Stock, 0);
        playerGunStruct.setAttrButeTime(EnumUpdateAttribute.Stock, 0);
        playerGunStruct.setAttrButeLevel(EnumUpdateAttribute.Sights, 0);
        playerGunStruct.setAttrButeTime(EnumUpdateAttribute.Sights, 0);
        playerGunStruct.setAttrButeLevel(EnumUpdateAttribute.Clip, 0);
        playerGunStruct.setAttrButeTime(EnumUpdateAttribute.Clip, 0);
        playerGunStruct.setAttrButeLevel(EnumUpdateAttribute.Thermal, 0);
        playerGunStruct.setAttrButeTime(EnumUpdateAttribute.Thermal, 0);
        playerGunStruct.Damage = gunStruct.getDamage();
        playerGunStruct.Accuracy = gunStruct.getAccuracy();
        playerGunStruct.Zoom = gunStruct.getZoom();
        playerGunStruct.Clip = gunStruct.getClip();
        playerGunStruct.Thermal = gunStruct.getThermal();
        // Locked because savePlayerData enumerates this dictionary on the save thread under the
        // same lock.
        lock (m_playerGuns[(int)gunType - 1])
        {
            m_playerGuns[(int)gunType - 1].Add(gunId - 1, playerGunStruct);
        }

        //默认给玩家装备第一把枪
        if (m_playerEquipGun[2] == null)
        {
            // The first gun obtained goes into the empty secondary slot. This method never fills
            // the main slot.
            m_playerEquipGun[2] = playerGunStruct;
        }

        // Counts the acquisition in total 33 and re-evaluates achievements.
        checkGunNum(gunType);

        SaveDataThread();

        return 1;
    }

    //直接赠送玩家枪
    public void giveGun(enGunInfoType gunType, int gunId)
    {
        // Same checks and setup as buyGunByMoney, but without a price. It is called by getLiBao
        // and buyMoneyTask, and every failure returns silently.
        if (gunType >= enGunInfoType.Gun_Type_Null)
        {
            return;
        }
        Dictionary<int, GunStruct> guns = TSingleton<GunDataManage>.Instance.m_guns[(int)gunType - 1];
        if (guns == null || guns.Count == 0)
        {
            return;
        }

        GunStruct gunStruct = guns[gunId - 1];
        if (gunStruct == null)
        {
            return;
        }
        PlayerGunStruct playerGunStruct = null;
        //玩家已经购买了，或者装备
        if (m_playerGuns[(int)gunType - 1].ContainsKey(gunId - 1))
        {
            return;
        }

        playerGunStruct = new PlayerGunStruct();
        playerGunStruct.GunType = (int)gunType;
        playerGunStruct.GunId = gunId;
        playerGunStruct.setAttrButeLevel(EnumUpdateAttribute.Ammo, 0);
        playerGunStruct.setAttrButeTime(EnumUpdateAttribute.Ammo, 0);
        playerGunStruct.setAttrButeLevel(EnumUpdateAttribute.Barrel, 0);
        playerGunStruct.setAttrButeTime(EnumUpdateAttribute.Barrel, 0);
        playerGunStruct.setAttrButeLevel(EnumUpdateAttribute.Muzzle, 0);
        playerGunStruct.setAttrButeTime(EnumUpdateAttribute.Muzzle, 0);
        playerGunStruct.setAttrButeLevel(EnumUpdateAttribute.Stock, 0);
        playerGunStruct.setAttrButeTime(EnumUpdateAttribute.Stock, 0);
        playerGunStruct.setAttrButeLevel(EnumUpdateAttribute.Sights, 0);
        playerGunStruct.setAttrButeTime(EnumUpdateAttribute.Sights, 0);
        playerGunStruct.setAttrButeLevel(EnumUpdateAttribute.Clip, 0);
        playerGunStruct.setAttrButeTime(EnumUpdateAttribute.Clip, 0);
        playerGunStruct.setAttrButeLevel(EnumUpdateAttribute.Thermal, 0);
        playerGunStruct.setAttrButeTime(EnumUpdateAttribute.Thermal, 0);
        playerGunStruct.Damage = gunStruct.getDamage();
        playerGunStruct.Accuracy = gunStruct.getAccuracy();
        playerGunStruct.Zoom = gunStruct.getZoom();
        playerGunStruct.Clip = gunStruct.getClip();
        playerGunStruct.Thermal = gunStruct.getThermal();
        lock (m_playerGuns[(int)gunType - 1])
        {
            m_playerGuns[(int)gunType - 1].Add(gunId - 1, playerGunStruct);
        }

        //默认给玩家装备第一把枪
        if (m_playerEquipGun[2] == null)
        {
            m_playerEquipGun[2] = playerGunStruct;
        }

        checkGunNum(gunType);

        SaveDataThread();
    }

    //用钻石购买枪
    public int buyGunByCoin(enGunInfoType gunType, int gunId)
    {
        // Mirror of buyGunByMoney using getNeedCoin and Coin, with the same return codes.
        if (gunType >= enGunInfoType.Gun_Type_Null)
        {
            return -1;
        }
        Dictionary<int, GunStruct> guns = TSingleton<GunDataManage>.Instance.m_guns[(int)gunType - 1];
        if (guns == null || guns.Count == 0)
        {
            return -1;
        }

        GunStruct gunStruct = guns[gunId - 1];
        if (gunStruct == null)
        {
            return -1;
        }
        PlayerGunStruct playerGunStruct = null;
        //玩家已经购买了，或者装备
        if (m_playerGuns[(int)gunType - 1].ContainsKey(gunId - 1))
        {
            return -2;
        }
        int needMoney = gunStruct.getNeedCoin();
        if (needMoney <= 0)
        {
            return -3;
        }

        if (Coin < (ulong)needMoney)
        {
            return -6;
        }

        Coin -= (ulong)needMoney;

        Dictionary<string, object> d1 = new Dictionary<string, object>();
        d1.Add("buyGunByCoin_" + ((int)gunType) + "_" + gunId, "金币购买枪" + ((int)gunType) + "_" + gunId);
        TalkingDataGA.OnEvent("Gun", d1);

        playerGunStruct = new PlayerGunStruct();
        playerGunStruct.GunType = (int)gunType;
        playerGunStruct.GunId = gunId;
        playerGunStruct.setAttrButeLevel(EnumUpdateAttribute.Ammo, 0);
        playerGunStruct.setAttrButeTime(EnumUpdateAttribute.Ammo, 0);
        playerGunStruct.setAttrButeLevel(EnumUpdateAttribute.Barrel, 0);
        playerGunStruct.setAttrButeTime(EnumUpdateAttribute.Barrel, 0);
        playerGunStruct.setAttrButeLevel(EnumUpdateAttribute.Muzzle, 0);
        playerGunStruct.setAttrButeTime(EnumUpdateAttribute.Muzzle, 0);
        playerGunStruct.setAttrButeLevel(EnumUpdateAttribute.Stock, 0);
        playerGunStruct.setAttrButeTime(EnumUpdateAttribute.Stock, 0);
        playerGunStruct.setAttrButeLevel(EnumUpdateAttribute.Sights, 0);
        playerGunStruct.setAttrButeTime(EnumUpdateAttribute.Sights, 0);
        playerGunStruct.setAttrButeLevel(EnumUpdateAttribute.Clip, 0);
        playerGunStruct.setAttrButeTime(EnumUpdateAttribute.Clip, 0);
        playerGunStruct.setAttrButeLevel(EnumUpdateAttribute.Thermal, 0);
        playerGunStruct.setAttrButeTime(EnumUpdateAttribute.Thermal, 0);
        playerGunStruct.Damage = gunStruct.getDamage();
        playerGunStruct.Accuracy = gunStruct.getAccuracy();
        playerGunStruct.Zoom = gunStruct.getZoom();
        playerGunStruct.Clip = gunStruct.getClip();
        playerGunStruct.Thermal = gunStruct.getThermal();
        lock (m_playerGuns[(int)gunType - 1])
        {
            m_playerGuns[(int)gunType - 1].Add(gunId - 1, playerGunStruct);
        }
        //默认给玩家装备第一把枪
        if (m_playerEquipGun[2] == null)
        {
            m_playerEquipGun[2] = playerGunStruct;
        }

        checkGunNum(gunType);

        SaveDataThread();

        return 1;
    }

    //使用钻石快速冷却枪的属性
    public int fastUpdateGunCDTime(enGunInfoType gunType, int gunId, EnumUpdateAttribute gunAttribute)
    {
        // getCDCoin's error codes (-1, -2, -3) are passed through unchanged. -4 means Coin is
        // short, and 1 means the pending upgrade was applied through UpdateGun.
        int needCoin = getCDCoin(gunType, gunId, gunAttribute);
        if (needCoin <= 0)
        {
            return needCoin;
        }
        if (Coin < (ulong)needCoin)
        {
            return -4;
        }
        Coin -= (ulong)needCoin;

        Dictionary<string, object> d1 = new Dictionary<string, object>();
        d1.Add("fastUpdateGunCDTime_" + ((int)gunType) + "_" + gunId, "快速升级枪" + ((int)gunType) + "_" + gunId);
        TalkingDataGA.OnEvent("Gun", d1);

        PlayerGunStruct myPlayerGunStruct = m_playerGuns[(int)gunType - 1][gunId - 1];
        myPlayerGunStruct.UpdateGun(gunAttribute);

        SaveDataThread();

        return 1;
    }

    /// <summary>
    /// Price to finish a running cooldown now, proportional to the seconds left. With getCdCoin 10,
    /// a 600-second cooldown and 150 seconds elapsed, 450 seconds remain, and 10 / 600 * 450 = 7.5
    /// is truncated to 7. Returns -1 for invalid input, -2 if the gun is not owned and -3 when no
    /// cooldown is running.
    /// </summary>
    public int getCDCoin(enGunInfoType gunType, int gunId, EnumUpdateAttribute gunAttribute)
    {
        if (gunType >= enGunInfoType.Gun_Type_Null)
        {
            return -1;
        }
        if (gunAttribute >= EnumUpdateAttribute.EnumUpdateAttribute_Count)
        {
            return -1;
        }
        Dictionary<int, GunStruct> guns = TSingleton<GunDataManage>.Instance.m_guns[(int)gunType - 1];
        if (guns == null || guns.Count == 0)
        {
            return -1;
        }

        GunStruct gunStruct = guns[gunId - 1];
        if (gunStruct == null)
        {
            return -1;
        }
        //没有购买
        if (!m_playerGuns[(int)gunType - 1].ContainsKey(gunId - 1))
        {
            return -2;
        }
        PlayerGunStruct playerGunStruct = m_playerGuns[(int)gunType - 1][gunId - 1];
        long time = playerGunStruct.getAttrButeTime(gunAttribute);
        //没有CD时间可以操作
        if (time <= 0)
        {
            return -3;
        }
        int level = playerGunStruct.getAttrButeLevel(gunAttribute);
        if (level > GunDataManage.GunMaxLevel)
        {
            return -1;
        }
        // level - 1 is the row the pending upgrade came from, because the upgrade methods raise
        // the level before stamping the cooldown.
        GunAttributeManage _gunAttributeManage = gunStruct.m_gunAttribute[(int)gunAttribute, level - 1];
        if (_gunAttributeManage == null)
        {
            return -1;
        }

        int _needMoney = _gunAttributeManage.getCdCoin();

        if (_needMoney <= 0)
        {
            return -1;
        }

        int _leftTime = _gunAttributeManage.getCdTime() - (int)((Tools.currentTimeMillis() - time) / 1000);

        float _leftCoin = (float)_needMoney / _gunAttributeManage.getCdTime() * _leftTime;

        _needMoney = (int)_leftCoin;


        // The price never drops below 1, even when the cooldown time has already run out.
        if (_needMoney <= 0)
        {
            _needMoney = 1;
        }

        return _needMoney;
    }


    //验证某个属性是否在最大等级
    //验证gun是否购买等
    public int checkIsMaxLevel(enGunInfoType gunType, int gunId, EnumUpdateAttribute gunAttribute)
    {
        // Returns -1 for an invalid type, attribute or gun, -2 if the gun is not owned, -3 at
        // maximum level, and 1 when the attribute can still be upgraded.
        if (gunType >= enGunInfoType.Gun_Type_Null)
        {
            return -1;
        }
        if (gunAttribute >= EnumUpdateAttribute.EnumUpdateAttribute_Count)
        {
            return -1;
        }
        Dictionary<int, GunStruct> guns = TSingleton<GunDataManage>.Instance.m_guns[(int)gunType - 1];
        if (guns == null || guns.Count == 0)
        {
            return -1;
        }

        GunStruct gunStruct = guns[gunId - 1];
        if (gunStruct == null)
        {
            return -1;
        }
        //没有购买
        if (!m_playerGuns[(int)gunType - 1].ContainsKey(gunId - 1))
        {
            return -2;
        }
        PlayerGunStruct playerGunStruct = m_playerGuns[(int)gunType - 1][gunId - 1];
        int level = playerGunStruct.getAttrButeLevel(gunAttribute);

        if (level >= GunDataManage.GunMaxLevel)
        {
            return -3;
        }

        return 1;
    }
    //验证属性是否已经最大  gun是否购买
    private void checkGunA(enGunInfoType gunType, int gunId, EnumUpdateAttribute gunAttribute)
    {

        // Called after a level rise. When the attribute has reached the maximum, it bumps total
        // 34, checks whether the whole gun is now maxed and re-evaluates achievements. Invalid
        // input returns silently.
        if (gunType >= enGunInfoType.Gun_Type_Null)
        {
            return;
        }
        if (gunAttribute >= EnumUpdateAttribute.EnumUpdateAttribute_Count)
        {
            return;
        }
        Dictionary<int, GunStruct> guns = TSingleton<GunDataManage>.Instance.m_guns[(int)gunType - 1];
        if (guns == null || guns.Count == 0)
        {
            return;
        }

        GunStruct gunStruct = guns[gunId - 1];
        if (gunStruct == null)
        {
            return;
        }
        //没有购买
        if (!m_playerGuns[(int)gunType - 1].ContainsKey(gunId - 1))
        {
            return;
        }
        PlayerGunStruct playerGunStruct = m_playerGuns[(int)gunType - 1][gunId - 1];
        int level = playerGunStruct.getAttrButeLevel(gunAttribute);

        if (level >= GunDataManage.GunMaxLevel)
        {
            addPlayerTotal(34, 1);
            checkMaxLevelGun(playerGunStruct);
            checkAchievement();
        }
    }

    /// <summary>
    /// 验证有多少枪
    /// </summary>
    /// <param name="gunType"></param>
    private void checkGunNum(enGunInfoType gunType)
    {
        // Any valid type counts once in total 33, whether the gun was bought or given.
        if (gunType >= enGunInfoType.Gun_Type_Null)
        {
            return;
        }
        addPlayerTotal(33, 1);
        checkAchievement();
    }

    /// <summary>
    /// 验证某个枪是否属性已经完全升级满
    /// </summary>
    /// <param name="playerGun"></param>
    private void checkMaxLevelGun(PlayerGunStruct playerGun)
    {
        // Type 1 guns need every attribute at maximum, while other types ignore Thermal. A fully
        // upgraded gun of type 1, 2 or 3 bumps total 35, 36 or 37 respectively.
        bool isMaxUpdateGun = true;
        for (int i = 0; i < (int)EnumUpdateAttribute.EnumUpdateAttribute_Count; i++)
        {
            int _level = playerGun.getAttrButeLevel((EnumUpdateAttribute)i);
            if (_level < GunDataManage.GunMaxLevel)
            {
                if (playerGun.GunType == 1)
                {
                    isMaxUpdateGun = false;
                    break;
                }
                else
                {
                    if (i == (int)EnumUpdateAttribute.Thermal)
                    {
                        continue;
                    }
                    else
                    {
                        isMaxUpdateGun = false;
                        break;
                    }
                }
            }
        }
        //我的枪属性都升满级了
        if (isMaxUpdateGun)
        {
            if (playerGun.GunType == 1)
            {
                addPlayerTotal(35, 1);
            }
            else if (playerGun.GunType == 2)
            {
                addPlayerTotal(36, 1);
            }
            else if (playerGun.GunType == 3)
            {
                addPlayerTotal(37, 1);
            }
        }
    }


    /// <summary>
    /// Unlike the methods above, gunType here is the zero-based array index and gunId the
    /// zero-based key, so callers must pass values already reduced by one. Returns null for a
    /// missing gun.
    /// </summary>
    public PlayerGunStruct getPlayerGunStruct(int gunType, int gunId)
    {
        if (gunType >= (int)enGunInfoType.Gun_Type_Null)
        {
            return null;
        }
        Dictionary<int, PlayerGunStruct> playerGuns =
            m_playerGuns[gunType];
        if (playerGuns == null || playerGuns.Count <= 0)
        {
            return null;
        }

        if (!playerGuns.ContainsKey(gunId))
        {
            return null;
        }

        return m_playerGuns[gunType][gunId];

    }



    //进行存档操作
    public void savePlayerData()
    {
        // Runs on the save thread. It rebuilds the whole file as XML text from the current values
        // and writes it through FileManage, so every element and attribute name here must match
        // what loadData reads.
        StringBuilder sb = new StringBuilder();
        sb.AppendLine("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>");
        sb.AppendLine("<user>");
        //账户
        sb.AppendLine("<startTime>" + StartTime + "</startTime>");
        // endTime is never written earlier than the stored EndTime.
        long currTime = Tools.currentTimeMillis();
        if (currTime < EndTime)
        {
            currTime = EndTime;
        }
        sb.AppendLine("<endTime>" + currTime + "</endTime>");
        sb.AppendLine("<money>" + Money + "</money>");
        sb.AppendLine("<coin>" + Coin + "</coin>");
        sb.AppendLine("<RMB>" + getRMB() + "</RMB>");
        sb.AppendLine("<guide>" + getGuide() + "</guide>");
        sb.AppendLine("<smallGuide>" + getSmallGuide() + "</smallGuide>");
        sb.AppendLine("<newGuide>" + BoolGuide + "</newGuide>");
        sb.AppendLine("<targetFind>" + getTargetFind() + "</targetFind>");
        sb.AppendLine("<energyMedic>" + getEnergyMedic() + "</energyMedic>");
        sb.AppendLine("<bombNum>" + getBombNum() + "</bombNum>");
        sb.AppendLine("<slowTime>" + getSlowTime() + "</slowTime>");
        sb.AppendLine("<specialBullet>" + getSpecilalBullet() + "</specialBullet>");
        sb.AppendLine("<lockInfo info=\"" + getLock() + "\"/>");
        //保存天数
        sb.AppendLine("<sevenDay day=\"" + getSevenDay() + "\" state=\"" + getSevenDayState() + "\"/>");

        //枪信息
        StringBuilder subSb = new StringBuilder();
        // Counted while the gun elements are written, so the saved gunNum always matches the
        // number of gun elements.
        int gunNum = 0;
        for (int i = 0; i < 3; i++)
        {
            Dictionary<int, PlayerGunStruct> playerGuns = m_playerGuns[i];
            if (playerGuns == null)
            {
                continue;
            }
            // The buy and give calls add to these on the main thread while this save runs.
            lock (playerGuns)
            {
                IEnumerator enume = playerGuns.Values.GetEnumerator();
                while (enume.MoveNext())
                {
                    PlayerGunStruct pg = (PlayerGunStruct)enume.Current;
                    gunNum++;
                    // equipType comes from checkEquip, and loadData uses it to restore the two
                    // equipped slots.
                    subSb.AppendLine("<gun gunTtpe=\"" + pg.GunType + "\" gunId=\"" + pg.GunId
                        + "\" damage=\"" + pg.Damage.ToString("f2")
                        + "\" accuracy=\"" + pg.Accuracy.ToString("f2")
                        + "\" zoom=\"" + pg.Zoom.ToString("f2")
                        + "\" clip=\"" + pg.Clip.ToString("f2")
                        + "\" thermal=\"" + pg.Thermal.ToString("f2")
                        + "\" attr1Level=\"" + pg.getAttrButeLevel(EnumUpdateAttribute.Ammo)
                        + "\" attr1Time=\"" + pg.getAttrButeTime(EnumUpdateAttribute.Ammo)
                        + "\" attr2Level=\"" + pg.getAttrButeLevel(EnumUpdateAttribute.Barrel)
                        + "\" attr2Time=\"" + pg.getAttrButeTime(EnumUpdateAttribute.Barrel)
                        + "\" attr3Level=\"" + pg.getAttrButeLevel(EnumUpdateAttribute.Muzzle)
                        + "\" attr3Time=\"" + pg.getAttrButeTime(EnumUpdateAttribute.Muzzle)
                        + "\" attr4Level=\"" + pg.getAttrButeLevel(EnumUpdateAttribute.Stock)
                        + "\" attr4Time=\"" + pg.getAttrButeTime(EnumUpdateAttribute.Stock)
                        + "\" attr5Level=\"" + pg.getAttrButeLevel(EnumUpdateAttribute.Sights)
                        + "\" attr5Time=\"" + pg.getAttrButeTime(EnumUpdateAttribute.Sights)
                        + "\" attr6Level=\"" + pg.getAttrButeLevel(EnumUpdateAttribute.Clip)
                        + "\" attr6Time=\"" + pg.getAttrButeTime(EnumUpdateAttribute.Clip)
                        + "\" attr7Level=\"" + pg.getAttrButeLevel(EnumUpdateAttribute.Thermal)
                        + "\" attr7Time=\"" + pg.getAttrButeTime(EnumUpdateAttribute.Thermal)
                        + "\"  equipType=\"" + checkEquip((enGunInfoType)(pg.GunType), pg.GunId) + "\" />");

                }
            }
        }
        sb.AppendLine("<guns gunNum=\"" + gunNum + "\">");
        sb.Append(subSb.ToString());
        sb.AppendLine("</guns>");
        //账户体力
        sb.AppendLine("<energy time=\"" + EnergyTime + "\" num=\"" + EnergyNum + "\" maxNum=\"" + EnergyMaxNum + "\" />");

        //账户等级
        sb.AppendLine("<level value=\"" + Level + "\" experience=\"" + Experience + "\"/>");
        //玩家游戏的基础数据
        sb.AppendLine("<map region=\"" + MapRegion + "\" fightNum=\"" + FightMapNum + "\" >");
        //主要任务--------------------------------------
        sb.AppendLine("<mainJob level=\"" + MapPrimary + "\"  />");
        //黑色任动模式-----------------------------------------
        sb.AppendLine("<snipJob level=\"" + MapBlackOps + "\"  />");
        //每日刷新
        sb.AppendLine("<dailyJob level=\"" + MapDailyChallenge + "\" gunType=\"" + getDailyGunType() + "\"" +
                          " gunId=\"" + getDailyGunId() + "\" enterNum=\"" + getEnterDailyNum() + "\"" +
                          " randTime=\"" + getDailyRandTime() + "\" />");
        sb.AppendLine("</map>");
        //猎杀目标
        sb.AppendLine("<zhongjiJob level=\"" + MapZhongjiChallenge + "\"  totalNum=\""
                       + getKillTaskTotal() + "\" awardGet=\""
                           + getKillAwardState() + "\" lastLevelNum=\"" + getLastLevelNum() + "\" levelFinish=\"" + getLevelFinish() + "\" />");
        //货币任务  正常关卡金钱多少
        sb.AppendLine("<moneyJob level_1=\"" + (getMoneyMap(1) - 1) + "\" level_2=\"" + (getMoneyMap(2) - 1) +
            "\" level_3=\"" + (getMoneyMap(3) - 1) + "\" level_4=\"" + (getMoneyMap(4) - 1) + "\" level_5=\""
            + (getMoneyMap(5) - 1) + "\" />");



        //成就数据
        StringBuilder ss = new StringBuilder();
        // Writes all 50 achievement states and then all 38 totals, matching the fixed counts
        // loadData reads back.
        for (int i = 0; i < m_playerAchievement.Length; i++)
        {
            ss.Append(" achType_" + (i + 1) + "= \"" + getAchievementType(i) + "\" ");
        }
        sb.AppendLine("<ach" + ss.ToString() + "/>");

        //静态成就数据
        ss = new StringBuilder();
        for (int i = 0; i < m_playerTotal.Length; i++)
        {
            ss.Append(" total_" + (i + 1) + "= \"" + getPlayerTotal(i) + "\" ");
        }
        sb.AppendLine("<totalNum" + ss.ToString() + "/>");
        sb.AppendLine("</user>");

        FileManage.SaveUserFile(StringManage.str_file_userInfo,
            sb.ToString(), m_userMac);

        // Clears the thread reference under the same lock SaveDataThread uses. A pending count
        // starts one more save from inside this lock, which works because C# locks are reentrant
        // for the thread holding them.
        lock (m_lockThread)
        {
            m_thread = null;
            if (m_saveCount > 0)
            {
                m_saveCount = 0;
                SaveDataThread();
            }
        }
    }

    /// <summary>
    /// Guards m_thread and m_saveCount between the callers and the save thread.
    /// </summary>
    private object m_lockThread = new object();

    /// <summary>
    /// Starts a background save, or counts the request while a save is running. Does nothing while
    /// m_loadDataSuc is false.
    /// </summary>
    public void SaveDataThread()
    {
        if (!m_loadDataSuc)
        {
            return;
        }
        lock (m_lockThread)
        {
            if (m_thread == null)
            {
                m_thread = new Thread(savePlayerData);
            }
            // While a save is running the request is only counted, and savePlayerData starts a
            // single extra save for all counted requests.
            if (m_thread.IsAlive)
            {
                m_saveCount++;
            }
            else
            {
                if (m_thread == null)
                {
                    m_thread = new Thread(savePlayerData);
                }
                m_thread.Start();
            }
        }
    }

    /// <summary>
    /// 调用该接口纠正数据
    /// 可以每帧验证清理系统垃圾
    /// </summary>
    public void shouldInUpdate()
    {
        //金钱等货币验证
        Money = Money;
        // Reassigning each value to itself stores it again under a fresh random offset, so the
        // shifted number in memory changes on every call while the value read back stays the same.
        Coin = Coin;

        Level = Level;
        Experience = Experience;

        MapRegion = MapRegion;
        MapPrimary = MapPrimary;
        MapBlackOps = MapBlackOps;
        MapDailyChallenge = MapDailyChallenge;
        MapZhongjiChallenge = MapZhongjiChallenge;

        // Also credits energy regeneration, and every branch of energyUpdate re-stores EnergyNum,
        // so calling this each frame keeps the energy count current.
        energyUpdate();


        for (int i = 0; i < 3; i++)
        {
            Dictionary<int, PlayerGunStruct> playerGuns =
                m_playerGuns[i];
            if (playerGuns != null)
            {
                IEnumerator enumator = playerGuns.Values.GetEnumerator();
                while (enumator.MoveNext())
                {
                    PlayerGunStruct playerGun =
                        (PlayerGunStruct)enumator.Current;

                    playerGun.shouldInUpdate();
                }
            }
        }



    }

    /// <summary>
    /// Formats the time until the next energy point as mm:ss. It shows 00:00 when the bar is full,
    /// the whole interval when EnergyTime lies in the future, and otherwise the interval minus the
    /// elapsed seconds: with 600 seconds and 125 elapsed it shows 07:55.
    /// </summary>
    public string getEnergyLeftTime()
    {
        long _time = EnergyTime;
        int _num = EnergyNum;
        long currTime = Tools.currentTimeMillis();

        string result = string.Empty;
        if (_num >= EnergyMaxNum)
        {
            result = string.Format(m_timeFormat, 0, 0);
        }
        else
        {
            if (_time >= currTime)
            {
                int _mintus = getEnergyNumAddTime() / 60;
                float _s = getEnergyNumAddTime() - _mintus * 60;
                result = string.Format(m_timeFormat, _mintus, _s);
            }
            else
            {
                int _sTime = getEnergyNumAddTime() - (int)((currTime - _time) / 1000);

                int _mintus = _sTime / 60;
                float _s = _sTime - _mintus * 60;

                if (_s < 0)
                {
                    _s = 0;
                }
                result = string.Format(m_timeFormat, _mintus, _s);
            }
        }
        return result;
    }



    /// <summary>
    /// 检查成就-----------------------------------成就
    /// </summary>
    public void checkAchievement()
    {
        AchievementManage _achievementManage =
            TSingleton<AchievementManage>.Instance;

        // States below 1 whose progress has reached the target become 1, claimable. State 2,
        // claimed, is never changed here.
        for (int i = 0; i < 50; i++)
        {
            //未领取
            if (getAchievementType(i) <= 0)
            {
                if (getAchievementValue(i) >= getAchievementMaxValue(i))
                {
                    setAchievementType(i, (1) + string.Empty);
                }
            }
        }
        SaveDataThread();
    }

    public void getAchievement(int id)
    {

        // Only a claimable achievement (state 1) pays out. Each reward kind goes through its add
        // method, which skips zero amounts, and the state then becomes 2, so the same achievement
        // cannot pay twice.
        if (id < 0 || id >= 50)
        {
            return;
        }
        if (getAchievementType(id) == 1)
        {
            AchievementManage _achievementManage =
            TSingleton<AchievementManage>.Instance;
            addBombNum(_achievementManage.m_achievement[id].getBombNum());
            addCoin(_achievementManage.m_achievement[id].getCoin());
            addSlowTime(_achievementManage.m_achievement[id].getTimeNum());
            addSpecilalBullet(_achievementManage.m_achievement[id].getSpecialNum());
            addTargetFind(_achievementManage.m_achievement[id].getTargetFind());
            addEnergyMedic(_achievementManage.m_achievement[id].getEnergy());
            addMoney(_achievementManage.m_achievement[id].getMoneyNum());

            setAchievementType(id, 2 + string.Empty);
            SaveDataThread();
        }
    }

    /// <summary>
    /// 使用体力药膏
    /// </summary>
    /// <returns></returns>
    public int useEnergyMedic()
    {
        // Returns -1 with no medicine, -2 with a full bar, and 1 after trading one medicine for
        // one energy point.
        if (getEnergyMedic() <= 0)
        {
            return -1;
        }

        if (EnergyNum >= EnergyMaxNum)
        {
            return -2;
        }
        if (castEnergyMedic(1))
        {
            Dictionary<string, object> d1 = new Dictionary<string, object>();
            d1.Add("useEnergyMedic", "使用体力药膏");
            TalkingDataGA.OnEvent("UseProps", d1);
            addEnergy(1);
            return 1;
        }


        return -3;
    }

    /// <summary>
    /// 获取主枪
    /// </summary>
    /// <returns></returns>
    public PlayerGunStruct getMainGun()
    {
        return m_playerEquipGun[1];
    }

    public PlayerGunStruct getOhterGun()
    {
        return m_playerEquipGun[2];
    }

    /// <summary>
    /// Puts an owned gun into slot 1 (main) or 2 (secondary) and keeps the same gun from sitting in
    /// both slots. With A as main and B as secondary, equipping B as main swaps them. If the main
    /// slot was empty, B stays secondary and main stays empty.
    /// </summary>
    public bool equipGun(enGunInfoType gunType, int gunId, int equipType)
    {

        if (equipType <= 0 || equipType > 2)
        {
            return false;
        }
        if (gunType >= enGunInfoType.Gun_Type_Null)
        {
            return false;
        }
        PlayerGunStruct pgs = null;
        if (!m_playerGuns[(int)gunType - 1].ContainsKey(gunId - 1))
        {
            return false;
        }
        else
        {
            pgs = m_playerGuns[(int)gunType - 1][gunId - 1];
        }
        PlayerGunStruct ppgs = m_playerEquipGun[equipType];
        m_playerEquipGun[equipType] = pgs;
        if (pgs == m_playerEquipGun[3 - equipType])
        {
            if (ppgs == null)
            {
                m_playerEquipGun[3 - equipType] = pgs;
                m_playerEquipGun[equipType] = null;
            }
            else
            {
                m_playerEquipGun[3 - equipType] = ppgs;
            }
        }
        return true;
    }

    /// <summary>
    /// Returns 1 or 2 for the slot holding the gun, 0 if the gun is owned but not equipped, and -1
    /// if the input is invalid or the gun is not owned.
    /// </summary>
    public int checkEquip(enGunInfoType gunType, int gunId)
    {
        if (gunType >= enGunInfoType.Gun_Type_Null)
        {
            return -1;
        }
        if (!m_playerGuns[(int)gunType - 1].ContainsKey(gunId - 1))
        {
            return -1;
        }
        if (m_playerEquipGun[1] != null && m_playerEquipGun[1].GunType == (int)gunType && m_playerEquipGun[1].GunId == gunId)
        {
            return 1;
        }
        if (m_playerEquipGun[2] != null && m_playerEquipGun[2].GunType == (int)gunType && m_playerEquipGun[2].GunId == gunId)
        {
            return 2;
        }
        return 0;
    }

    //判断一个消耗体力的需求
    public int checkEnergy(int num)
    {
        // Returns 1 when energy alone covers num, -1 when energy plus stored medicine covers it,
        // and -2 when even both fall short. With 2 energy, 3 medicine and num 4, the result is -1.
        int energyMedicNum = getEnergyMedic();
        if (EnergyNum < num && EnergyNum + energyMedicNum < num)
        {
            return -2;
        }
        else if (EnergyNum < num && EnergyNum + energyMedicNum >= num)
        {
            return -1;
        }
        else if (EnergyNum >= num)
        {
            return 1;
        }

        return 0;
    }

    //**********************************地图相关**首要任务*******************************************
    //判断玩家是否满足进入某个关卡
    //返回值  1可进入
    //       -1体力不足，体力药膏足够
    //       -2体力和体力药膏都不足
    //       -3关卡未开放
    public int checkMap(MapType type, int mapReg)
    {
        // mapReg is 1-based. Returns -3 when MapPrimary is past the main-mission count of that
        // region or the region has no money maps. Otherwise it returns checkEnergy's code for the
        // cost of that map type.
        int castNum = 0;

        int regValue = mapReg - 1;
        int situChick = 0;
        switch (type)
        {
            case MapType.MainMap:
                castNum = TSingleton<MapManage>.Instance.m_map[regValue].getMainCast();
                if (MapPrimary > TSingleton<MapManage>.Instance.m_map[regValue].m_mainJob.Length)
                {
                    situChick = -1;
                }
                break;
            case MapType.MoneyMap:
                castNum = TSingleton<MapManage>.Instance.m_map[regValue].getMoneyCast();
                if (TSingleton<MapManage>.Instance.m_map[regValue].m_moneyJob.Length <= 0)
                {
                    situChick = -1;
                }
                break;
            case MapType.KillMap:
                castNum = TSingleton<MapManage>.Instance.getKillCast();
                break;
            case MapType.SnipMap:
                castNum = TSingleton<MapManage>.Instance.m_map[regValue].getSnipCast();
                break;
            case MapType.DailyMap:
                castNum = TSingleton<MapManage>.Instance.m_map[regValue].getDailyCast();
                break;
        }
        if (situChick < 0)
        {
            return -3;
        }

        return checkEnergy(castNum);
    }

    //随机获取金钱任务某个区域随机出是哪个地图
    public int randMoneyMap(int reg)
    {
        // Steps through a region's money maps in order. getMoneyMap returns the stored index plus
        // one, and that wraps to 0 at the table length, so with three maps the stored index cycles
        // 0, 1, 2, 0. Returns -1 when the region has no money maps.
        int _nowNum = getMoneyMap(reg);
        int value = reg - 1;
        int _Max = TSingleton<MapManage>.Instance.m_map[value].m_moneyJob.Length;
        if (_Max <= 0)
        {
            return -1;
        }

        if (_nowNum >= _Max)
        {
            _nowNum = 0;
        }

        return _nowNum;
    }

    //验证能否进入某个地图
    public bool testEnergy(MapType type, int mapReg, int mapLevel, bool castSnip = false)
    {
        // Passes only when checkMap returns 1, so costs that only medicine could cover (-1) fail
        // here as well. The same per-type rules as startGame then apply, and castSnip skips the
        // cost check entirely.
        if (checkMap(type, mapReg) <= 0)
        {
            return false;
        }
        int castNum = 0;

        int regValue = mapReg - 1;
        switch (type)
        {
            case MapType.MainMap:
                castNum = TSingleton<MapManage>.Instance.m_map[regValue].getMainCast();
                // The main mission can only be entered at the player's current region and level.
                if (mapReg != MapRegion || mapLevel != MapPrimary)
                {
                    return false;
                }
                if (mapLevel > TSingleton<MapManage>.Instance.m_map[MapRegion - 1].m_mainJob.Length)
                {
                    return false;
                }
                break;
            case MapType.MoneyMap:
                // Money maps need unlock flag 3, which buyMoneyTask sets and the 001000 default
                // already has.
                if (getLockInfo(3) == 0)
                {
                    return false;
                }
                castNum = TSingleton<MapManage>.Instance.m_map[regValue].getMoneyCast();
                break;
            case MapType.KillMap:
                castNum = TSingleton<MapManage>.Instance.getKillCast();
                break;
            case MapType.SnipMap:
                castNum = TSingleton<MapManage>.Instance.m_map[regValue].getSnipCast();
                if (MapBlackOps > TSingleton<MapManage>.Instance.m_map[MapRegion - 1].m_snipJob.Length)
                {
                    return false;
                }
                break;
            case MapType.DailyMap:
                castNum = TSingleton<MapManage>.Instance.m_map[regValue].getDailyCast();
                break;
            default:
                return false;
        }

        if (castSnip)
        {
            return true;
        }

        if (castNum <= 0)
        {
            return false;
        }

        if (castNum > EnergyNum)
        {
            return false;
        }

        return true;
    }

    //开始进入某个地图
    public bool startGame(MapType type, int mapReg, int mapLevel
        , bool castSnip = false)
    {
        // Sniper and daily maps skip checkMap, so they can start even when checkMap would refuse
        // them.
        if (type != MapType.SnipMap && type != MapType.DailyMap && checkMap(type, mapReg) <= 0)
        {
            return false;
        }
        int castNum = 0;

        int regValue = mapReg - 1;
        switch (type)
        {
            case MapType.MainMap:
                castNum = TSingleton<MapManage>.Instance.m_map[regValue].getMainCast();
                if (mapReg != MapRegion || mapLevel != MapPrimary)
                {
                    return false;
                }
                if (mapLevel > TSingleton<MapManage>.Instance.m_map[MapRegion - 1].m_mainJob.Length)
                {
                    return false;
                }
                break;
            case MapType.MoneyMap:
                if (getLockInfo(3) == 0)
                {
                    return false;
                }
                castNum = TSingleton<MapManage>.Instance.m_map[regValue].getMoneyCast();
                break;
            case MapType.KillMap:
                castNum = TSingleton<MapManage>.Instance.getKillCast();
                break;
            case MapType.SnipMap:
                castNum = TSingleton<MapManage>.Instance.m_map[regValue].getSnipCast();
                if (MapBlackOps > TSingleton<MapManage>.Instance.m_map[MapRegion - 1].m_snipJob.Length)
                {
                    return false;
                }
                break;
            case MapType.DailyMap:
                castNum = TSingleton<MapManage>.Instance.m_map[regValue].getDailyCast();
                // A daily map started without castSnip spends one of the day's entries instead of
                // energy.
                if (!castSnip)
                {
                    if (castEnterDailyNum())
                    {
                        m_mapType = (int)type;
                        m_mapReg = mapReg;
                        m_mapLevel = mapLevel;
                        m_showAlertPlayNum++;
                        return true;
                    }
                    return false;
                }
                break;
            default:
                return false;
        }

        // With castSnip no energy is spent. Otherwise castEnergy must succeed before the map is
        // recorded for the getters below.
        if (castSnip || castEnergy(castNum))
        {
            m_mapType = (int)type;
            m_mapReg = mapReg;
            m_mapLevel = mapLevel;
            m_showAlertPlayNum++;
            return true;
        }

        return false;
    }

    public bool testCastSnipEnergy()
    {
        // Uses the player's current region, not a region passed in by the caller.
        int castNum = TSingleton<MapManage>.Instance.m_map[MapRegion - 1].getSnipCast();
        if (castNum <= 0)
        {
            return false;
        }

        if (castNum > EnergyNum)
        {
            return false;
        }

        return true;
    }

    //使用体力是狙击任务可以调用该函数
    public bool castSnipEnergy()
    {
        // Spends the sniper cost of the current region, and returns false when energy is short.
        int castNum = TSingleton<MapManage>.Instance.m_map[MapRegion - 1].getSnipCast();
        return castEnergy(castNum);
    }
    //使用体力是每日任务可以调用该函数
    public bool castDailyEnergy()
    {
        int castNum = TSingleton<MapManage>.Instance.m_map[MapRegion - 1].getDailyCast();
        return castEnergy(castNum);
    }
    //该函数获取开始进入某个地图的类型
    public MapType getStartGameType()
    {
        return (MapType)m_mapType;
    }
    //该函数获取开始进入某个地图的等级
    public int getStartGameLevel()
    {
        // Daily maps report the daily challenge level instead of the level passed to startGame.
        if (m_mapType == (int)MapType.DailyMap)
        {
            return MapDailyChallenge;
        }
        return m_mapLevel;
    }
    //该函数获取开始进入某个地图的区域
    public int getStartGameReg()
    {
        return m_mapReg;
    }
    //获取进入地图的 关卡血量信息
    public float getMapBlood()
    {
        // Looks up the row of the started map. Kill maps use the global kill table, other types
        // the region's table, both indexed with the 1-based level. An unset map type returns 0.
        float bloodNum = 0;
        switch ((MapType)m_mapType)
        {
            case MapType.DailyMap:
                bloodNum = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_dailyJob[m_mapLevel - 1].getEnemyBlood();
                break;
            case MapType.KillMap:
                bloodNum = TSingleton<MapManage>.Instance.m_killJob[m_mapLevel - 1].getEnemyBlood();
                break;
            case MapType.MainMap:
                bloodNum = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_mainJob[m_mapLevel - 1].getEnemyBlood();
                break;
            case MapType.MoneyMap:
                bloodNum = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_moneyJob[m_mapLevel - 1].getEnemyBlood();
                break;
            case MapType.SnipMap:
                bloodNum = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_snipJob[m_mapLevel - 1].getEnemyBlood();
                break;
        }
        return bloodNum;
    }

    public int getMapTimeType()
    {
        // Same lookup as getMapBlood, returning the map's time type instead of enemy health.
        int timeType = 0;
        switch ((MapType)m_mapType)
        {
            case MapType.DailyMap:
                timeType = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_dailyJob[m_mapLevel - 1].getTimeType();
                break;
            case MapType.KillMap:
                timeType = TSingleton<MapManage>.Instance.m_killJob[m_mapLevel - 1].getTimeType();
                break;
            case MapType.MainMap:
                timeType = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_mainJob[m_mapLevel - 1].getTimeType();
                break;
            case MapType.MoneyMap:
                timeType = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_moneyJob[m_mapLevel - 1].getTimeType();
                break;
            case MapType.SnipMap:
                timeType = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_snipJob[m_mapLevel - 1].getTimeType();
                break;
        }
        return timeType;
    }

    //某个进入某个地图成功
    public void mapSuc(int moneyNum, int experce)
    {
        // Records a win on the map stored by startGame. It reports the win to analytics, advances
        // that mode's progress, moves to the next region once both main and sniper missions of the
        // current region are done, clears the failure prompts, and only then pays moneyNum and
        // experce.
        string current = string.Empty;
        string mission = string.Empty;
        switch ((MapType)m_mapType)
        {
            case MapType.MainMap:
                current = getStartGameReg() + "-" + (int)getStartGameType() + "-" + getStartGameLevel();
                mission = "0首要任务 " + getStartGameReg() + "-" + getStartGameLevel();
                break;
            case MapType.DailyMap:
                // Daily maps report region-4, with no level.
                current = getStartGameReg() + "-" + 4;
                mission = "1每日试枪 " + getStartGameReg();

                break;
            case MapType.MoneyMap:
                current = getStartGameReg() + "-" + (int)getStartGameType() + "-" + getStartGameLevel();
                mission = "2赏金任务 " + getStartGameReg() + "-" + getStartGameLevel();
                break;
            case MapType.KillMap:
                current = 1 + "-" + (int)getStartGameType() + "-" + getStartGameLevel();
                mission = "3杀戮任务 " + getStartGameLevel();


                break;
            case MapType.SnipMap:

                current = getStartGameReg() + "-" + (int)getStartGameType() + "-" + getStartGameLevel();
                mission = "4狙击任务 " + getStartGameReg() + "-" + getStartGameLevel();


                break;
        }
        TDGAMission.OnCompleted(current);

        switch ((MapType)m_mapType)
        {
            case MapType.MainMap:
                // A win on the first main mission of the first region also sets guide bit 4.
                if (MapPrimary == 1 && MapRegion == 1)
                {
                    //新手指引第四步
                    setGuideByIndex(4);
                }
                MapPrimary++;
                break;
            case MapType.KillMap:
                // Only the current kill level counts. Its coin reward is paid the first time it is
                // finished, which the finish flag tracks.
                if (m_mapLevel == MapZhongjiChallenge)
                {
                    if (getLevelFinish() == 0)
                    {
                        //每关依次增加金币
                        addCoin(TSingleton<MapManage>.Instance.m_killJob[m_mapLevel - 1].getCoin());
                    }

                    Instance.setLevelFinish(1 + string.Empty);
                }
                break;
            case MapType.MoneyMap:
                // Advances this region's money map to the next one in order.
                setMoneyMap(m_mapReg, randMoneyMap(m_mapReg) + string.Empty);
                break;
            case MapType.SnipMap:
                //每次狙击手模式直接升级
                MapBlackOps++;
                break;
            case MapType.DailyMap:
                //每日试枪不做其他处理
                break;
        }

        //模式升级
        //某个地图的游戏模式通关之后升级
        if (((MapPrimary > TSingleton<MapManage>.Instance.m_map[MapRegion - 1].m_mainJob.Length
            && MapBlackOps > TSingleton<MapManage>.Instance.m_map[MapRegion - 1].m_snipJob.Length))
        )
        {
            // Both counters must be past their tables: with 10 main and 5 sniper levels, the
            // region advances once MapPrimary is 11 and MapBlackOps is 6.
            MapRegion++;
            MapPrimary = 1;
            MapBlackOps = 1;
            m_showNewMap = true;
        }
        //显示是否购买每日任务次数
        if ((MapType)m_mapType == MapType.DailyMap)
        {
            m_showDailyBuy = true;
        }
        m_failNumToalert = 0;
        m_showAlertPlayNum = 0;
        m_showUseGoodsAlert = false;
        m_showLibao = false;
        // Rewards come after the progress changes, and addExperience may also raise the level
        // here.
        addMoney(moneyNum);
        addExperience(experce);
    }

    public void mapFail(int moneyNum, int experce)
    {
        // Rewards are paid before anything else, unlike in mapSuc.
        addMoney(moneyNum);
        addExperience(experce);
        string current = string.Empty;
        string mission = string.Empty;
        switch ((MapType)m_mapType)
        {
            case MapType.MainMap:
                current = getStartGameReg() + "-" + (int)getStartGameType() + "-" + getStartGameLevel();
                mission = "0首要任务 " + getStartGameReg() + "-" + getStartGameLevel();
                break;
            case MapType.DailyMap:
                current = getStartGameReg() + "-" + 4;
                mission = "1每日试枪 " + getStartGameReg();
                break;
            case MapType.MoneyMap:
                current = getStartGameReg() + "-" + (int)getStartGameType() + "-" + getStartGameLevel();
                mission = "2赏金任务 " + getStartGameReg() + "-" + getStartGameLevel();
                break;
            case MapType.KillMap:
                current = 1 + "-" + (int)getStartGameType() + "-" + getStartGameLevel();
                mission = "3杀戮任务 " + getStartGameLevel();
                break;
            case MapType.SnipMap:
                current = getStartGameReg() + "-" + (int)getStartGameType() + "-" + getStartGameLevel();
                mission = "4狙击任务 " + getStartGameReg() + "-" + getStartGameLevel();
                break;
        }
        TDGAMission.OnFailed(current, "death");
        if ((MapType)m_mapType == MapType.DailyMap)
        {
            m_showDailyBuy = true;
        }

        //验证第一次失败
        int randChick = m_rand.Next(0, 100);
        // Next(0, 100) yields 0..99, so with m_LiBaoPercent at 100 a pack offer is always
        // considered, and only the mode rules below can withdraw it.
        if (randChick <= m_LiBaoPercent)
        {
            m_showLibao = true;

        }
        else
        {
            m_showLibao = false;
        }
        if (m_showLibao)
        {
            // Pack IDs map to unlock flags as in getLiBao: packs 1 and 2 use flags 1 and 2, and
            // packs 3, 4 and 5 use flags 4, 5 and 6. An offer is withdrawn once its flag shows the
            // pack was bought.
            switch ((MapType)m_mapType)
            {
                case MapType.MainMap:
                    //1-10
                    if (getStartGameReg() == 1 && getStartGameLevel() < 10)
                    {
                        m_showLibao = false;
                    }
                    else if (getStartGameReg() == 1 && getStartGameLevel() >= 10)
                    {
                        if (getLockInfo(4) == 1)
                        {
                            m_showLibao = false;
                        }
                        m_liBaoId = 3;
                    }
                    else if (getStartGameReg() == 2 && getStartGameLevel() <= 25)
                    {
                        // -1: pack 5 can't be had before pack 1, 2 or 3 (getLiBao refuses it)
                        if (getLockInfo(6) != 0)
                        {
                            m_showLibao = false;
                        }
                        m_liBaoId = 5;
                    }
                    else
                    {
                        m_showLibao = false;
                    }
                    break;
                case MapType.DailyMap:
                    m_showLibao = false;
                    break;
                case MapType.MoneyMap:

                    if (getLockInfo(1) == 0)
                    {
                        m_liBaoId = 1;
                    }
                    else
                    {
                        m_showLibao = false;
                    }


                    break;

                case MapType.KillMap:
                    //赏金猎杀目标前6关送钱
                    if (getStartGameLevel() <= 6)
                    {
                        if (getLockInfo(2) == 1)
                        {
                            m_showLibao = false;
                        }
                        m_liBaoId = 2;
                    }
                    else if (getStartGameLevel() <= 10)
                    {
                        // -1: pack 4 can't be had before pack 1, 2 or 3 (getLiBao refuses it)
                        if (getLockInfo(5) != 0)
                        {
                            m_showLibao = false;
                        }
                        m_liBaoId = 4;
                    }
                    else
                    {
                        m_liBaoId = 4;
                        m_showLibao = false;
                    }
                    break;

                case MapType.SnipMap:

                    m_showLibao = false;
                    break;
            }
        }

        // A second failure since the last success shows the use-goods prompt and restarts the
        // count.
        m_failNumToalert++;
        if (m_failNumToalert >= 2)
        {
            m_showUseGoodsAlert = true;
            m_showAlertPlayNum = 0;
            m_failNumToalert = 0;
        }

    }
    //某个地图成功的基础金钱类型
    //对不同的关卡赠予 不同的基础金钱
    public int MapSucBaseMoney()
    {
        // Base win money for the started map, read from the same row getMapBlood uses. An unset
        // map type gives 0.
        int baseMomey = 0;
        switch ((MapType)m_mapType)
        {
            case MapType.DailyMap:
                baseMomey = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_dailyJob[m_mapLevel - 1].getBaseMoney();
                break;
            case MapType.KillMap:
                baseMomey = TSingleton<MapManage>.Instance.m_killJob[m_mapLevel - 1].getBaseMoney();
                break;
            case MapType.MainMap:
                baseMomey = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_mainJob[m_mapLevel - 1].getBaseMoney();
                break;
            case MapType.MoneyMap:
                baseMomey = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_moneyJob[m_mapLevel - 1].getBaseMoney();
                break;
            case MapType.SnipMap:
                baseMomey = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_snipJob[m_mapLevel - 1].getBaseMoney();
                break;
        }
        return baseMomey;
    }
    //某个地图失败的基础金钱类型
    public int MapFailBaseMoney()
    {
        // Base money for a lost map, from the same row as MapSucBaseMoney.
        int baseMomey = 0;
        switch ((MapType)m_mapType)
        {
            case MapType.DailyMap:
                baseMomey = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_dailyJob[m_mapLevel - 1].getFailMoney();
                break;
            case MapType.KillMap:
                baseMomey = TSingleton<MapManage>.Instance.m_killJob[m_mapLevel - 1].getFailMoney();
                break;
            case MapType.MainMap:
                baseMomey = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_mainJob[m_mapLevel - 1].getFailMoney();
                break;
            case MapType.MoneyMap:
                baseMomey = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_moneyJob[m_mapLevel - 1].getFailMoney();
                break;
            case MapType.SnipMap:
                baseMomey = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_snipJob[m_mapLevel - 1].getFailMoney();
                break;
        }
        return baseMomey;
    }


    //某个地图成功的基础经验类型
    public int MapSucExperces()
    {
        // Base win experience for the started map, from the same row as MapSucBaseMoney.
        int baseExperience = 0;
        switch ((MapType)m_mapType)
        {
            case MapType.DailyMap:
                baseExperience = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_dailyJob[m_mapLevel - 1].getExperces();
                break;
            case MapType.KillMap:
                baseExperience = TSingleton<MapManage>.Instance.m_killJob[m_mapLevel - 1].getExperces();
                break;
            case MapType.MainMap:
                baseExperience = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_mainJob[m_mapLevel - 1].getExperces();
                break;
            case MapType.MoneyMap:
                baseExperience = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_moneyJob[m_mapLevel - 1].getExperces();
                break;
            case MapType.SnipMap:
                baseExperience = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_snipJob[m_mapLevel - 1].getExperces();
                break;
        }
        return baseExperience;
    }

    //某个地图失败的基础经验类型
    public int MapFailExperces()
    {
        // Base experience for a lost map, from the same row as MapSucBaseMoney.
        int baseExperience = 0;
        switch ((MapType)m_mapType)
        {
            case MapType.DailyMap:
                baseExperience = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_dailyJob[m_mapLevel - 1].getFailExperces();
                break;
            case MapType.KillMap:
                baseExperience = TSingleton<MapManage>.Instance.m_killJob[m_mapLevel - 1].getFailExperces();
                break;
            case MapType.MainMap:
                baseExperience = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_mainJob[m_mapLevel - 1].getFailExperces();
                break;
            case MapType.MoneyMap:
                baseExperience = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_moneyJob[m_mapLevel - 1].getFailExperces();
                break;
            case MapType.SnipMap:
                baseExperience = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_snipJob[m_mapLevel - 1].getFailExperces();
                break;
        }
        return baseExperience;
    }

    //关卡描述
    public string getMapInfo()
    {
        // Kill maps return getSnipDes, while every other type returns getInfo.
        string info = string.Empty;
        switch ((MapType)m_mapType)
        {
            case MapType.DailyMap:
                info = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_dailyJob[m_mapLevel - 1].getInfo();
                break;
            case MapType.KillMap:
                info = TSingleton<MapManage>.Instance.m_killJob[m_mapLevel - 1].getSnipDes();
                break;
            case MapType.MainMap:
                info = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_mainJob[m_mapLevel - 1].getInfo();
                break;
            case MapType.MoneyMap:
                info = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_moneyJob[m_mapLevel - 1].getInfo();
                break;
            case MapType.SnipMap:
                info = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_snipJob[m_mapLevel - 1].getInfo();
                break;
        }

        return info;
    }

    /// <summary>
    /// 目标数量
    /// </summary>
    /// <returns></returns>
    public int getProtectNum()
    {
        // Target count of the started map, read from the same row as the other getters.
        int baseNum = 0;
        switch ((MapType)m_mapType)
        {
            case MapType.DailyMap:
                baseNum = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_dailyJob[m_mapLevel - 1].getProtectNum();
                break;
            case MapType.KillMap:
                baseNum = TSingleton<MapManage>.Instance.m_killJob[m_mapLevel - 1].getProtectNum();
                break;
            case MapType.MainMap:
                baseNum = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_mainJob[m_mapLevel - 1].getProtectNum();
                break;
            case MapType.MoneyMap:
                baseNum = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_moneyJob[m_mapLevel - 1].getProtectNum();
                break;
            case MapType.SnipMap:
                baseNum = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_snipJob[m_mapLevel - 1].getProtectNum();
                break;
        }
        return baseNum;
    }

    /// <summary>
    /// 提示
    /// 1文字提示
    /// 2图片提示
    /// </summary>
    /// <returns></returns>
    public int getStartMapAlertType()
    {
        // Defaults to 1 when the map type matches no case.
        int alertType = 1;
        switch ((MapType)m_mapType)
        {
            case MapType.DailyMap:
                alertType = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_dailyJob[m_mapLevel - 1].getAlertType();
                break;
            case MapType.KillMap:
                alertType = TSingleton<MapManage>.Instance.m_killJob[m_mapLevel - 1].getAlertType();
                break;
            case MapType.MainMap:
                alertType = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_mainJob[m_mapLevel - 1].getAlertType();
                break;
            case MapType.MoneyMap:
                alertType = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_moneyJob[m_mapLevel - 1].getAlertType();
                break;
            case MapType.SnipMap:
                alertType = TSingleton<MapManage>.Instance.m_map[m_mapReg - 1].m_snipJob[m_mapLevel - 1].getAlertType();
                break;
        }
        return alertType;
    }
    //*******************************商店的操作================
    //购买物品
    public void getBuyGoods(int id)
    {
        //该购买将购买一种道具如炸弹
        addBuyGoods(id, TSingleton<GoodsManage>.Instance.m_goods[id - 1].getItem1Num());
        // Adds the goods' item-1 money amount to the recharge total, which can raise EnergyMaxNum
        // through addRMB.
        addRMB(TSingleton<GoodsManage>.Instance.m_goods[id - 1].getItem1Money());

    }
    //购买 第二中选项
    public void getBuyGoodsList(int id)
    {
        //该方法用来购买物品列表，如过该list中包含了多个道具
        for (int j = 0; j < TSingleton<GoodsManage>.Instance.m_goods[id - 1].m_goodsList.Length; j++)
        {
            // Each list entry's type picks the item kind and its value the count, handled the same
            // way as a single purchase.
            KeyValueStruct _tempKeyValue = TSingleton<GoodsManage>.Instance.m_goods[id - 1].m_goodsList[j];

            addBuyGoods(_tempKeyValue.getMapType(), _tempKeyValue.getMapValue());
        }
        addRMB(TSingleton<GoodsManage>.Instance.m_goods[id - 1].getItem2Money());
    }

    private void addBuyGoods(int id, int num)
    {
        // Item kinds: 1 bombs, 2 special bullets, 3 slow time, 4 target find. Other IDs and
        // non-positive counts add nothing.
        if (num <= 0)
        {
            return;
        }
        try
        {
            switch (id)
            {
                //根据传进来的ID来进行数量的增加
                case 1:
                    addBombNum(num);
                    break;
                case 2:
                    addSpecilalBullet(num);
                    break;
                case 3:
                    addSlowTime(num);
                    break;
                case 4:
                    addTargetFind(num);
                    break;
                default: break;
            }
        }
        catch (System.Exception e)
        {
            Debug.Log("addBuyGoods " + e.ToString());
        }
    }

    //******************************************************
    /// <summary>
    /// 成功购买礼包
    /// </summary>
    /// <param name="id"></param>
    public void getLiBao(int id)
    {
        // Pack IDs 1..5 map to unlock flags 1, 2, 4, 5 and 6, skipping flag 3, so pack 3 checks
        // and sets flag 4.
        int _indexId = id;
        if (_indexId > 2)
        {
            _indexId++;
        }
        // An already set flag returns before anything is granted, so each pack pays out once.
        // Flags 5 and 6 read -1 until flag 1, 2 or 4 is set, which also blocks packs 4 and 5 until
        // then.
        if (getLockInfo(_indexId) != 0)
        {
            return;
        }
        m_isBuyLiBao = true;
        setLockInfo(_indexId);
        // The pack data is looked up by pack ID, not by flag index.
        LiBaoData _liBaoData = TSingleton<LiBaoDataManage>.Instance.m_liBaoData[id - 1];
        //更改添加金币方式
        addMoney(_liBaoData.getMoney());
        addCoin(_liBaoData.getCoin());
        addBombNum(_liBaoData.getBomb());
        addSpecilalBullet(_liBaoData.getBullt());
        addSlowTime(_liBaoData.getTime());
        addTargetFind(_liBaoData.getTarget());
        //如果包含枪械
        if (_liBaoData.getGiveGun())
        {
            giveGun((enGunInfoType)_liBaoData.getGunType(), _liBaoData.getGunId());
        }

    }
    /// <summary>
    /// 新手礼包
    /// </summary>
    public void getXinShouLIbao()
    {
        // Fixed grant of money and slow-time items, then sets flag 1.
        addMoney(2000);
        addSlowTime(3);
        setLockInfo(1);
    }

    /// <summary>
    /// 初级礼包
    /// </summary>
    public void getChuJi()
    {
        addCoin(20);
        addSpecilalBullet(3);
        addRMB(2);
        addMoney(1000);
        setLockInfo(2);
    }
    /// <summary>
    /// 解锁赏金猎杀目标
    /// 赠送银元礼包
    /// 赠送初始枪
    /// </summary>
    public void buyMoneyTask()
    {
        // Sets unlock flag 3, which testEnergy and startGame require for money maps, and gives the
        // type-2 gun with ID 1.
        addMoney(2000);
        setLockInfo(3);
        giveGun(enGunInfoType.Gun_Type_2, 1);
        SaveDataThread();
        m_showNewTask = true;
    }


    public int getPlayerGunIdByType(int type)
    {
        // type is the zero-based array index. Returns the largest zero-based gun ID owned of that
        // type, or -1 when the player owns none.
        if (m_playerGuns[type].Count <= 0)
        {
            return -1;
        }

        int _maxId = -1;
        IEnumerator enumator = m_playerGuns[type].Values.GetEnumerator();
        while (enumator.MoveNext())
        {
            PlayerGunStruct pgs = (PlayerGunStruct)enumator.Current;
            int _currId = pgs.GunId - 1;
            if (_currId > _maxId)
            {
                _maxId = _currId;
            }
        }

        return _maxId;
    }







    /// <summary>
    /// 成功购买商品的逻辑
    /// 
    /// 0 5$钻石
    /// 1 10$钻石
    /// 2 25$钻石
    /// 3 50$钻石
    /// 4 100$钻石
    /// 5 200$钻石
    /// 6 5$金币
    /// 7 10$金币
    /// 8 25$金币
    /// 9 50$金币
    /// 10 100$金币
    /// 11 200$金币
    /// 12 梅花礼包
    /// 13 风信子礼包
    /// 14 组合包
    /// 15 炸弹包
    /// 16 时间包
    /// 17 穿甲包
    /// 18 目标包
    /// 19 杀戮礼包
    /// 20 红菊礼包
    /// 21 金鱼礼包
    /// 22 芙蓉礼包
    /// </summary>
    /// <param name="goodsId"></param>
    /// <param name="code"></param>
    public void buySuccess(int goodsId, string code)
    {
        // Cleared first, so after this call it is true only for item purchases 14..18, with
        // m_isBuyPropId naming the item.
        m_isBuyPropSuccess = false;

        Dictionary<string, object> d1 = new Dictionary<string, object>();
        d1.Add("goodsId_" + (goodsId + 1), "购买成功" + (goodsId + 1));
        TalkingDataGA.OnEvent("RMBBuy", d1);


        // Goods 0..5 credit Coin and 6..11 credit Money through IapManage, using the matching tier
        // index. 12, 13, 20, 21 and 22 grant packs 1..5, and 19 unlocks the kill task.
        switch (goodsId)
        {
            case 0:
                TSingleton<IapManage>.Instance.buyCoin(string.Empty, 0, TSingleton<IapManage>.Instance.m_iapCoin[0].getRMB());
                break;
            case 1:
                TSingleton<IapManage>.Instance.buyCoin(string.Empty, 1, TSingleton<IapManage>.Instance.m_iapCoin[1].getRMB());
                break;
            case 2:
                TSingleton<IapManage>.Instance.buyCoin(string.Empty, 2, TSingleton<IapManage>.Instance.m_iapCoin[2].getRMB());
                break;
            case 3:
                TSingleton<IapManage>.Instance.buyCoin(string.Empty, 3, TSingleton<IapManage>.Instance.m_iapCoin[3].getRMB());
                break;
            case 4:
                TSingleton<IapManage>.Instance.buyCoin(string.Empty, 4, TSingleton<IapManage>.Instance.m_iapCoin[4].getRMB());
                break;
            case 5:
                TSingleton<IapManage>.Instance.buyCoin(string.Empty, 5, TSingleton<IapManage>.Instance.m_iapCoin[5].getRMB());
                break;
            case 6:
                TSingleton<IapManage>.Instance.buyMoney(string.Empty, 0, TSingleton<IapManage>.Instance.m_iapMoney[0].getRMB());
                break;
            case 7:
                TSingleton<IapManage>.Instance.buyMoney(string.Empty, 1, TSingleton<IapManage>.Instance.m_iapMoney[1].getRMB());
                break;
            case 8:
                TSingleton<IapManage>.Instance.buyMoney(string.Empty, 2, TSingleton<IapManage>.Instance.m_iapMoney[2].getRMB());
                break;
            case 9:
                TSingleton<IapManage>.Instance.buyMoney(string.Empty, 3, TSingleton<IapManage>.Instance.m_iapMoney[3].getRMB());
                break;
            case 10:
                TSingleton<IapManage>.Instance.buyMoney(string.Empty, 4, TSingleton<IapManage>.Instance.m_iapMoney[4].getRMB());
                break;
            case 11:
                TSingleton<IapManage>.Instance.buyMoney(string.Empty, 5, TSingleton<IapManage>.Instance.m_iapMoney[5].getRMB());
                break;
            case 12:
                getLiBao(1);
                break;
            case 13:
                getLiBao(2);
                break;
            case 14:
                getBuyGoodsList(1);
                m_isBuyPropId = 5;
                m_isBuyPropSuccess = true;
                break;
            case 15:
                getBuyGoods(3);
                m_isBuyPropId = 3;
                m_isBuyPropSuccess = true;
                break;
            case 16:
                getBuyGoods(2);
                m_isBuyPropId = 2;
                m_isBuyPropSuccess = true;
                break;
            case 17:
                getBuyGoods(4);
                m_isBuyPropId = 4;
                m_isBuyPropSuccess = true;
                break;
            case 18:
                getBuyGoods(1);
                m_isBuyPropId = 1;
                m_isBuyPropSuccess = true;
                break;
            case 19:
                buyMoneyTask();
                break;
            case 20:
                getLiBao(3);
                break;
            case 21:
                getLiBao(4);
                break;
            case 22:
                getLiBao(5);
                break;

        }

        if (m_rmbCallBack != null)
        {
            m_rmbCallBack();
            m_rmbCallBack = null;
        }
    }


    //充值类型编号  code
    //充值类型编号对应RMB充值界面RMBGoods中数据如下
    //发送给SDK 调用SDK中的PAY接口请求
    //金额单位  为 分
    //查找对应的充值计费接口的数据
    public void RMBBuyGoods(int id)
    {
        // Sends the product index and the billing code for the current PhoneType to the Java
        // buyGoods method. Any exception, including running off Android, is only logged.
        Dictionary<string, object> d1 = new Dictionary<string, object>();

        d1.Add("openGoods_" + (id + 1), "购买" + (id + 1));
        TalkingDataGA.OnEvent("RMBBuy", d1);
        try
        {
            string code = string.Empty;
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            switch (PhoneType)
            {
                case 1:
                    code = TSingleton<BuyCodeManage>.Instance.m_IapName[id].getYDMM();
                    break;
                case 2:
                    code = TSingleton<BuyCodeManage>.Instance.m_IapName[id].getLT();
                    break;
                case 3:
                    code = TSingleton<BuyCodeManage>.Instance.m_IapName[id].getDX();
                    break;
            }
            m_buyCode = code;
            m_buyCodeId = id;
            jo.Call("buyGoods", id, code);

        }
        catch (System.Exception e)
        {
            Debug.Log("erpao" + e.ToString());
        }
    }
    //====================================================
    //用户信息
    public string getOrderId()
    {
        // Concatenates the device ID with year, month, day, hour, second and millisecond, each
        // taken from a separate DateTime.Now call, without separators or padding.
        string _orderId = string.Empty;
        _orderId = m_userMac + System.DateTime.Now.Year + System.DateTime.Now.Month + System.DateTime.Now.Day + System.DateTime.Now.Hour +
                                System.DateTime.Now.Second + System.DateTime.Now.Millisecond;
        return _orderId;
    }



    /// <summary>
    /// Encoded next-map index for each money region, five slots for regions 1..5.
    /// </summary>
    private string[] m_MoneyMap = new string[5];

    //增加角色经验
    public void addExperience(int num)
    {
        // Every 100 points give one level, and at most one level is gained per call: 90 + 30
        // becomes one more level with 20 left. A level-up refills energy, sets m_isLevelUp,
        // reports the level to the account and grants a reward: 5 Coin at levels 2 and 3, one item
        // kind at levels 4..7, and 3 Coin after that.
        if (num <= 0)
        {
            return;
        }
        Experience += num;
        if (Experience >= 100)
        {
            Experience -= 100;
            Level++;
            // account is null unless getMac has run, and this call then throws.
            account.SetLevel(Level);
            //“经验值为100，升级成功后经验转移到下一级里”
            EnergyNum = EnergyMaxNum;

            m_isLevelUp = true;
            //等级升级获得奖励,提醒用户继续拿枪
            if (Level == 2 || Level == 3)
            {
                addCoin(5);
            }
            else if (Level == 4)
            {
                addTargetFind(5);
            }
            else if (Level == 5)
            {
                addSlowTime(2);
            }
            else if (Level == 6)
            {
                addSpecilalBullet(2);
            }
            else if (Level == 7)
            {
                addBombNum(1);
            }
            else
            {
                addCoin(3);
            }
        }

        SaveDataThread();

    }


    //每天进入每日任务的可进入次数

    public void setEnterDailyNum(string enterNum)
    {
        m_enterDailyNum = DESC_.EncryptStaticData(enterNum);
    }

    public int getEnterDailyNum()
    {
        return Tools.getDecryptNumIntDefaultMin(m_enterDailyNum);
    }
    /// <summary>
    /// 判断是否可以进入任务
    /// </summary>
    /// <returns></returns>
    public bool canEnterDaily()
    {

        if (getEnterDailyNum() <= 0)
        {
            return false;
        }

        return true;
    }
    /// <summary>
    /// 减少进入的次数
    /// </summary>
    /// <returns></returns>
    public bool castEnterDailyNum()
    {
        if (canEnterDaily())
        {
            int _num = getEnterDailyNum();

            _num--;

            // Decrements only while the count is above zero, so it never goes negative here.
            setEnterDailyNum(_num + string.Empty);

            return true;
        }
        return false;
    }


    public void setDailyGunType(string gunType)
    {
        m_dailyGunType = DESC_.EncryptStaticData(gunType);
    }

    public int getDailyGunType()
    {
        return Tools.getDecryptNumIntDefaultMin(m_dailyGunType);
    }

    public void setDailyGunId(string gunId)
    {
        m_dailyGunId = DESC_.EncryptStaticData(gunId);
    }

    public int getDailyGunId()
    {
        return Tools.getDecryptNumIntDefaultMin(m_dailyGunId);
    }
    /// <summary>
    /// 获取每日试枪的枪实例
    /// </summary>
    /// <returns></returns>
    public GunStruct getDailyGun()
    {

        // The stored type and ID are 1-based, and the catalog is indexed from 0.
        return TSingleton<GunDataManage>.Instance.m_guns[(getDailyGunType() - 1)][(getDailyGunId() - 1)];
    }

    /// <summary>
    /// 每日试枪的枪升满后的精准度
    /// </summary>
    /// <returns></returns>
    public float getDailyGunMaxAcc()
    {
        // Base accuracy plus the accuracy bonus of every level row of Barrel, Muzzle and Stock,
        // which is the value at full upgrade of those three attributes.
        GunStruct dailyGun = getDailyGun();
        float maxAcc = dailyGun.getAccuracy();
        for (int i = 0; i < GunDataManage.GunMaxLevel; i++)
        {
            maxAcc += dailyGun.m_gunAttribute[(int)EnumUpdateAttribute.Barrel, i].getAccuracy();
            maxAcc += dailyGun.m_gunAttribute[(int)EnumUpdateAttribute.Muzzle, i].getAccuracy();
            maxAcc += dailyGun.m_gunAttribute[(int)EnumUpdateAttribute.Stock, i].getAccuracy();
        }
        return maxAcc;
    }

    /// <summary>
    /// 每日试枪的枪升满后的倍镜
    /// </summary>
    /// <returns></returns>
    public float getDailyGunMaxZoom()
    {
        GunStruct dailyGun = getDailyGun();
        float maxZoom = dailyGun.getZoom();
        for (int i = 0; i < GunDataManage.GunMaxLevel; i++)
        {
            maxZoom += dailyGun.m_gunAttribute[(int)EnumUpdateAttribute.Sights, i].getZoom();
        }
        return maxZoom;
    }

    /// <summary>
    /// 每日试枪的枪升满后的弹夹
    /// </summary>
    /// <returns></returns>
    public int getDailyGunMaxClip()
    {
        GunStruct dailyGun = getDailyGun();
        // Each row's clip value is truncated to int before it is summed, so fractional bonuses are
        // lost.
        int maxClip = (int)dailyGun.getClip();
        for (int i = 0; i < GunDataManage.GunMaxLevel; i++)
        {
            maxClip += (int)dailyGun.m_gunAttribute[(int)EnumUpdateAttribute.Clip, i].getClip();
        }
        return maxClip;
    }

    /// <summary>
    /// 每日试枪的枪升满后的热成像
    /// </summary>
    /// <returns></returns>
    public float getDailyGunMaxTheram()
    {
        GunStruct dailyGun = getDailyGun();
        float maxThermal = dailyGun.getThermal();
        for (int i = 0; i < GunDataManage.GunMaxLevel; i++)
        {
            maxThermal += dailyGun.m_gunAttribute[(int)EnumUpdateAttribute.Thermal, i].getThermal();
        }
        return maxThermal;
    }

    /// <summary>
    /// 猎杀任务教学用的枪
    /// </summary>
    /// <returns></returns>
    public GunStruct getTechKillTaskGun()
    {
        // Fixed catalog entry: third gun type, zero-based key 4.
        return TSingleton<GunDataManage>.Instance.m_guns[2][4];
    }

    public void setDailyRandTime(string time)
    {
        m_dailyRandTime = DESC_.EncryptStaticData(time);
    }

    public DateTime getDailyRandTime()
    {
        try
        {
            // Any decode or parse failure returns the current time, which loadData's new-day test
            // treats as the same day.
            return System.DateTime.Parse(DESC_.DecryptStaticData(m_dailyRandTime));
        }
        catch (System.Exception)
        {

        }
        return System.DateTime.Now;
    }

    public void setSevenDay(string sevenDay)
    {
        m_sevenDay = DESC_.EncryptStaticData(sevenDay);
    }

    public int getSevenDay()
    {
        return Tools.getDecryptNumIntDefaultMax(m_sevenDay);
    }

    public void setSevenDayState(string state)
    {
        m_sevenDayState = DESC_.EncryptStaticData(state);
    }

    public string getSevenDayState()
    {
        return DESC_.DecryptStaticData(m_sevenDayState);
    }


    /// <summary>
    /// 货币任务
    /// </summary>
    public void setMoneyMap(int map, string num)
    {
        m_MoneyMap[map - 1] = DESC_.EncryptStaticData(num);
    }

    public int getMoneyMap(int map)
    {
        // Returns the stored index plus one, a 1-based level. savePlayerData subtracts the one
        // again before writing.
        return Tools.getDecryptNumIntDefaultMin(m_MoneyMap[map - 1]) + 1;
    }

    //猎杀目标
    public int MapZhongjiChallenge
    {
        // Current 1-based kill-task level, offset-stored like MapRegion and rejecting values below
        // 1.
        get
        {
            lock (m_mapZhongjiChallengeObj)
            {
                return m_mapZhongjiChallenge - m_mapZhongjiChallengeOffset;
            }
        }
        set
        {
            if (value > 0)
            {
                m_mapZhongjiChallengeFake = value;
                lock (m_mapZhongjiChallengeObj)
                {
                    m_mapZhongjiChallengeOffset = m_rand.Next(-1000, 1000);
                    m_mapZhongjiChallenge = m_mapZhongjiChallengeFake + m_mapZhongjiChallengeOffset;
                }
            }
        }
    }

    //猎杀目标完成数量
    public void setKillTaskTotal(string num)
    {

        m_killTaskTotal = DESC_.EncryptStaticData(num);
    }

    public int getKillTaskTotal()
    {
        return Tools.getDecryptNumIntDefaultMin(m_killTaskTotal);
    }

    //主要更新游戏的任务信息
    public void addKillTaskToTal(int num)
    {
        // Adds kills to the running total and marks each award slot still at 0 whose limit is now
        // reached as 1. It also adds the kills to the count for the current level and, when
        // checkKillTask reports the level done, moves on to the next level.
        if (num <= 0)
        {
            return;
        }
        int _total = getKillTaskTotal() + num;

        for (int i = 0; i < TSingleton<KillTaskAwardManage>.Instance.m_killAward.Length; i++)
        {
            int _stateId = getKillAwardStateById(i);

            KillTaskAwardStruct _ktas = TSingleton<KillTaskAwardManage>.Instance.m_killAward[i];


            if (_ktas != null)
            {
                //每一个都是可以领取的
                if (_stateId == 0)
                {
                    // With limits of 10 and 30 and a new total of 12, only the first slot changes
                    // to 1.
                    if (_ktas.getLimitNum() <= _total)
                    {
                        setKillAwardStateById(i, 1);
                    }
                }
            }
        }
        setKillTaskTotal(_total + string.Empty);

        addLastLevelNum(num);


        if (checkKillTask() == 1)
        {

            // At the last level the counter is clamped back, and the per-level count and finish
            // flag stay as they are. Otherwise both restart for the new level.
            MapZhongjiChallenge++;
            if (MapZhongjiChallenge > TSingleton<MapManage>.Instance.m_killJob.Length)
            {
                MapZhongjiChallenge = TSingleton<MapManage>.Instance.m_killJob.Length;
            }
            else
            {
                setLastLevelNum(0 + string.Empty);
                setLevelFinish(0 + string.Empty);
            }
        }

        SaveDataThread();
    }
    //判断是否可以进入猎杀关卡
    public bool checkKillTaskTotal(int _level)
    {
        // _level is zero-based here.
        if (getKillTaskTotal() >= TSingleton<MapManage>.Instance.m_killJob[_level].getKillTaskShowNum())
        {

            return true;
        }

        return false;
    }
    public bool checkKillTaskFinish(int _level)
    {
        // Zero-based _level. Levels before the current one count as finished, and the current one
        // only once its finish flag is set.
        if (_level < (MapZhongjiChallenge - 1))
        {
            return true;
        }
        else if (_level == (MapZhongjiChallenge - 1))
        {
            if (getLevelFinish() >= 1)
            {
                return true;
            }

            return false;
        }

        return false;
    }

    /**
     * 1 表示猎杀目标完成
     * **/
    public int checkKillTask()
    {
        // Returns 1 when the total has reached the show count of table entry MapZhongjiChallenge
        // and the current level is finished, -2 when the count is reached but the level is not
        // finished, and -1 otherwise or from level 20 on. Using the 1-based level as a zero-based
        // index picks the row after the current level.
        if (MapZhongjiChallenge >= 20)
        {
            return -1;
        }
        if (getKillTaskTotal() >= TSingleton<MapManage>.Instance.m_killJob[MapZhongjiChallenge].getKillTaskShowNum())
        {
            if (getLevelFinish() >= 1)
            {
                return 1;
            }
            else
            {
                return -2;
            }

        }
        return -1;
    }


    public void setKillAwardState(string killAwardState)
    {
        m_killAwardState = DESC_.EncryptStaticData(killAwardState);
    }

    public string getKillAwardState()
    {
        return DESC_.DecryptStaticData(m_killAwardState);
    }

    public void setLastLevelNum(string num)
    {
        m_lastLevelNum = DESC_.EncryptStaticData(num);
    }

    public int getLastLevelNum()
    {
        return Tools.getDecryptNumIntDefaultMin(m_lastLevelNum);
    }

    public void addLastLevelNum(int num)
    {
        if (num <= 0)
        {
            return;
        }
        int _total = getLastLevelNum() + num;
        setLastLevelNum(_total + string.Empty);
    }

    public void setLevelFinish(string num)
    {
        m_levelFinish = DESC_.EncryptStaticData(num);
    }

    public int getLevelFinish()
    {
        return Tools.getDecryptNumIntDefaultMin(m_levelFinish);
    }

    //主要处理奖励物品的信息
    public bool getKillTaskAward(int id)
    {
        // The slot is set to 2 first. An id outside the state string makes that fail, and nothing
        // is granted.
        bool result = setKillAwardStateById(id, 2);
        if (result)
        {
            KillTaskAwardStruct _ktas = TSingleton<KillTaskAwardManage>.Instance.m_killAward[id];
            for (int i = 0; i < _ktas.getGoodsNum(); i++)
            {
                getGoods(_ktas.m_award[i].getMapType(), _ktas.m_award[i].getMapValue());
            }
            SaveDataThread();
        }

        return result;
    }

    //领取奖励
    public void getGoods(int _type, int _value)
    {
        if (_value <= 0)
        {
            return;
        }
        // Reward kinds: 1 bombs, 2 special bullets, 3 slow time, 4 target find, 6 Coin, 7 Money, 8
        // energy medicine. Kind 5 and any other kind grant nothing.
        switch (_type)
        {
            case 1:
                addBombNum(_value);
                break;
            case 2:
                addSpecilalBullet(_value);
                break;
            case 3:
                addSlowTime(_value);
                break;
            case 4:
                addTargetFind(_value);
                break;
            case 5:
                break;
            case 6:
                addCoin(_value);
                break;
            case 7:
                addMoney(_value);
                break;
            case 8:
                addEnergyMedic(_value);
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// 验证相应的奖励状态
    /// 0代表未领取
    /// 1代表已领取
    /// </summary>
    /// <returns></returns>
    public int getSevenDayStateById(int id)
    {
        // Day numbers are 1-based. A day outside the state string reads as 1, claimed, so it can
        // never be taken.
        if (id < 1)
        {
            return 1;
        }
        string stateInfo = getSevenDayState();
        char[] chars = stateInfo.ToCharArray();
        if (id > chars.Length)
        {
            return 1;
        }

        return int.Parse(chars[id - 1] + string.Empty);
    }

    //验证是否可以领取奖励
    public bool canGetSevenDay()
    {


        // Claimable only for days 1..7 whose state character is not 1.
        if (getSevenDay() > 7)
        {
            return false;
        }

        if (getSevenDayStateById(getSevenDay()) == 1)
        {
            return false;
        }

        return true;
    }

    //领取奖励
    public bool getSevenDayGoods()
    {
        if (canGetSevenDay())
        {

            // Marks the day as claimed before granting its goods through getGoods.
            SevenDayItem _sevenDayItem = TSingleton<SevenDayManage>.Instance.m_sevenDay[(getSevenDay() - 1)];

            setSevenDayStateById(getSevenDay());

            for (int i = 0; i < _sevenDayItem.m_count; i++)
            {
                getGoods(_sevenDayItem.m_goods[i].getGoodsId(), _sevenDayItem.m_goods[i].getGoodsNum());
            }
            m_alertSevenDay = false;
            return true;
        }
        return false;
    }
    /// <summary>
    /// 设置七日奖励为已领取
    /// </summary>
    /// <returns></returns>
    public bool setSevenDayStateById(int id)
    {
        if (id < 1)
        {
            return false;
        }
        string stateInfo = getSevenDayState();
        char[] chars = stateInfo.ToCharArray();
        if (id > chars.Length)
        {
            return false;
        }
        // Writes 1 at that day's position. The length of the state string never changes.
        chars[id - 1] = '1';
        string newState = new string(chars);

        setSevenDayState(newState);

        return true;
    }

    /// <summary>
    /// 验证相应的奖励状态
    /// 0代表可领取状态
    /// 1代表不可领取
    /// 2代表已经领取
    /// </summary>
    /// <returns></returns>
    public int getKillAwardStateById(int id)
    {
        // Slots outside the state string read as 0.
        if (id < 0)
        {
            return 0;
        }
        string stateInfo = getKillAwardState();
        char[] chars = stateInfo.ToCharArray();
        if (id >= chars.Length)
        {
            return 0;
        }

        return int.Parse(chars[id] + string.Empty);
    }

    /// <summary>
    /// Counts slots in state 1, meaning reached but not yet claimed.
    /// </summary>
    public int getKillAwardNotGetNum()
    {
        //共有多少种类型的猎杀目标奖励
        int _count = TSingleton<KillTaskAwardManage>.Instance.m_killAward.Length;
        //没有领取的推送信息
        int _notGet = 0;

        for (int i = 0; i < _count; i++)
        {
            int _state = getKillAwardStateById(i);

            if (_state == 1)
            {
                _notGet++;
            }
        }
        return _notGet;
    }
    /// <summary>
    /// 设置相应的领取奖励状态
    /// 0代表可领取状态
    /// 1代表不可领取
    /// 2代表已经领取
    /// </summary>
    /// <returns></returns>
    public bool setKillAwardStateById(int id, int state)
    {
        // Writes a single digit 0..2 into the state string. Returns false for a bad state or an id
        // outside the string, and never lengthens the string.
        if (id < 0 || state < 0 || state > 2)
        {
            return false;
        }
        string stateInfo = getKillAwardState();
        char[] chars = stateInfo.ToCharArray();
        if (id >= chars.Length)
        {
            return false;
        }
        chars[id] = char.Parse(string.Empty + state);
        string newState = new string(chars);

        setKillAwardState(newState);

        return true;
    }


    //出关火个数
    public void setBombNum(string num)
    {
        // Each item count is stored as encoded text. The add and cast methods decode it, change
        // it, encode it again and request a save.
        m_bombNum = DESC_.EncryptStaticData(num);
    }

    public int getBombNum()
    {
        return Tools.getDecryptNumIntDefaultMin(m_bombNum);
    }

    public void addBombNum(int num)
    {
        if (num <= 0)
        {
            return;
        }
        int _num = getBombNum() + num;
        setBombNum(string.Empty + _num);
        SaveDataThread();

    }

    public bool castBombNum(int num)
    {
        if (num <= 0)
        {
            return false;
        }



        // Refuses to go below zero and changes nothing in that case.
        int _num = getBombNum() - num;
        if (_num < 0)
        {
            return false;
        }
        Dictionary<string, object> d1 = new Dictionary<string, object>();

        d1.Add("useBomb", "使用火炮");
        TalkingDataGA.OnEvent("UseProps", d1);
        setBombNum(string.Empty + _num);

        SaveDataThread();

        return true;
    }

    //目标指引
    public void setTargetFind(string num)
    {
        m_targetFind = DESC_.EncryptStaticData(num);
    }

    public int getTargetFind()
    {
        return Tools.getDecryptNumIntDefaultMin(m_targetFind);
    }

    public void addTargetFind(int num)
    {
        if (num <= 0)
        {
            return;
        }
        int _num = getTargetFind() + num;
        setTargetFind(string.Empty + _num);

        SaveDataThread();
    }

    public bool castTargetFind(int num)
    {
        if (num <= 0)
        {
            return false;
        }
        int _num = getTargetFind() - num;
        if (_num < 0)
        {
            return false;
        }
        Dictionary<string, object> d1 = new Dictionary<string, object>();

        d1.Add("useTargetFind", "使用目标指引");
        TalkingDataGA.OnEvent("UseProps", d1);
        setTargetFind(string.Empty + _num);

        SaveDataThread();

        return true;
    }


    //时间凝聚
    public void setSlowTime(string num)
    {
        m_slowTime = DESC_.EncryptStaticData(num);
    }

    public int getSlowTime()
    {
        return Tools.getDecryptNumIntDefaultMin(m_slowTime);
    }

    public void addSlowTime(int num)
    {
        if (num <= 0)
        {
            return;
        }
        int _num = getSlowTime() + num;
        setSlowTime(string.Empty + _num);

        SaveDataThread();
    }

    public bool castSlowTime(int num)
    {
        if (num <= 0)
        {
            return false;
        }
        int _num = getSlowTime() - num;
        if (_num < 0)
        {
            return false;
        }
        Dictionary<string, object> d1 = new Dictionary<string, object>();

        d1.Add("useSlowTime", "使用时间凝聚");
        TalkingDataGA.OnEvent("UseProps", d1);
        setSlowTime(string.Empty + _num);

        SaveDataThread();

        return true;
    }

    //穿甲子弹
    public void setSpecilalBullet(string num)
    {
        m_specialBullet = DESC_.EncryptStaticData(num);
    }

    public int getSpecilalBullet()
    {
        return Tools.getDecryptNumIntDefaultMin(m_specialBullet);
    }

    public void addSpecilalBullet(int num)
    {
        if (num <= 0)
        {
            return;
        }
        int _num = getSpecilalBullet() + num;
        setSpecilalBullet(string.Empty + _num);

        SaveDataThread();
    }

    public bool castSpecilalBullet(int num)
    {
        if (num <= 0)
        {
            return false;
        }
        int _num = getSpecilalBullet() - num;
        if (_num < 0)
        {
            return false;
        }
        Dictionary<string, object> d1 = new Dictionary<string, object>();

        d1.Add("useSpecilalBullet", "使用穿甲子弹");
        TalkingDataGA.OnEvent("UseProps", d1);
        setSpecilalBullet(string.Empty + _num);

        SaveDataThread();

        return true;
    }

    //体力药膏
    public void setEnergyMedic(string num)
    {
        m_energyMedic = DESC_.EncryptStaticData(num);
    }

    public int getEnergyMedic()
    {
        return Tools.getDecryptNumIntDefaultMin(m_energyMedic);
    }

    public void addEnergyMedic(int num)
    {
        if (num <= 0)
        {
            return;
        }
        int _num = getEnergyMedic() + num;
        setEnergyMedic(string.Empty + _num);

        SaveDataThread();
    }

    /// <summary>
    /// Unlike the other cast methods, this one sends no analytics event; useEnergyMedic sends one
    /// instead.
    /// </summary>
    public bool castEnergyMedic(int num)
    {
        if (num <= 0)
        {
            return false;
        }
        int _num = getEnergyMedic() - num;
        if (_num < 0)
        {
            return false;
        }
        setEnergyMedic(string.Empty + _num);

        SaveDataThread();

        return true;
    }


    /// <summary>
    /// Encoded state per achievement: below 1 not reached, 1 claimable, 2 claimed.
    /// </summary>
    private string[] m_playerAchievement = new string[50];
    /// <summary>
    /// 设置成就领取状态
    /// </summary>
    /// <param name="id"></param>
    /// <param name="type"></param>
    public void setAchievementType(int id, string type)
    {
        if (id < 0 || id > 50)
        {
            return;
        }
        m_playerAchievement[id] = DESC_.EncryptStaticData(type);
    }

    /// <summary>
    /// 获取成就领取状态
    /// </summary>
    /// <returns></returns>
    public int getAchievementType(int id)
    {
        if (id < 0 || id > 50)
        {
            return -1;
        }
        return Tools.getDecryptNumIntDefaultMin(m_playerAchievement[id]);
    }

    /// <summary>
    /// 判断成就是否达到
    /// </summary>
    /// <returns></returns>
    public int getAchievementValue(int id)
    {
        if (id < 0 || id > 50)
        {
            return -1;
        }

        // Each achievement reads the total at index type minus one, capped at its target: a total
        // of 12 against a target of 10 reads as 10.
        int _value = TSingleton<AchievementManage>.Instance.m_achievement[id].type - 1;


        int _maxValue = getAchievementMaxValue(id);
        int _maxV = getPlayerTotal(_value);

        return _maxV >= _maxValue ? _maxValue : _maxV;
    }

    /// <summary>
    /// 获取最大等级
    /// </summary>
    /// <returns></returns>
    public int getAchievementMaxValue(int id)
    {
        if (id < 0 || id > 50)
        {
            return -1;
        }
        return TSingleton<AchievementManage>.Instance.m_achievement[id].getValue();
    }


    /// <summary>
    /// Encoded counters behind the achievements. This class bumps 33 for each gun obtained, 34 when
    /// an attribute reaches the maximum, and 35..37 when a whole gun of type 1..3 is maxed.
    /// </summary>
    private string[] m_playerTotal = new string[38];

    public void setPlayerTotal(int id, string type)
    {
        if (id < 0 || id > 38)
        {
            return;
        }
        m_playerTotal[id] = DESC_.EncryptStaticData(type);
    }

    public int getPlayerTotal(int id)
    {
        if (id < 0 || id > 38)
        {
            return -1;
        }
        return Tools.getDecryptNumIntDefaultMin(m_playerTotal[id]);
    }


    public void addPlayerTotal(int id, int num)
    {
        if (id < 0 || id > 38 || num <= 0)
        {
            return;
        }
        int pressentValue = getPlayerTotal(id);
        pressentValue += num;
        setPlayerTotal(id, pressentValue + string.Empty);
    }

    // 0000结构0123为引导 456为非小型新手指引

    public void setSmallGuide(string smallGuide)
    {
        m_smallGuide = DESC_.EncryptStaticData(smallGuide);
    }

    public int getSmallGuide()
    {
        return Tools.getDecryptNumIntDefaultMin(m_smallGuide);
    }


    public int getSmallGuideByIndex(int id)
    {
        int result = getSmallGuide();
        // Reads bit id - 1 of the decoded number: id 3 reads bit 2, so a value of 4 returns 1.
        return (result >> (id - 1)) & 1;
    }

    public void setSmallGuideByIndex(int id)
    {
        int result = getSmallGuide();
        result = (1 << (id - 1)) | result;
        setSmallGuide(result + string.Empty);
    }

    public int getSmallGuideId()
    {
        // Returns the first clear bit as a 1-based index, scanning 30 bits, or -1 when all of them
        // are set.
        int result = getSmallGuide();
        for (int i = 0; i < 30; i++)
        {
            int _chickResult = (result >> i) & 1;
            if (_chickResult == 0)
            {
                return i + 1;
            }
        }
        return -1;
    }

    //是否为新手
    public int BoolGuide
    {
        get { return m_boolGuide; }
        set
        {
            m_boolGuide = value;
        }
    }

    //新手指引用到的变量  第一位表示进入关卡提示  第二位为目标指引 第三位为时间凝聚  第四位为狙击介绍  第五位为道具栏使用 第六位为商店

    public void setGuide(string guide)
    {
        m_guide = DESC_.EncryptStaticData(guide);
    }

    public int getGuide()
    {
        return Tools.getDecryptNumIntDefaultMin(m_guide);
    }


    public int getGuideByIndex(int id)
    {
        int result = getGuide();
        return (result >> (id - 1)) & 1;
    }

    public void setGuideByIndex(int id)
    {
        int result = getGuide();
        result = (1 << (id - 1)) | result;
        setGuide(result + string.Empty);

        // Every change to the main guide bits also clears all small-guide bits.
        setSmallGuide("0");

        SaveDataThread();
    }

    public void castGuidByIndex(int id)
    {
        int result = getGuide();
        // Clears only bit id - 1: clearing id 2 turns 7 into 5.
        result = ~(1 << (id - 1)) & result;
        setGuide(result + string.Empty);

        setSmallGuide("0");

        SaveDataThread();
    }

    public int getGuideId()
    {
        // With guide 11 (bits 0, 1 and 3 set), the first clear bit is bit 2, so 3 is returned.
        int result = getGuide();
        for (int i = 0; i < 30; i++)
        {
            int _chickResult = (result >> i) & 1;
            if (_chickResult == 0)
            {
                return i + 1;
            }
        }
        return -1;
    }


    //玩家RMB充值数量
    public void setRMB(string RMB)
    {

        try
        {
            // Non-numeric text and negative numbers are both stored as 0.
            int _num = int.Parse(RMB);
            if (_num < 0)
            {
                RMB = "0";
            }
        }
        catch (System.Exception)
        {
            RMB = "0";
        }
        m_RMB = DESC_.EncryptStaticData(RMB);
    }

    public int getRMB()
    {
        int valueNum = Tools.getDecryptNumIntDefaultMin(m_RMB);

        if (valueNum < 0)
        {
            valueNum = 0;
        }

        return valueNum;
    }

    public void addRMB(int num)
    {
        if (num <= 0)
        {
            return;
        }

        // Any single addition above 30 is ignored entirely.
        if (num > 30)
        {
            return;
        }

        int _num = num + getRMB();
        setRMB(_num + string.Empty);

        // The running total raises the energy maximum by tier: 2..4 to 11, 5..9 to 12, and 10 or
        // more to 13, each only while the maximum is at or below the tier beneath. With a total of
        // 6 and a maximum of 10, it becomes 12.
        if (_num >= 2 && _num < 5)
        {
            if (EnergyMaxNum <= 10)
            {
                EnergyMaxNum = 11;
            }
        }
        else if (_num >= 5 && _num < 10)
        {
            if (EnergyMaxNum <= 11)
            {
                EnergyMaxNum = 12;
            }
        }
        else if (_num >= 10)
        {
            if (EnergyMaxNum <= 12)
            {
                EnergyMaxNum = 13;
            }
        }

        SaveDataThread();
    }
    //解锁信息
    //000100 6位每一位代表一个解锁信息  从左到右 0 1 2  飞卡  驱魔  市区  沙漠  夜袭  追逃

    public void setLock(string info)
    {
        m_lockInfo = DESC_.EncryptStaticData(info);
    }

    public string getLock()
    {
        return DESC_.DecryptStaticData(m_lockInfo);
    }

    /// <summary>
    /// Flags are 1-based, and ids outside 1..6 read as 0. Flags 5 and 6 read -1 unless flag 1, 2 or
    /// 4 is set, so with 001000 flag 5 reads -1.
    /// </summary>
    public int getLockInfo(int id)
    {
        if (id < 1 || id > 6)
        {
            return 0;
        }
        string _currInfo = getLock();
        char[] chars = _currInfo.ToCharArray();

        // The lock string must have at least id characters; a shorter one makes the index throw.
        int _result = int.Parse(chars[id - 1] + string.Empty);

        if (id == 5 || id == 6)
        {
            if (int.Parse(chars[0] + string.Empty) == 1 ||
                int.Parse(chars[1] + string.Empty) == 1 ||
                int.Parse(chars[3] + string.Empty) == 1)
            {

            }
            else
            {
                _result = -1;
            }
        }

        return _result;
    }

    public void setLockInfo(int id)
    {
        if (id < 1 || id > 6)
        {
            return;
        }
        string _currInfo = getLock();
        char[] chars = _currInfo.ToCharArray();

        // Sets the flag to 1. No method here ever clears a flag.
        chars[id - 1] = '1';
        string newInfo = new string(chars);
        setLock(newInfo);
        SaveDataThread();
    }

    //无论如何必须 取得尚未购买的礼包信息
    public int getNotBuyId()
    {
        string _currInfo = getLock();

        char[] chars = _currInfo.ToCharArray();

        // Returns the first unset flag, skipping the third, as a 1-based id, or 1 when all are
        // set: 001000 gives 1, and 111000 gives 4.
        for (int i = 0; i < chars.Length; i++)
        {
            int _result = int.Parse(chars[i] + string.Empty);
            if (_result == 0)
            {
                if (i != 2)
                {
                    return i + 1;
                }
            }


        }
        return 1;
    }



    //********
    //每隔固定的时间会新增一个体力

    public void setEnergyNumAddTime(int time)
    {
        m_eneryNumAddTime = DESC_.EncryptStaticData(time + string.Empty);
    }

    public int getEnergyNumAddTime()
    {
        return Tools.getDecryptNumIntDefaultMax(m_eneryNumAddTime);
    }


    public void TestAddMoney()
    {

        // Requires both the local m_isTestAdd flag and the Umeng config value AddMoney to equal
        // true.
        if (!m_isTestAdd)
        {
            return;
        }
        string isTestAdd = Umeng.Analytics.GetConfigParamForKey("AddMoney");
        if (isTestAdd == null || string.Empty.Equals(isTestAdd))
        {
            return;
        }
        if ("true".Equals(isTestAdd))
        {
            addMoney(10000);
            addCoin(1000);
            addTargetFind(2);
            addSlowTime(2);
            addSpecilalBullet(2);
            addBombNum(1);
        }
    }

    /// <summary>
    /// 购买每日进入次数
    /// </summary>
    /// <returns></returns>
    public bool buyDailyEnterNum()
    {

        // Works only when today's entries are used up. It costs 5 Coin, restores 3 entries and
        // rolls a new daily gun, which also resets the daily level.
        if (getEnterDailyNum() <= 0)
        {
            if (castCoin(5))
            {
                Dictionary<string, object> d1 = new Dictionary<string, object>();

                d1.Add("buyDailyEnter", "购买每日试枪次数");
                TalkingDataGA.OnEvent("buyProps", d1);
                setEnterDailyNum("3");
                randDailyGun();
                return true;
            }
        }
        return false;
    }
}
