// 인 게임의 전반적인 요소들을 관리한다.
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using Game;
using System;

/// <summary>
/// Runs the in-game session as a scene singleton. On Start it loads saved progress (stage, round,
/// kills, level, experience and deaths) from EncryptedPlayerPrefs into public fields, then keeps
/// those fields, the NGUI labels and the stored values in step as play goes on. Resource and kill
/// gains come in through SavePlusNums, which adds to the stored value; for kills it also advances
/// rounds, and reaching missionRound triggers CompleteLevel. Completion runs a timed chain of
/// CompleteLevel, FadeOutStart, FadeOut and LoadNextLevel, which moves the stage up on a win or
/// down on a death, saves it and loads the next scene. SaveDataM performs a rebirth: it gathers the
/// values to keep, wipes PlayerPrefs, writes those values back and restarts.
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first GameManager to run Awake; other scripts and getPlayer reach the manager
    /// through it.
    /// </summary>
    public static GameManager instance = null;

    public GameObject screenPanel;
    public GameObject screenPanelAdView;
    public GameObject screenPanelAdCoinView;
    public GameObject screenPanelReView;

    public StatsUpController pannel_StatUp;
    public InventoryController pannel_Inventory;

    /// <summary>
    /// Full-screen fade sprite whose alpha FadeIn and FadeOut tween; m_fDuration sets both the
    /// tween length and the waits around it.
    /// </summary>
    public UISprite m_Fade;
    public float m_fDuration = 1.0f;
    public GameObject loadingObj;
    /// <summary>
    /// Scene name handed to the loading object; LoadNextLevel and ReStart both set it to the same
    /// scene and also store it under the NextSecneName player pref.
    /// </summary>
    private string nextSecneName;

    public GameObject uPlayer;

    public bool testmode;
    public GameObject RebirthMenu;

    /// <summary>
    /// Soul gems carried through a rebirth: SaveDataM sets it to the stored SoulGem plus three
    /// times the stored level, and LoadDataM writes it back after the wipe.
    /// </summary>
    public int savesoulGemNum;

    /// <summary>
    /// Comma-joined list of every Stat{i}LvM value, built by SaveDataM and split again by
    /// LoadDataM.
    /// </summary>
    public string userStatsM;

    [Header("SoulGem")]
    public int SoulGemCount;
    public UILabel soulgemLabel;
    public UISprite uisoulgemSprite;

    /// <summary>
    /// Holds the stored level during a rebirth; the reward shown and granted is three times this
    /// value.
    /// </summary>
    public int SoulGemCountRebirth;
    public UILabel soulgemLabelRebirth;


    [Header("Gold")]
    public int GoldCount;
    public UILabel goldLabel;
    public UISprite uigoldSprite;

    [Header("SynGem")]
    public int SynGemCount;
    public UILabel syngemLabel;
    public UISprite uisyngemSprite;

    [Header("Inven")]
    public int InvenUpCash;

    [Header("Time")]
    public int startTime;
    public UILabel timeLabel;
    private bool showWinScreen;
    /// <summary>
    /// Set by CompleteLevel; Timer stops counting once it is true.
    /// </summary>
    public bool completed;

    [Header("Stage")]
    public int StageCount;
    public int currentStage;
    public bool autoPlay;
    public UILabel currentStageLabel;
    public int BestStage;

    [Header("Round")]
    public int Round;
    public int currentRound;
    /// <summary>
    /// Not assigned in this class; checkCur and SavePlusNums end the level once currentRound
    /// reaches it.
    /// </summary>
    public int missionRound;
    public UILabel currentRoundLabel;

    [Header("Wave")]
    public bool gamePlay;
    public int Wave;
    public int currentWave;

    [Header("Killing")]
    public int totalKillCount;

    public int currentEnemyCount;
    public int currentKillCount;
    /// <summary>
    /// Kills needed to finish a round; when SavePlusNums reaches it, the kill count resets and a
    /// round is added.
    /// </summary>
    public int missionKillCount;

    public UILabel currentkillCountLabel;
    public UILabel totalkillCountLabel;

    [Header("Level Exp")]
    public int currentlevel;
    public int EXP;
    /// <summary>
    /// Experience needed at the current level, 50 × level²; level 3, for example, needs 450.
    /// </summary>
    public int expnextlevel;

    public UILabel currentLvLabel;
    public UILabel currentEXPLabel;
    public UIProgressBar EXPBar;

    [Header("PlayerStat")]
    public int pAtt;
    public int ptHp;
    public int ptHpMax;

    public UILabel pAttLabel;
    public UILabel ptHpLabel;

    [Header("Check")]
    public bool canBossGo;
    public bool playerDead;
    public bool endlessMode;
    public bool bossGo;
    public bool subcam;
    public bool freecam;

    [Header("DataM")]
    public UILabel currentType;
    public UILabel currentElement;

    public int currentDie;
    public int synNum;
    public int sellNum;
    public int labNum;
    public int geneticNum;

    /// <summary>
    /// CoinSend is the ad coin reward that checkAdCoinNum computes from the current stage.
    /// </summary>
    [Header("ADCoin")]
    public int CoinSend;

    /// <summary>
    /// Keeps the first instance; a later duplicate destroys its whole GameObject, so only one
    /// manager answers to instance.
    /// </summary>
    void Awake()
    {
        if (instance == null)
            instance = this;
        else if (instance != this)
            Destroy(gameObject);
    }

    void Start()
    {
        // Keeps the device screen from sleeping during play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // The key array is filled before any EncryptedPlayerPrefs call below, so every load in
        // Start works with these keys.
        EncryptedPlayerPrefs.keys = new string[5]; // 암호화 비번
        EncryptedPlayerPrefs.keys[0] = "KEY_PLACEHOLDER_0";
        EncryptedPlayerPrefs.keys[1] = "KEY_PLACEHOLDER_1";
        EncryptedPlayerPrefs.keys[2] = "KEY_PLACEHOLDER_2";
        EncryptedPlayerPrefs.keys[3] = "KEY_PLACEHOLDER_3";
        EncryptedPlayerPrefs.keys[4] = "KEY_PLACEHOLDER_4";

        // The panels start hidden; screenPanelAdCoinView is left as it is.
        screenPanel.SetActive(false);
        screenPanelAdView.SetActive(false);
        screenPanelReView.SetActive(false);

        completed = false;
        gamePlay = false;
        canBossGo = false;
        playerDead = false;

        CheckCamMode();


        // The check calls depend on their order: checkStage runs before checkCurStage, checkLevel
        // before checkEXP because UpdateEXP derives expnextlevel from currentlevel, and
        // checkCurKill and checkRound before checkCur, which compares their results.
        checkStage();

        checkCurStage();
        checkCurKill();
        checkRound();
        checkLevel();
        checkEXP();
        checkCur();

        checkDie();
        checkTotalKill();
        checkBestStage();

        // checkAdCoinNum uses currentStage, which checkCurStage has already loaded.
        checkAd();
        checkAdCoinNum();
        StartCoroutine(FadeIn());
        StartCoroutine(Timer());
        // Starts a once-a-second poll for the player object.
        FindTarget();
    }

    void CheckCamMode()
    {
        // A stored 1 gives freecam false; any other stored value gives true, and a missing key is
        // created as 0 with freecam true.
        if (EncryptedPlayerPrefs.HasKey("CamFreeMode"))
        {


            int camfree = EncryptedPlayerPrefs.GetInt("CamFreeMode");
            if (camfree == 1)
            {
                freecam = false;
            }
            else
            {
                freecam = true;
            }
        }
        else
        {
            EncryptedPlayerPrefs.SetInt("CamFreeMode", 0);
            freecam = true;
        }


    }

    /// <summary>
    /// 플레이어 타겟을 검색하는 함수
    /// </summary>
    void FindTarget()
    {
        // Schedules getPlayer one second later; getPlayer calls back here until gamePlay is set,
        // so the two form a polling loop.
        Invoke("getPlayer", 1.0f);
    }

    void getPlayer()
    {
        // Until gamePlay turns true, uPlayer stays unset, so ReLoadPlayerStat and UpdateLv, which
        // use uPlayer, need this lookup to have succeeded first.
        if (instance.gamePlay) //게임시작하면
        {
            uPlayer = GameObject.FindWithTag("Player"); // 타겟정하고
        }
        else
        {
            FindTarget();
        }

        // Labels refresh on every poll, including the polls before the player is found.
        checkLabels();
    }

    public void ReLoadPlayerStat()
    {
        // Asks the player's CharacterAttribute to reload its stats; requires uPlayer from
        // getPlayer.
        uPlayer.GetComponent<CharacterAttribute>().getStats();
    }

    public void PPdeleteAll()
    {
        // Clears every Unity player pref, not only the keys this class writes.
        PlayerPrefs.DeleteAll();
    }
    void GetSystemTime()
    {
        string theDay = System.DateTime.Now.ToLongDateString();
        string year = System.DateTime.Now.ToString("yyyy");

        System.DateTime StartDT = System.Convert.ToDateTime("2012/05/07 08:00");
        System.DateTime EndDT = System.Convert.ToDateTime("2012/05/10 10:20");
        System.TimeSpan ts = EndDT - StartDT;
        int RestDay = ts.Days;
        int RestHour = ts.Hours;
        int RestMinute = ts.Minutes;

        Debug.Log(RestDay);
        Debug.Log(RestHour);
        Debug.Log(RestMinute);

        DateTime now = DateTime.Now;
        Debug.Log(now.ToString("hh:mm tt"));
        Debug.Log(now.ToString("MM/dd/yyyy"));
    }

    //---------------------------------- saveUpgradeData-------------------------------------------
    //soulgem
    public void checkSoulGem()
    {
        // A missing key gives 0 in memory without writing a key; checkGold and checkSynGem behave
        // the same way.
        if (EncryptedPlayerPrefs.HasKey("SoulGem")) //소울젬이 있다면
        {
            SoulGemCount = EncryptedPlayerPrefs.GetInt("SoulGem"); //로드
        }
        else //없다면
        {
            SoulGemCount = 0; //처음실행카운트 = 0
        }
    }

    //gold
    public void checkGold()
    {
        if (EncryptedPlayerPrefs.HasKey("Gold")) //골드가 있다면
        {
            GoldCount = EncryptedPlayerPrefs.GetInt("Gold"); //로드
        }
        else //없다면
        {
            GoldCount = 0; //처음실행카운트 = 0
        }
    }


    //SynGem
    public void checkSynGem()
    {
        if (EncryptedPlayerPrefs.HasKey("SynGem")) //신젬이 있다면
        {
            SynGemCount = EncryptedPlayerPrefs.GetInt("SynGem");
        }
        else //없다면
        {
            SynGemCount = 0;
        }
    }

    void checkStage()
    {
        if (EncryptedPlayerPrefs.HasKey("Stage")) //스테이지가 있다면
        {

            // A stored Stage of 1 or less leaves StageCount at its current value; only a missing
            // key sets it to 1.
            if (EncryptedPlayerPrefs.GetInt("Stage") > 1) //1보다 크면
            {
                StageCount = EncryptedPlayerPrefs.GetInt("Stage");  //스테이지카운트 = 로드
            }
        }
        else
        {
            StageCount = 1; //처음실행카운트 = 1
        }
    }

    //스테이지 로드
    void checkCurStage()
    {
        if (EncryptedPlayerPrefs.HasKey("CurStage")) //스테이지가 있다면
        {

            // A stored value of 1 or less, including the 0 that LoadNextLevel saves after a death
            // on stage 1, is read back as stage 1.
            if (EncryptedPlayerPrefs.GetInt("CurStage") > 1) //1보다 크면
            {
                currentStage = EncryptedPlayerPrefs.GetInt("CurStage");  //현재스테이지 = 로드
            }
            else if (EncryptedPlayerPrefs.GetInt("CurStage") <= 1)
            {
                currentStage = 1;
            }
        }
        else
        {
            currentStage = 1; //처음실행카운트 = 1
            // The CurStage key itself is first written by SaveGameStage.
            EncryptedPlayerPrefs.SetInt("Stage", currentStage); //스테이지카운트도 만들어버린다.
        }
    }

    void checkBestStage()
    {
        if (EncryptedPlayerPrefs.HasKey("BestStage")) //만약 저장된 최고 스테이지가 있다면
        {
            BestStage = EncryptedPlayerPrefs.GetInt("BestStage");
        }
        else   //처음한다면
        {
            BestStage = 1;
            EncryptedPlayerPrefs.SetInt("BestStage", BestStage);
        }
    }

    //라운드 로드
    void checkRound()
    {
        // The stored round is taken as it is, including the 0 that resetCur writes.
        if (EncryptedPlayerPrefs.HasKey("CurRound")) //만약 저장된 라운드가 있다면 오우
        {
            currentRound = EncryptedPlayerPrefs.GetInt("CurRound");

        }
        else   //처음한다면
        {
            currentRound = 1;
        }
    }

    void checkWave()
    {
        if (EncryptedPlayerPrefs.HasKey("CurWave")) //만약 저장된 웨이브가 있다면 오우
        {

            if (EncryptedPlayerPrefs.GetInt("CurWave") > 1) //1보다 크면
            {
                currentWave = EncryptedPlayerPrefs.GetInt("CurWave");  //현재웨이브 = 로드
            }
        }
        else   //처음한다면
        {
            currentWave = 1; //처음실행카운트 = 1
        }
    }


    //킬로드
    void checkCurKill()
    {
        if (EncryptedPlayerPrefs.HasKey("CurKill")) //만약 저장된 킬이 있다면 오우
        {
            currentKillCount = EncryptedPlayerPrefs.GetInt("CurKill");

        }
        else   //처음한다면
        {
            currentKillCount = 0;

        }
    }

    void checkTotalKill()
    {
        if (EncryptedPlayerPrefs.HasKey("TotalKill")) //만약 저장된 킬이 있다면 오우
        {
            totalKillCount = EncryptedPlayerPrefs.GetInt("TotalKill");

        }
        else   //처음한다면
        {
            totalKillCount = 0;

        }
    }

    void checkLevel()
    {
        if (EncryptedPlayerPrefs.HasKey("Lv")) //만약 저장된 렙이 있다면 오우
        {
            currentlevel = EncryptedPlayerPrefs.GetInt("Lv");

        }
        else   //처음한다면
        {
            currentlevel = 1;
            EncryptedPlayerPrefs.SetInt("Lv", currentlevel);

        }
    }
    void checkEXP()
    {
        if (EncryptedPlayerPrefs.HasKey("EXP")) //만약 저장된 경험치가 있다면
        {
            EXP = EncryptedPlayerPrefs.GetInt("EXP");

        }
        else   //처음한다면
        {
            EXP = 0;

        }
        // Adding 0 changes no experience but computes expnextlevel, the bar fill and the label
        // from the loaded level and EXP, which is why checkLevel must run first.
        UpdateEXP(0);
    }

    void checkDie()
    {
        if (EncryptedPlayerPrefs.HasKey("TotalDie")) //만약 저장된 사망 횟수가 있다면
        {
            currentDie = EncryptedPlayerPrefs.GetInt("TotalDie");

        }
        else   //처음한다면
        {
            currentDie = 0;
        }
    }

    void checkCur()
    {
        // Works only on in-memory values. A loaded kill count at or above missionKillCount adds
        // one round without saving it or resetting the kills, and a round at or above missionRound
        // starts CompleteLevel straight from Start.
        if (currentKillCount >= missionKillCount)
        {
            currentRound++;
        }
        if (currentRound >= missionRound)
        {
            CompleteLevel();
        }
    }


    void checkSynNum()
    {
        // Unlike the resources, a missing counter is written back as 0, so the key exists after
        // the first call; the sell, lab and genetic counters do the same.
        if (EncryptedPlayerPrefs.HasKey("SynNum"))
        {
            synNum = EncryptedPlayerPrefs.GetInt("SynNum");
        }
        else   //처음한다면
        {
            synNum = 0;
            EncryptedPlayerPrefs.SetInt("SynNum", synNum);
        }
    }

    void checkSellNum()
    {
        if (EncryptedPlayerPrefs.HasKey("SellNum"))
        {
            sellNum = EncryptedPlayerPrefs.GetInt("SellNum");
        }
        else   //처음한다면
        {
            sellNum = 0;
            EncryptedPlayerPrefs.SetInt("SellNum", sellNum);
        }
    }

    void checkLabNum()
    {
        if (EncryptedPlayerPrefs.HasKey("LabNum"))
        {
            labNum = EncryptedPlayerPrefs.GetInt("LabNum");
        }
        else   //처음한다면
        {
            labNum = 0;
            EncryptedPlayerPrefs.SetInt("LabNum", labNum);
        }
    }

    void checkGeneticNum()
    {
        if (EncryptedPlayerPrefs.HasKey("GeneticNum"))
        {
            geneticNum = EncryptedPlayerPrefs.GetInt("GeneticNum");
        }
        else   //처음한다면
        {
            geneticNum = 0;
            EncryptedPlayerPrefs.SetInt("GeneticNum", geneticNum);
        }
    }


    void checkAd()
    {
        AdsUnityController.instance.AdCheck();
    }

    public void checkAdCoinNum()
    {
        // The ad coin reward starts at 500 and rises by 250 per stage; stage 4 gives 500 + 4 × 250
        // = 1500.
        CoinSend = 500 + (currentStage * 250);
    }


    //-----------------------------------

    void resetCur()
    {
        // Writes 0 to both keys; checkRound then loads round 0 rather than its first-run value of
        // 1.
        EncryptedPlayerPrefs.SetInt("CurRound", 0);
        EncryptedPlayerPrefs.SetInt("CurKill", 0);
    }






    //--------------------------------------CheckLabel-----------------------
    public void checkLabels()
    {
        // Reloads the three resources from storage first, so the labels show stored totals rather
        // than stale fields; here they appear without thousand separators, unlike in
        // checkLabelsInfo.
        checkSynGem();
        checkSoulGem();
        checkGold();
        syngemLabel.text = "" + SynGemCount;
        soulgemLabel.text = "" + SoulGemCount;
        goldLabel.text = "" + GoldCount;
        currentStageLabel.text = string.Format("{0}", currentStage);
        // The counters load before totalkillCountLabel below, which displays them.
        checkSynNum();
        checkSellNum();
        checkLabNum();
        checkGeneticNum();

        // The bracketed codes are NGUI colour and style tags: [39b4ff] colours the level number
        // and [B] makes it bold.
        currentLvLabel.text = LocalizationManager.instance.G("i0") + ". [39b4ff][B]" + currentlevel;
        currentEXPLabel.text = EXP + "/" + expnextlevel;

        currentRoundLabel.text = LocalizationManager.instance.G("i1") + currentRound;
        currentkillCountLabel.text =LocalizationManager.instance.G("i2") + currentKillCount.ToString() + " / " + missionKillCount;

        // Seven lines under label keys i3 to i9: BestStage, totalKillCount, currentDie, sellNum,
        // synNum, labNum and geneticNum, each value in [48f248].
        totalkillCountLabel.text =
            "[FFFFFF]" + LocalizationManager.instance.G("i3") + "[48f248]" + BestStage +
            "\n[FFFFFF]" + LocalizationManager.instance.G("i4") + "[48f248]" + totalKillCount +
            "\n[FFFFFF]" + LocalizationManager.instance.G("i5") + "[48f248]" + currentDie +
            "\n[FFFFFF]" + LocalizationManager.instance.G("i6") + "[48f248]" + sellNum +
            "\n[FFFFFF]" + LocalizationManager.instance.G("i7") + "[48f248]" + synNum +
            "\n[FFFFFF]" + LocalizationManager.instance.G("i8") + "[48f248]" + labNum +
            "\n[FFFFFF]" + LocalizationManager.instance.G("i9") + "[48f248]" + geneticNum;



        // Shows the stored values PlusType1 to PlusType11 under the t32 heading; each key is built
        // as "PlusType" + n, so n = 10 reads PlusType10.
        currentType.text =
            "[f6a855][b]" + LocalizationManager.instance.G("t32") + "[/b]" +
            "\n[FFFFFF]" + LocalizationManager.instance.G("")+" [48f248]" + EncryptedPlayerPrefs.GetInt("PlusType" + 1) +
            "\n[FFFFFF]" + LocalizationManager.instance.G("") + " [48f248]" + EncryptedPlayerPrefs.GetInt("PlusType" + 2) +
            "\n[FFFFFF]" + LocalizationManager.instance.G("") + " [48f248]" + EncryptedPlayerPrefs.GetInt("PlusType" + 3) +
            "\n[FFFFFF]" + LocalizationManager.instance.G("") + " [48f248]" + EncryptedPlayerPrefs.GetInt("PlusType" + 4) +
            "\n[FFFFFF]" + LocalizationManager.instance.G("") + " [48f248]" + EncryptedPlayerPrefs.GetInt("PlusType" + 5) +
            "\n[FFFFFF]" + LocalizationManager.instance.G("") + " [48f248]" + EncryptedPlayerPrefs.GetInt("PlusType" + 6) +
            "\n[FFFFFF]" + LocalizationManager.instance.G("") + " [48f248]" + EncryptedPlayerPrefs.GetInt("PlusType" + 7) +
            "\n[FFFFFF]" + LocalizationManager.instance.G("") + " [48f248]" + EncryptedPlayerPrefs.GetInt("PlusType" + 8) +
            "\n[FFFFFF]" + LocalizationManager.instance.G("") + " [48f248]" + EncryptedPlayerPrefs.GetInt("PlusType" + 9) +
            "\n[FFFFFF]" + LocalizationManager.instance.G("") + " [48f248]" + EncryptedPlayerPrefs.GetInt("PlusType" + 10) +
            "\n[FFFFFF]" + LocalizationManager.instance.G("") + " [48f248]" + EncryptedPlayerPrefs.GetInt("PlusType" + 11) +
            "\n";
        // Shows PlusElement1 to PlusElement11 under t33, each line labelled with the matching sben
        // key.
        currentElement.text =
            "[f6a855][b]" + LocalizationManager.instance.G("t33") + "[/b]" +
            "\n[FFFFFF]" + LocalizationManager.instance.G("sben1") +" [48f248]" + EncryptedPlayerPrefs.GetInt("PlusElement" + 1) +
            "\n[FFFFFF]" + LocalizationManager.instance.G("sben2") + " [48f248]" + EncryptedPlayerPrefs.GetInt("PlusElement" + 2) +
            "\n[FFFFFF]" + LocalizationManager.instance.G("sben3") + " [48f248]" + EncryptedPlayerPrefs.GetInt("PlusElement" + 3) +
            "\n[FFFFFF]" + LocalizationManager.instance.G("sben4") + " [48f248]" + EncryptedPlayerPrefs.GetInt("PlusElement" + 4) +
            "\n[FFFFFF]" + LocalizationManager.instance.G("sben5") + " [48f248]" + EncryptedPlayerPrefs.GetInt("PlusElement" + 5) +
            "\n[FFFFFF]" + LocalizationManager.instance.G("sben6") + " [48f248]" + EncryptedPlayerPrefs.GetInt("PlusElement" + 6) +
            "\n[FFFFFF]" + LocalizationManager.instance.G("sben7") + " [48f248]" + EncryptedPlayerPrefs.GetInt("PlusElement" + 7) +
            "\n[FFFFFF]" + LocalizationManager.instance.G("sben8") + " [48f248]" + EncryptedPlayerPrefs.GetInt("PlusElement" + 8) +
            "\n[FFFFFF]" + LocalizationManager.instance.G("sben9") + " [48f248]"+ EncryptedPlayerPrefs.GetInt("PlusElement" + 9) +
            "\n[FFFFFF]" + LocalizationManager.instance.G("sben10") + " [48f248]"+ EncryptedPlayerPrefs.GetInt("PlusElement" + 10) +
            "\n[FFFFFF]" + LocalizationManager.instance.G("sben11") + " [48f248]"+ EncryptedPlayerPrefs.GetInt("PlusElement" + 11) +
            "\n";
    }

    /// <summary>
    /// Produces the same labels as checkLabels, but formats the three resources through
    /// GetThousandCommaText.
    /// </summary>
    public void checkLabelsInfo()
    {
        checkSynGem();
        checkSoulGem();
        checkGold();
        checkSynNum();
        checkSellNum();
        checkLabNum();
        checkGeneticNum();
        currentStageLabel.text = string.Format("{0}", currentStage);
        syngemLabel.text = "" + GetThousandCommaText(SynGemCount);
        soulgemLabel.text = "" + GetThousandCommaText(SoulGemCount);
        goldLabel.text = "" + GetThousandCommaText(GoldCount);

        currentLvLabel.text = LocalizationManager.instance.G("i0") + ". [39b4ff][B]" + currentlevel;
       
        currentEXPLabel.text = EXP + "/" + expnextlevel;

        currentRoundLabel.text = LocalizationManager.instance.G("i1") + currentRound;
        currentkillCountLabel.text = LocalizationManager.instance.G("i2") + currentKillCount.ToString() + " / " + missionKillCount;
        

        totalkillCountLabel.text =
            "[FFFFFF]" + LocalizationManager.instance.G("i3") + "[48f248]" + BestStage +
            "\n[FFFFFF]" + LocalizationManager.instance.G("i4") + "[48f248]" + totalKillCount +
            "\n[FFFFFF]" + LocalizationManager.instance.G("i5")  + "[48f248]" + currentDie +
            "\n[FFFFFF]" + LocalizationManager.instance.G("i6") + "[48f248]" + sellNum +
            "\n[FFFFFF]" + LocalizationManager.instance.G("i7") + "[48f248]" + synNum +
            "\n[FFFFFF]" + LocalizationManager.instance.G("i8") + "[48f248]" + labNum +
            "\n[FFFFFF]" + LocalizationManager.instance.G("i9") + "[48f248]" + geneticNum;

        currentType.text =
            "[f6a855][b]" + LocalizationManager.instance.G("t32") + "[/b]" +
            "\n[FFFFFF]" + LocalizationManager.instance.G("") +" [48f248]" + EncryptedPlayerPrefs.GetInt("PlusType" + 1) +
            "\n[FFFFFF]" + LocalizationManager.instance.G("") +" [48f248]" + EncryptedPlayerPrefs.GetInt("PlusType" + 2) +
            "\n[FFFFFF]" + LocalizationManager.instance.G("") +" [48f248]" + EncryptedPlayerPrefs.GetInt("PlusType" + 3) +
            "\n[FFFFFF]" + LocalizationManager.instance.G("") +" [48f248]" + EncryptedPlayerPrefs.GetInt("PlusType" + 4) +
            "\n[FFFFFF]" + LocalizationManager.instance.G("") +" [48f248]" + EncryptedPlayerPrefs.GetInt("PlusType" + 5) +
            "\n[FFFFFF]" + LocalizationManager.instance.G("") +" [48f248]" + EncryptedPlayerPrefs.GetInt("PlusType" + 6) +
            "\n[FFFFFF]" + LocalizationManager.instance.G("") +" [48f248]" + EncryptedPlayerPrefs.GetInt("PlusType" + 7) +
            "\n[FFFFFF]" + LocalizationManager.instance.G("") +" [48f248]" + EncryptedPlayerPrefs.GetInt("PlusType" + 8) +
            "\n[FFFFFF]" + LocalizationManager.instance.G("") +" [48f248]" + EncryptedPlayerPrefs.GetInt("PlusType" + 9) +
            "\n[FFFFFF]" + LocalizationManager.instance.G("") +" [48f248]" + EncryptedPlayerPrefs.GetInt("PlusType" + 10) +
            "\n[FFFFFF]" + LocalizationManager.instance.G("") +" [48f248]" + EncryptedPlayerPrefs.GetInt("PlusType" + 11) +
            "\n";
        currentElement.text =
            "[f6a855][b]" + LocalizationManager.instance.G("t33") + "[/b]" +
            "\n[FFFFFF]" + LocalizationManager.instance.G("sben1") + " [48f248]" + EncryptedPlayerPrefs.GetInt("PlusElement" + 1) +
            "\n[FFFFFF]" + LocalizationManager.instance.G("sben2") + " [48f248]" + EncryptedPlayerPrefs.GetInt("PlusElement" + 2) +
            "\n[FFFFFF]" + LocalizationManager.instance.G("sben3") + " [48f248]" + EncryptedPlayerPrefs.GetInt("PlusElement" + 3) +
            "\n[FFFFFF]" + LocalizationManager.instance.G("sben4") + " [48f248]" + EncryptedPlayerPrefs.GetInt("PlusElement" + 4) +
            "\n[FFFFFF]" + LocalizationManager.instance.G("sben5") + " [48f248]" + EncryptedPlayerPrefs.GetInt("PlusElement" + 5) +
            "\n[FFFFFF]" + LocalizationManager.instance.G("sben6") + " [48f248]" + EncryptedPlayerPrefs.GetInt("PlusElement" + 6) +
            "\n[FFFFFF]" + LocalizationManager.instance.G("sben7") + " [48f248]" + EncryptedPlayerPrefs.GetInt("PlusElement" + 7) +
            "\n[FFFFFF]" + LocalizationManager.instance.G("sben8") + " [48f248]" + EncryptedPlayerPrefs.GetInt("PlusElement" + 8) +
            "\n[FFFFFF]" + LocalizationManager.instance.G("sben9") + " [48f248]" + EncryptedPlayerPrefs.GetInt("PlusElement" + 9) +
            "\n[FFFFFF]" + LocalizationManager.instance.G("sben10") + " [48f248]" + EncryptedPlayerPrefs.GetInt("PlusElement" + 10) +
            "\n[FFFFFF]" + LocalizationManager.instance.G("sben11") + " [48f248]" + EncryptedPlayerPrefs.GetInt("PlusElement" + 11) +
            "\n";
    }

    public void checkLabelTAs()
    {
    }

    public void checkpAtkLabel(int a)
    {
        // Stores the attack value passed in and shows it as plain text.
        pAtt = a;
        pAttLabel.text = pAtt + "";
    }

    public void checkpHpLabel()
    {
        ptHpLabel.text = ptHp + "/" + ptHpMax;
    }

    public void checkHp(int a)
    {
        // Negative hit points are clamped, so checkHp(-5) with ptHpMax 100 shows "0/100".
        ptHp = a;
        if (ptHp <= 0)
        {
            ptHp = 0;
        }
        checkpHpLabel();
    }

    public void checkpHpMax(int a)
    {
        ptHpMax = a;
        checkpHpLabel();
    }

    public string GetThousandCommaText(int data)
    {
        // The #,##0 pattern groups thousands and always keeps one digit: 1234567 gives
        // "1,234,567", 0 gives "0" and -1500 gives "-1,500"; the group separator follows the
        // current culture.
        return string.Format("{0:#,##0}", data);
    }

    public void UpdateEXP(int exp)
    {
        // EXP is saved before the level check, so the raw sum is stored even when a level-up
        // rewrites it below.
        EXP += exp;
        EncryptedPlayerPrefs.SetInt("EXP", EXP);

        expnextlevel = 50 * currentlevel * currentlevel;

        // x is the experience still missing; only a negative x levels up, so landing exactly on
        // the target does not.
        int x = expnextlevel - EXP;

        // For example, level 2 needs 200; EXP 190 plus 30 is 220, so x is -20, the level becomes
        // 3, EXP becomes 20 and the next target is 450. A single call gains at most one level,
        // even when the overflow passes the new target.
        if (x < 0)
        {
            currentlevel++;
            UpdateLv();
            EXP = -x;
            EncryptedPlayerPrefs.SetInt("EXP", EXP);
            expnextlevel = 50 * currentlevel * currentlevel;
        }

        // The bar fill is the share of the target reached, 20 / 450 in the example above.
        EXPBar.value = (float)EXP / expnextlevel;
        currentEXPLabel.text = EXP + "/" + expnextlevel;
    }

    public void UpdateLv()
    {
        // Saves the level, updates the label without the colour tags that checkLabels adds, spawns
        // pool entry 6 at the player (uPlayer must be set), shows the t17 floating text and
        // reports the level achievement.
        EncryptedPlayerPrefs.SetInt("Lv", currentlevel);
        currentLvLabel.text = LocalizationManager.instance.G("i0") + ". " + currentlevel;
        Pool.instance.Activate(6, uPlayer.transform.position, Quaternion.identity);
        FloatingTextController.CreateFloatingMText("[A3F400]", LocalizationManager.instance.G("t17"), 50, UIManager.Instance.messagePos.transform);

        GoogleleaderboardSimple.instance.Achievement_Level(currentlevel);
        Debug.Log("렙업!!");
    }



    public void SavePlusNums(string _key, int _value)
    {
        // Adds _value to whatever is stored under _key and writes the sum back. SynGem, SoulGem
        // and Gold also replay their icon and label tweens and show the new total; CurKill drives
        // round progress; any other key is only stored.
        int curValue = EncryptedPlayerPrefs.GetInt(_key);
        int newValue = _value + curValue;

        EncryptedPlayerPrefs.SetInt(_key, newValue);
        if (_key == "SynGem")
        {

            TweenScale uiEffect = uisyngemSprite.GetComponent<TweenScale>();
            TweenColor labelEffect = syngemLabel.GetComponent<TweenColor>();
            // Resetting before Play(true) restarts each tween from its start, even when it is
            // already running.
            uiEffect.ResetToBeginning();
            labelEffect.ResetToBeginning();
            uiEffect.Play(true);
            labelEffect.Play(true);

            syngemLabel.text = "" + GetThousandCommaText(newValue);
            // A SynGem change also makes InfoController clear and rebuild its equip slots.
            InfoController.instance.ClearAll();
            InfoController.instance.SetEquipSlot();
        }
        if (_key == "SoulGem")
        {
            TweenScale uiEffect = uisoulgemSprite.GetComponent<TweenScale>();
            TweenColor labelEffect = soulgemLabel.GetComponent<TweenColor>();
            uiEffect.ResetToBeginning();
            labelEffect.ResetToBeginning();
            uiEffect.Play(true);
            labelEffect.Play(true);

            soulgemLabel.text = "" + GetThousandCommaText(newValue);
        }
        if (_key == "Gold")
        {

            TweenScale uiEffect = uigoldSprite.GetComponent<TweenScale>();
            TweenColor labelEffect = goldLabel.GetComponent<TweenColor>();
            uiEffect.ResetToBeginning();
            labelEffect.ResetToBeginning();
            uiEffect.Play(true);
            labelEffect.Play(true);

            goldLabel.text = "" + GetThousandCommaText(newValue);
        }
        if (_key == "CurKill")
        {
            // Suppose missionKillCount is 10 and the stored CurKill is 9; a _value of 1 gives 10,
            // so the kill and enemy counts reset to 0, the round goes up and is saved, and if the
            // new round reaches missionRound, CompleteLevel starts.
            currentKillCount = newValue;
            if (missionKillCount <= currentKillCount)
            {
                currentEnemyCount = 0;
                currentKillCount = 0;
                currentRound += 1;
                EncryptedPlayerPrefs.SetInt("CurRound", currentRound);
                currentRoundLabel.text = LocalizationManager.instance.G("i1") + ". " + currentRound;
                if (missionRound <= currentRound)
                {
                    CompleteLevel();
                }
            }
            // The kill count is saved after the possible reset, so a finished round stores 0.
            EncryptedPlayerPrefs.SetInt("CurKill", currentKillCount);
            currentkillCountLabel.text = "  Kill " + currentKillCount.ToString() + " / " + missionKillCount;

            Debug.Log("라운드" + EncryptedPlayerPrefs.GetInt("CurRound"));
            // TotalKill grows by exactly one per CurKill call, whatever _value is.
            totalKillCount = EncryptedPlayerPrefs.GetInt("TotalKill");
            totalKillCount += 1;
            EncryptedPlayerPrefs.SetInt("TotalKill", totalKillCount);
            // checkLabels then redraws every label, replacing the kill text set just above.
            checkLabels();
            GoogleleaderboardSimple.instance.Achievement_Kill(totalKillCount);
        }
    }

    public void LoadNums(string _key)
    {
        int curValue = EncryptedPlayerPrefs.GetInt(_key);
    }

    IEnumerator Timer()
    {
        while (true)
        {
            // completed is checked before each one-second wait, so a CompleteLevel during a wait
            // still adds one more second before the loop ends.
            if (!completed)
            {
                yield return new WaitForSeconds(1.0f);
                startTime += 1;
                timeLabel.text = "Time " + startTime.ToString();
            }
            else break;
        }
    }

    //레벨컴플릿
    public void CompleteLevel()
    {
        // With the default m_fDuration of 1, the scene change follows 3.5 s later: the 2 s Invoke,
        // the 0.5 s wait in FadeOut, then the 1 s fade.
        showWinScreen = true;
        completed = true;

        Invoke("FadeOutStart", 2f);
    }

    public void FadeOutStart()
    {
        StartCoroutine(FadeOut());
    }

    public void LoadNextLevel()
    {
        // The new stage always begins at round 1.
        gamePlay = false;

        currentRound = 1;
        EncryptedPlayerPrefs.SetInt("CurRound", currentRound);

        // A win moves to the next stage. A death counts and reports the death, goes back one stage
        // and clears the saved kills; on stage 1 this stores 0, which checkCurStage reads back as
        // 1.
        if (playerDead == false)
        {
            currentStage += 1;
        }
        else if (playerDead == true)
        {
            currentDie += 1;
            EncryptedPlayerPrefs.SetInt("TotalDie", currentDie);
            GoogleleaderboardSimple.instance.Achievement_Die(currentDie);
            currentStage -= 1;
            EncryptedPlayerPrefs.SetInt("CurKill", 0);
        }
        // SaveGameStage runs after the stage change, so the new stage is stored before the scene
        // loads.
        SaveGameStage();

        nextSecneName = "AutoMove";
        PlayerPrefs.SetString("NextSecneName", nextSecneName);
        loadingObj.GetComponent<LoadingSceneDemo>().LoadScene(nextSecneName);
    }

    public IEnumerator FadeOut()
    {
        // The fade sprite is shown, then after half a duration its alpha is tweened to 1 over
        // m_fDuration, and the next level loads once that tween has had time to finish.
        m_Fade.gameObject.SetActive(true);
        yield return new WaitForSeconds(m_fDuration * 0.5f);
        TweenAlpha.Begin(m_Fade.gameObject, m_fDuration, 1.0f, 0.0f);

        yield return new WaitForSeconds(m_fDuration);
        LoadNextLevel();
    }

    public IEnumerator FadeIn()
    {
        m_Fade.gameObject.SetActive(true);
        // Waits one and a half durations before tweening the alpha to 0; the sprite's GameObject
        // stays active.
        yield return new WaitForSeconds(m_fDuration * 1.5f);
        TweenAlpha.Begin(m_Fade.gameObject, m_fDuration, 0.0f, 0.0f);
    }


    private void SaveGameStage()
    {
        // Only a stage beyond StageCount unlocks the next one. BestStage is checked and the stage
        // achievement reported only inside this branch, while CurStage is saved every time.
        if (StageCount < currentStage) //다음스테이지 잠금해제
        {
            EncryptedPlayerPrefs.SetInt("Stage", currentStage);

            if (BestStage < currentStage)
            {
                EncryptedPlayerPrefs.SetInt("BestStage", currentStage);
            }
            GoogleleaderboardSimple.instance.Achievement_Stage(currentStage);
        }
        EncryptedPlayerPrefs.SetInt("CurStage", currentStage);
    }

    //-------------------------------------------------------------
    public void ShowScreen(bool show)
    {
        screenPanel.SetActive(show);
    }

    public void ShowScreenAdView(bool show)
    {
        screenPanelAdView.SetActive(show);
    }
    public void ShowScreenAdCoinView(bool show)
    {
        screenPanelAdCoinView.SetActive(show);
    }

    public void ShowScreenReView(bool show)
    {
        screenPanelReView.SetActive(show);
        // The rebirth reward is three times the stored level, so level 7 shows "X 21", the same
        // amount SaveDataM adds.
        SoulGemCountRebirth = EncryptedPlayerPrefs.GetInt("Lv");

        soulgemLabelRebirth.text = "X " + (SoulGemCountRebirth + SoulGemCountRebirth*2);
    }


    //------------------------------------------------------
    public void goContinue()
    {
        print("끝");
        // Takes the same path as finishing a level, including the stage change by playerDead.
        LoadNextLevel();
    }

    public void goMain_manu()
    {
        print("끝");
        // Loads the scene at build index 0.
        SceneManager.LoadScene(0);
    }


    //-----------------------------스탯다시로드--------------------
    public void reRoadStatPannel()
    {
        pannel_StatUp.ReLoad();
    }


    public void SaveDataM()
    {
        // Joins each stored Stat{i}LvM with commas; three stats at 2, 0 and 5 give "2,0,5", with
        // no trailing comma because the last index skips it.
        userStatsM = string.Empty; //문자를 그냥전부 비운다...;
        for (int i = 0; i < StatManager.INSTANCE.GetItemsCount(); i++)
        {

            if (i < StatManager.INSTANCE.GetItemsCount() - 1)
            {
                userStatsM = userStatsM + EncryptedPlayerPrefs.GetInt("Stat" + i + "LvM") + ",";
            }
            else
            {
                userStatsM = userStatsM + EncryptedPlayerPrefs.GetInt("Stat" + i + "LvM");
            }
        }

        savesoulGemNum = EncryptedPlayerPrefs.GetInt("SoulGem");
      
        SoulGemCountRebirth = EncryptedPlayerPrefs.GetInt("Lv");
        // Soul gems kept are the stored amount plus three times the level; 40 stored at level 7
        // gives 40 + 7 + 14 = 61.
        savesoulGemNum = savesoulGemNum + (SoulGemCountRebirth + SoulGemCountRebirth * 2);
        Debug.Log("저장욤" + userStatsM + "남은소울젬"+ savesoulGemNum);
        // 일단세이브후
        GetTotalData();
        // Everything the rebirth keeps was copied into fields above, so this wipe loses nothing
        // that LoadDataM writes back.
        PlayerPrefs.DeleteAll(); // 지금까지의 모든 저장기록을 말소한다.

        LoadDataM();
    }

    public void GetTotalData()
    {
        // Must run before the wipe in SaveDataM; these fields are what LoadDataM restores.
        totalKillCount = EncryptedPlayerPrefs.GetInt("TotalKill");
        sellNum = EncryptedPlayerPrefs.GetInt("SellNum");
        synNum = EncryptedPlayerPrefs.GetInt("SynNum");
        labNum = EncryptedPlayerPrefs.GetInt("LabNum");
        geneticNum = EncryptedPlayerPrefs.GetInt("GeneticNum");
        currentDie = EncryptedPlayerPrefs.GetInt("TotalDie");
        BestStage = EncryptedPlayerPrefs.GetInt("BestStage");
    }

    public void LoadDataM()
    {

        // Restores the lifetime counters and kept soul gems and sets gold to 0; every other key
        // stays cleared, so the next Start sees first-run defaults for stage, round, level and
        // experience.
        EncryptedPlayerPrefs.SetInt("TotalKill", totalKillCount);
        EncryptedPlayerPrefs.SetInt("SellNum", sellNum);
        EncryptedPlayerPrefs.SetInt("SynNum", synNum);
        EncryptedPlayerPrefs.SetInt("LabNum", labNum);
        EncryptedPlayerPrefs.SetInt("GeneticNum", geneticNum);
        EncryptedPlayerPrefs.SetInt("TotalDie", currentDie);
        EncryptedPlayerPrefs.SetInt("BestStage", BestStage);

        EncryptedPlayerPrefs.SetInt("SoulGem", savesoulGemNum);
        GoldCount = 0;
        EncryptedPlayerPrefs.SetInt("Gold", GoldCount);

        //「,」로 잘라서 스탯별 값을 구한다
        string[] rb = userStatsM.Split(',');

        // Each part of userStatsM is written back under its own index, so stat i keeps its saved
        // level.
        for (int i = 0; i < rb.Length; i++)
        {
            int userStatsA = Convert.ToInt32(rb[i]);
            EncryptedPlayerPrefs.SetInt("Stat" + i + "LvM", userStatsA);
            Debug.Log("스탯" + i + "의 각인값은" + EncryptedPlayerPrefs.GetInt("Stat" + i + "LvM"));
        }
        ReStart();
    }

    private void ReStart()
    {
        // Loads the same scene that LoadNextLevel uses, but without touching the stage values.
        nextSecneName = "AutoMove";
        PlayerPrefs.SetString("NextSecneName", nextSecneName);
        loadingObj.GetComponent<LoadingSceneDemo>().LoadScene(nextSecneName);
    }
}
