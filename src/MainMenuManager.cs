/*
 * Runs the main menu of a driving game. On start it marks level 1 open, paints the level buttons
 * from their PlayerPrefs lock flags, sets first-run defaults and the language, and restores the
 * sound label from AudioListener.pause. Window buttons fade CanvasGroups in or out through the
 * FadeWindow coroutine. In the garage, DirectionButtons moves the 1-based TruckOrder and raises
 * one CamPos flag, and Update glides the camera to the matching position while prevention blocks
 * further browsing. Buying, selecting and level access all work through "Truck"+n+"Purc",
 * "Truck"+n+"isSelected" and "Level"+n keys, and money goes through MoneySystem.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

//Main Menu Manager
public class MainMenuManager : MonoBehaviour
{
    [Header("Shared Elements")]
    public GameObject Missions; // Missions Window
    public GameObject Settings; // Settings Window
    /// <summary>
    /// Entry i-1 is the button for PlayerPrefs key "Level"+i, and LevelControl walks the whole
    /// array with that 1-based mapping.
    /// </summary>
    public GameObject[] Levels; // Levels

    public Sprite lockSprite;
    public Sprite unlockSprite;
    public Color LevelTextColor1;
    public Color LevelTextColor2;
    /// <summary>
    /// Shows ClickLevel's refusal messages. CleanStatus empties it 3.6 seconds after each message.
    /// </summary>
    public Text MissionsStatus;

    public GameObject Loading; // For black screen
    public GameObject EngButton;
    public GameObject TrButton;
    public GameObject FrButton;
    public GameObject RusButton;
    public Color SelectedLangColor;
    public Color UnSelectedLangColor;
    public Text CompletedMissionsT;
    /// <summary>
    /// Counted up by LevelControl once per level whose flag is 1. Start always sets Level1 first,
    /// so it is at least 1 whenever Levels is not empty.
    /// </summary>
    private int completedMissions;


    [Header("Earn Money Elements")]
    public GameObject earnMoneyMenu;
    /// <summary>
    /// Credited once, by LoadFacebookMoney, after which the SharedFace flag blocks further shares.
    /// </summary>
    public int FaceMoneyAmount;
    public int VideoMoneyAmount;
    public Image FacebookButton1;
    public Image FacebookButton2;
    public Image FacebookButtonI;
    public Image WatchVideoButton;
    public Image WatchVideoButtonI;
    public Color NotPressFace;
    public Color PressFace;
    public Color NotPressWatchVideo;
    public Color PressWatchVideo;
    public Color PressI;
    public Color NotPressI;
    /// <summary>
    /// Static, so it keeps its value across scene loads within one run, but it is never written to
    /// PlayerPrefs and starts at 0 on each launch.
    /// </summary>
    public static int CountOfWatchVideo;


    [Header("Garage Elements")]
    public Transform Camera; // For camera animations
    public GameObject Menu; // MainMenu
    public GameObject Garage; // Garage
    public float CameraMoveSpeed;
    /// <summary>
    /// Entry k-1 is the camera target for truck k. Update reads index 0 to 5, one per CamPos flag.
    /// </summary>
    public Transform[] CameraPositions; // 6 Positions for camera animation
    public Color BuyedColor;
    public Color BuyColor;
    public Color SelectedColor; // When selected... Selected Truck Color
    /// <summary>
    /// Indexed with TruckOrder-1, so entry 0 is the price of truck 1.
    /// </summary>
    public int[] TrucksPrice; // Price values
    /// <summary>
    /// While one of these flags is true, Update moves the camera toward its position and clears the
    /// flag on arrival.
    /// </summary>
    private bool CamPos1; // For camera pos animation at index 0
    private bool CamPos2; // For camera pos animation at index 1
    private bool CamPos3; // For camera pos animation at index 2
    private bool CamPos4; // For camera pos animation at index 3
    private bool CamPos5; // For camera pos animation at index 4
    private bool CamPos6; // For camera pos animation at index 5
    public Text GarageStatus;
    /// <summary>
    /// 1-based index of the truck on show, kept between 1 and TruckCount by DirectionButtons. It is
    /// 0 only before the garage is first opened, and RefreshGarageButtons skips the price in that
    /// case.
    /// </summary>
    private int TruckOrder;
    /// <summary>
    /// True while a camera move is running. DirectionButtons ignores presses while it is set, so
    /// the index cannot get ahead of the camera.
    /// </summary>
    private bool prevention = false;
    public Image BuyButton;
    public Text BuyButtonText;
    public Text PriceT;
    public GameObject GarageFreeMoneyMenu;


    private LanguageSystem languageSystem;

    public ADSManager ADS;

    /// <summary>
    /// Upper bound for TruckOrder and for the loop that clears every truck's selection.
    /// </summary>
    public int TruckCount = 5;
    
    void Awake()
    {
        // Cached here so Start and the buttons can call takeData. It needs a LanguageSystem on
        // this same GameObject.
        languageSystem = gameObject.GetComponent<LanguageSystem>();
    }


    // Use this for initialization at script
    private void Start()
    {
        // First level is always open
        PlayerPrefs.SetInt("Level1", 1);
        

        // Runs after Level1 is set so the first level is counted and drawn as unlocked.
        LevelControl();
        LanguageControl();
        
        // isFirstSetAudio is written only by SettingsButton, so until the player toggles sound
        // once, each start forces audio on.
        if (!PlayerPrefs.HasKey("isFirstSetAudio"))
        {
            AudioListener.pause = false;
        }

        // Uses the first Text under the object named "Settings" as the toggle label and matches it
        // to the current pause state, using the same two strings as SettingsButton.
        if (AudioListener.pause == true)
        {
            GameObject.Find("Settings").GetComponentsInChildren<Text>()[0].text = "音效开";
        }
        else
        {
            GameObject.Find("Settings").GetComponentsInChildren<Text>()[0].text = "音效关";    
        }
    }

    // Use this for animations
    private void Update()
    {
        // MoveTowards never overshoots, so exact equality is eventually reached. For example, at
        // speed 10 and a frame time of 0.02 s the camera steps 0.2 units, and a 3-unit move ends
        // after 15 frames. The six blocks below run in order each frame.
        if (CamPos1 == true)
        {
            prevention = true;
            Camera.position = Vector3.MoveTowards(Camera.position, CameraPositions[0].position, Time.deltaTime * CameraMoveSpeed);
            if(Camera.position == CameraPositions[0].position)
            {
                CamPos1 = false;
                prevention = false;
            }
        }

        if (CamPos2 == true)
        {
            prevention = true;
            Camera.position = Vector3.MoveTowards(Camera.position, CameraPositions[1].position, Time.deltaTime * CameraMoveSpeed);
            if (Camera.position == CameraPositions[1].position)
            {
                CamPos2 = false;
                prevention = false;
            }
        }

        if (CamPos3 == true)
        {
            prevention = true;
            Camera.position = Vector3.MoveTowards(Camera.position, CameraPositions[2].position, Time.deltaTime * CameraMoveSpeed);
            if (Camera.position == CameraPositions[2].position)
            {
                CamPos3 = false;
                prevention = false;
            }
        }

        if (CamPos4 == true)
        {
            prevention = true;
            Camera.position = Vector3.MoveTowards(Camera.position, CameraPositions[3].position, Time.deltaTime * CameraMoveSpeed);
            if (Camera.position == CameraPositions[3].position)
            {
                CamPos4 = false;
                prevention = false;
            }
        }

        if (CamPos5 == true)
        {
            prevention = true;
            Camera.position = Vector3.MoveTowards(Camera.position, CameraPositions[4].position, Time.deltaTime * CameraMoveSpeed);
            if (Camera.position == CameraPositions[4].position)
            {
                CamPos5 = false;
                prevention = false;
            }
        }

        if (CamPos6 == true)
        {
            prevention = true;
            Camera.position = Vector3.MoveTowards(Camera.position, CameraPositions[5].position, Time.deltaTime * CameraMoveSpeed);
            if (Camera.position == CameraPositions[5].position)
            {
                CamPos6 = false;
                prevention = false;
            }
        }
    }


    //---- Start Shared Methodes --- ///
    /// <summary>
    /// Open Missions Window
    /// </summary>
    public void MissionsButton()
    {
        // Finds the ADS object by name on every call, then hides its banner while the window is
        // open.
        StartCoroutine(FadeWindow("Open", Missions.GetComponent<CanvasGroup>()));
        GameObject.Find("ADS").GetComponent<ADSManager>().HideBanner();
    }

    /// <summary>
    /// Close Missions Window
    /// </summary>
    public void MissionsBackButton()
    {
        // Restores the banner before the window fades out.
        GameObject.Find("ADS").GetComponent<ADSManager>().ShowBanner();
        StartCoroutine(FadeWindow("Close", Missions.GetComponent<CanvasGroup>()));
    }

    /// <summary>
    /// Toggle sound on or off
    /// </summary>
    public void SettingsButton()
    {
        Debug.Log("wq debug MainMenuManager::SettingsButton method executed..., AudioListener.pause=" + AudioListener.pause);
        // Records that the player chose a sound state, so Start stops forcing audio on.
        PlayerPrefs.SetInt("isFirstSetAudio", 1);

        // AudioListener.pause mutes all audio at once. The label is switched to the same strings
        // Start uses for each state.
        if (AudioListener.pause == false)
        {       
            AudioListener.pause = true;
            GameObject.Find("Settings").GetComponentsInChildren<Text>()[0].text = "音效开";        
        }
        else
        {
            AudioListener.pause = false;
            GameObject.Find("Settings").GetComponentsInChildren<Text>()[0].text = "音效关";        
        }
    }

    /// <summary>
    /// Close Settings Window
    /// </summary>
    public void SettingsBackButton()
    {
        StartCoroutine(FadeWindow("Close", Settings.GetComponent<CanvasGroup>()));
    }

    //---- End Shared Methodes --- ///



    //---- Start Garage Methodes --- ///
    /// <summary>
    /// Open at Garage
    /// </summary>
    public void GarageButton()
    {
        StartCoroutine(FadeWindow("Close", Menu.GetComponent<CanvasGroup>()));
        StartCoroutine(FadeWindow("Open", Garage.GetComponent<CanvasGroup>()));
        // TruckOrder starts at 0 so that the "Right" call below steps it to 1. That call shows
        // truck 1 and starts the move to CameraPositions[0]. A move still running is stopped
        // first, so that call is never ignored.
        TruckOrder = 0;
        prevention = false;
        CamPos2 = CamPos3 = CamPos4 = CamPos5 = CamPos6 = false;
        DirectionButtons("Right");
        RefreshGarageButtons();
        CamPos1 = true;
    }

    /// <summary>
    /// Has two paths. For an owned truck it makes that truck the only selected one. For an unowned
    /// truck it tries to buy it. Buying does not select the truck, so a second press is needed to
    /// select it.
    /// </summary>
    public void BuySelectedButton()
    {
        if (PlayerPrefs.GetInt("Truck" + TruckOrder + "Purc") == 1)
        {
            // Clears the flag for every truck from 1 to TruckCount before setting the current one,
            // so at most one truck stays selected.
            for (int i = 1; i <= TruckCount; i++)
            {
                PlayerPrefs.SetInt("Truck" + i + "isSelected", 0);

            }
            PlayerPrefs.SetInt("Truck" + TruckOrder + "isSelected", 1);
            RefreshGarageButtons();
            return;
        }
        else
        {
            // The price comes from TruckOrder-1. For example, TruckOrder 3 reads TrucksPrice[2]
            // and buys only if MainMoney is at least that amount.
            if (MoneySystem.MainMoney >= TrucksPrice[TruckOrder - 1])
            {

                // The ownership flag is saved before the money is taken, then the button is
                // redrawn to show the select state.
                PlayerPrefs.SetInt("Truck" + TruckOrder + "Purc", 1);
                GarageStatus.text = languageSystem.takeData("PURCHASED");
                MoneySystem.MoneyAddRemove(-TrucksPrice[TruckOrder - 1]);
                // The status line is cleared 3.6 seconds later by CleanStatus.
                StartCoroutine(CleanStatus());
                RefreshGarageButtons();
            }
            else
            {
                GarageStatus.text = languageSystem.takeData("NOT_ENOUGH_MONEY");
                StartCoroutine(CleanStatus());
            }
        }
    }

    /// <summary>
    /// Credits 100 straight away, then shows a short Android toast through Unity's Java bridge. The
    /// toast is built inside runOnUiThread because Android widgets must be created on the UI
    /// thread.
    /// </summary>
    public void FreeMoneyButton()
    {
        MoneySystem.MoneyAddRemove(100);
        AndroidJavaClass UnityPlayer= new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaClass Toast= new AndroidJavaClass("android.widget.Toast");
        AndroidJavaObject context= currentActivity.Call<AndroidJavaObject>("getApplicationContext");
        currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(()=> {
            AndroidJavaObject obje= new AndroidJavaObject("java.lang.String", "领取金币成功");
            Toast.CallStatic<AndroidJavaObject>("makeText",context,obje,Toast.GetStatic<int>("LENGTH_SHORT")).Call("show");
        }));
    }

    public void GooglePlayServices()
    {
        
    }

    /// <summary>
    /// Fades out the earn-money window.
    /// </summary>
    public void FreeMoneyBackButton()
    {
        StartCoroutine(FadeWindow("Close", earnMoneyMenu.GetComponent<CanvasGroup>()));
    }

    /// <summary>
    /// Opens a store listing through Application.OpenURL.
    /// </summary>
    public void LinkGit()
    {
        Application.OpenURL("market://details?id=com.zalnotor.busdrivingsim2017");
    }

    /// <summary>
    /// Share Facebook Button at Earn Money Window...
    /// </summary>
    public void ShareFacebookButton()
    {
        // Works only while SharedFace is not 1. It opens the share page and starts
        // LoadFacebookMoney, which pays the reward after a short wait without checking whether the
        // share finished.
        if (PlayerPrefs.GetInt("SharedFace") != 1)
        {
            Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=https%3A//play.google.com/store/apps/details?id=com.zalnotor.cardrivingsim2017");
            StartCoroutine(LoadFacebookMoney());
        }
    }

    /// <summary>
    /// Watch Video Button For Earn Money Window...
    /// </summary>
    public void watchVideoButton()
    {
        // Starting from 0, a request is allowed while the count is 5 or less, so six requests pass
        // (counts 0 to 5). It only sets ADS.wantVideo. AddVideoEarnings is the method that credits
        // VideoMoneyAmount. Once the limit is reached, EarnMoneyControl greys the button.
        if (CountOfWatchVideo <= 5)
        {
            CountOfWatchVideo++;
            ADS.wantVideo = true;
        }
        else
        {
            EarnMoneyControl();
        }

    }

    /// <summary>
    /// Refreshing Garage Controller
    /// </summary>
    private void RefreshGarageButtons()
    {
        // Status Texts And Pics Controller

        if (PlayerPrefs.GetInt("Truck" + TruckOrder + "Purc") == 1)
        {
            // An owned truck shows the select label and colour, and the nested check below
            // replaces them with the selected state.
            BuyButtonText.text = languageSystem.takeData("SELECT");
            BuyButton.color = BuyedColor;
            PriceT.text = languageSystem.takeData("PURCHASED");
            if (PlayerPrefs.GetInt("Truck" + TruckOrder + "isSelected") == 1)
            {
                BuyButtonText.text = languageSystem.takeData("SELECTED");
                BuyButton.color = SelectedColor;
            }
        }
        else
        {
            // An unowned truck shows the buy state and its price.
            BuyButtonText.text = languageSystem.takeData("BUY");
            BuyButton.color = BuyColor;
            // TruckOrder is 0 before the garage has been opened, and this guard keeps TrucksPrice
            // from being read at index -1. PriceT then keeps whatever it last showed.
            if (TruckOrder != 0)
            {
                PriceT.text = "$" + TrucksPrice[TruckOrder - 1].ToString();
            }
        }

    }

    /// <summary>
    /// Same toast path as FreeMoneyButton, with a reward of 50.
    /// </summary>
    public void GarageFreeMoneyButton()
    {
        MoneySystem.MoneyAddRemove(50);
        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaClass Toast = new AndroidJavaClass("android.widget.Toast");
        AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
        currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() => {
            AndroidJavaObject obje = new AndroidJavaObject("java.lang.String", "领取金币成功");
            Toast.CallStatic<AndroidJavaObject>("makeText", context, obje, Toast.GetStatic<int>("LENGTH_SHORT")).Call("show");
        }));
    }

    /// <summary>
    /// Fades out the garage's free-money window.
    /// </summary>
    public void GarageFreeMoneyBackButton()
    {
        StartCoroutine(FadeWindow("Close", GarageFreeMoneyMenu.GetComponent<CanvasGroup>()));
    }

    /// <summary>
    /// Close Garage to Main Menu...
    /// </summary>
    public void GarageBackButton()
    {
        // Asks ADS for a bottom banner, fades the main menu in and fades the garage out, with both
        // fades running at the same time.
        GameObject.Find("ADS").GetComponent<ADSManager>().CreateBannerBottom();
        StartCoroutine(FadeWindow("Open", Menu.GetComponent<CanvasGroup>()));
        StartCoroutine(FadeWindow("Close", Garage.GetComponent<CanvasGroup>()));
    }


    /// <summary>
    /// "Right" steps forward and any other string steps back. Presses are ignored while a camera
    /// move is running. At an end, the clamp undoes the step and nothing else happens. For example,
    /// with TruckCount 5, pressing Right at 5 gives 6, which is reset to 5 with no redraw and no
    /// move. Pressing Left at 1 gives 0, which is reset to 1.
    /// </summary>
    public void DirectionButtons(string type)
    {
        if (type == "Right")
        {
            if (prevention == false)
            {
                
                TruckOrder++;
                if (TruckOrder > TruckCount)
                {
                    TruckOrder = TruckCount;

                }
                else
                {
                    RefreshGarageButtons();
                    // Maps the new index to its camera flag. Case 6 is reached only if TruckCount
                    // is 6 or more.
                    switch (TruckOrder)
                    {
                        case 1:
                            CamPos1 = true;
                            break;

                        case 2:
                            CamPos2 = true;
                            break;

                        case 3:
                            CamPos3 = true;
                            break;

                        case 4:
                            CamPos4 = true;
                            break;

                        case 5:
                            CamPos5 = true;
                            break;
                        case 6:
                            CamPos6 = true;
                            break;


                    }
                }

            }
        }
        else
        {
            if (prevention == false)
            {
                TruckOrder--;
                if (TruckOrder <= 0)
                {
                    TruckOrder = 1;

                }
                else
                {
                    // Same mapping as the forward branch, after the buttons are redrawn for the
                    // new truck.
                    RefreshGarageButtons();
                    switch (TruckOrder)
                    {
                        case 1:
                            CamPos1 = true;
                            break;

                        case 2:
                            CamPos2 = true;
                            break;

                        case 3:
                            CamPos3 = true;
                            break;

                        case 4:
                            CamPos4 = true;
                            break;

                        case 5:
                            CamPos5 = true;
                            break;
                        case 6:
                            CamPos6 = true;
                            break;


                    }
                }

            }
        }
    }

    //---- End Garage Methodes --- ///



    //---- Start Level Choose Methodes --- ///

    public void ClickLevel(int Level)
    {
        // A locked level only logs a message.
        if (PlayerPrefs.GetInt("Level" + Level) == 1)
        {
            // Levels come in tiers of six. Tier t needs some truck numbered t or higher to be both
            // bought and selected. For example, Level 14 is in tier 3, so truck 3, 4 or 5 must
            // qualify. Levels above 30 match no tier and do nothing.
            if (Level <= 6)
            {
                // Truck will be choosen...
                if (PlayerPrefs.GetInt("Truck" + 1 + "Purc") == 1 || PlayerPrefs.GetInt("Truck" + 2 + "Purc") == 1 || PlayerPrefs.GetInt("Truck" + 3 + "Purc") == 1 || PlayerPrefs.GetInt("Truck" + 4 + "Purc") == 1 || PlayerPrefs.GetInt("Truck" + 5 + "Purc") == 1)
                {
                    // Tier one gives no message when it fails. LanguageControl gives truck 1 to a
                    // new player already bought and selected, so this check normally passes.
                    if (PlayerPrefs.GetInt("Truck" + 1 + "isSelected") == 1 || PlayerPrefs.GetInt("Truck" + 2 + "isSelected") == 1 || PlayerPrefs.GetInt("Truck" + 3 + "isSelected") == 1 || PlayerPrefs.GetInt("Truck" + 4 + "isSelected") == 1 || PlayerPrefs.GetInt("Truck" + 5 + "isSelected") == 1)
                    {
                        OpenScene(Level);
                    }
                }
            }
            if (Level > 6 && Level <= 12)
            {
                if (PlayerPrefs.GetInt("Truck" + 2 + "Purc") == 1 || PlayerPrefs.GetInt("Truck" + 3 + "Purc") == 1 || PlayerPrefs.GetInt("Truck" + 4 + "Purc") == 1 || PlayerPrefs.GetInt("Truck" + 5 + "Purc") == 1)
                {
                    if (PlayerPrefs.GetInt("Truck" + 2 + "isSelected") == 1 || PlayerPrefs.GetInt("Truck" + 3 + "isSelected") == 1 || PlayerPrefs.GetInt("Truck" + 4 + "isSelected") == 1 || PlayerPrefs.GetInt("Truck" + 5 + "isSelected") == 1)
                    {
                        OpenScene(Level);
                    }

                    else
                    {
                        // Removes the banner before showing the message. A "PİCK" key means a
                        // qualifying truck is owned but not selected, and a "BUY" key means none
                        // is owned.
                        GameObject.Find("ADS").GetComponent<ADSManager>().RemoveBanner();
                        MissionsStatus.text = languageSystem.takeData("YOU_MUST_PİCK2");
                        StartCoroutine(CleanStatus());
                    }
                }
                else
                {
                    GameObject.Find("ADS").GetComponent<ADSManager>().RemoveBanner();
                    MissionsStatus.text = languageSystem.takeData("YOU_MUST_BUY2");
                    StartCoroutine(CleanStatus());
                }
            }
            if (Level > 12 && Level <= 18)
            {
                if (PlayerPrefs.GetInt("Truck" + 3 + "Purc") == 1 || PlayerPrefs.GetInt("Truck" + 4 + "Purc") == 1 || PlayerPrefs.GetInt("Truck" + 5 + "Purc") == 1)
                {
                    if (PlayerPrefs.GetInt("Truck" + 3 + "isSelected") == 1 || PlayerPrefs.GetInt("Truck" + 4 + "isSelected") == 1 || PlayerPrefs.GetInt("Truck" + 5 + "isSelected") == 1)
                    {
                        OpenScene(Level);
                    }
                    else
                    {
                        GameObject.Find("ADS").GetComponent<ADSManager>().RemoveBanner();
                        MissionsStatus.text = languageSystem.takeData("YOU_MUST_PİCK3");
                        StartCoroutine(CleanStatus());
                    }
                }
                else
                {
                    GameObject.Find("ADS").GetComponent<ADSManager>().RemoveBanner();
                    MissionsStatus.text = languageSystem.takeData("YOU_MUST_BUY3");
                    StartCoroutine(CleanStatus());
                }
            }

            if (Level > 18 && Level <= 24)
            {
                if (PlayerPrefs.GetInt("Truck" + 4 + "Purc") == 1 || PlayerPrefs.GetInt("Truck" + 5 + "Purc") == 1)
                {
                    if (PlayerPrefs.GetInt("Truck" + 4 + "isSelected") == 1 || PlayerPrefs.GetInt("Truck" + 5 + "isSelected") == 1)
                    {
                        OpenScene(Level);
                    }
                    else
                    {
                        GameObject.Find("ADS").GetComponent<ADSManager>().RemoveBanner();
                        MissionsStatus.text = languageSystem.takeData("YOU_MUST_PİCK4");
                        StartCoroutine(CleanStatus());
                    }
                }

                else
                {
                    GameObject.Find("ADS").GetComponent<ADSManager>().RemoveBanner();
                    MissionsStatus.text = languageSystem.takeData("YOU_MUST_BUY4");
                    StartCoroutine(CleanStatus());
                }
            }

            if (Level > 24 && Level <= 30)
            {
                if (PlayerPrefs.GetInt("Truck" + 5 + "Purc") == 1)
                {
                    if (PlayerPrefs.GetInt("Truck" + 5 + "isSelected") == 1)
                    {
                        OpenScene(Level);
                    }
                    else
                    {
                        GameObject.Find("ADS").GetComponent<ADSManager>().RemoveBanner();
                        MissionsStatus.text = languageSystem.takeData("YOU_MUST_PİCK5");
                        StartCoroutine(CleanStatus());
                    }
                }
                else
                {
                    GameObject.Find("ADS").GetComponent<ADSManager>().RemoveBanner();
                    MissionsStatus.text = languageSystem.takeData("YOU_MUST_BUY5");
                    StartCoroutine(CleanStatus());
                }
            }
        }
        else
        {
            Debug.Log("Kapalı");
        }
    }

    public void OpenScene(int level)
    {
        GameObject.Find("ADS").GetComponent<ADSManager>().ShowAdmobInterstital();
        Loading.SetActive(true);
        Application.LoadLevel(level);
        
    }

    public void ClickLanguage(string LangCode)
    {
        // The code is stored first, because prepareLang reads it back from PlayerPrefs to colour
        // the buttons and refresh the texts.
        PlayerPrefs.SetString("selectedLang", LangCode);
        prepareLang();
    }
    public void AddVideoEarnings()
    {
        // Credits VideoMoneyAmount through MoneySystem and does no checks of its own.
        MoneySystem.MoneyAddRemove(VideoMoneyAmount);
    }
    //---- End Level Choose Methodes --- ///



    //--------------- Start Runs When First Enter ----------------- ///
    /// <summary>
    /// Controlling the things of Earn Money Window...
    /// </summary>
    private void EarnMoneyControl()
    {
        // The share buttons are coloured by the SharedFace flag. The video button is only ever
        // switched to the pressed colours, once the count reaches 6, and is never switched back.
        if (PlayerPrefs.GetInt("SharedFace") != 1)
        {
            FacebookButton1.color = NotPressFace;
            FacebookButton2.color = NotPressFace;
            FacebookButtonI.color = NotPressI;
        }
        else
        {
            FacebookButton1.color = PressFace;
            FacebookButton2.color = PressFace;
            FacebookButtonI.color = PressI;
        }

        if (CountOfWatchVideo >= 6)
        {
            WatchVideoButton.color = PressFace;
            WatchVideoButtonI.color = PressI;
        }
    }

    /// <summary>
    /// Controlling the First Enter or Not...
    /// </summary>
    private void LanguageControl()
    {
        // FirstEnter separates the first launch from later ones. Both branches start the
        // registration coroutine while kullaniciKaydedildi is not 1, so it is retried on each
        // start until it succeeds.
        if (PlayerPrefs.GetInt("FirstEnter") == 1)
        {
            prepareLang();
            RefreshGarageButtons();
            EarnMoneyControl();
            if (PlayerPrefs.GetInt("kullaniciKaydedildi") != 1)
            {
                StartCoroutine(KullaniciEkle());
            }
        }
        else
        {
            // On a first launch the player gets truck 1 as bought and selected, which lets
            // tier-one levels open at once.
            PlayerPrefs.SetInt("Truck" + 1 + "isSelected", 1);
            PlayerPrefs.SetInt("Truck" + 1 + "Purc", 1);
            RefreshGarageButtons();

            // Compares the SystemLanguage enum name. Any language outside these four, for example
            // German, falls back to "EN".
            switch (Application.systemLanguage.ToString())
            {
                case "English":
                    PlayerPrefs.SetString("selectedLang", "EN");
                    break;
                case "Turkish":
                    PlayerPrefs.SetString("selectedLang", "TR");
                    break;
                case "French":
                    PlayerPrefs.SetString("selectedLang", "FR");
                    break;
                case "Russian":
                    PlayerPrefs.SetString("selectedLang", "RU");
                    break;
                default:
                    PlayerPrefs.SetString("selectedLang", "EN");
                    break;
            }
            // FirstEnter is set only after the defaults and the language are saved, so the next
            // start takes the other branch.
            PlayerPrefs.SetInt("FirstEnter", 1);
            prepareLang();

            if (PlayerPrefs.GetInt("kullaniciKaydedildi") != 1)
            {
                StartCoroutine(KullaniciEkle());
            }
        }
    }

    /// <summary>
    /// Preparing for start
    /// </summary>
    private void prepareLang()
    {
        // The selected button gets SelectedLangColor and the other three get UnSelectedLangColor.
        // Any other value, including an unset key, highlights English.
        switch (PlayerPrefs.GetString("selectedLang"))
        {
            case "EN":
                EngButton.GetComponent<Image>().color = SelectedLangColor;
                TrButton.GetComponent<Image>().color = UnSelectedLangColor;
                FrButton.GetComponent<Image>().color = UnSelectedLangColor;
                RusButton.GetComponent<Image>().color = UnSelectedLangColor;
                break;
            case "TR":
                EngButton.GetComponent<Image>().color = UnSelectedLangColor;
                TrButton.GetComponent<Image>().color = SelectedLangColor;
                FrButton.GetComponent<Image>().color = UnSelectedLangColor;
                RusButton.GetComponent<Image>().color = UnSelectedLangColor;
                break;
            case "FR":
                EngButton.GetComponent<Image>().color = UnSelectedLangColor;
                TrButton.GetComponent<Image>().color = UnSelectedLangColor;
                FrButton.GetComponent<Image>().color = SelectedLangColor;
                RusButton.GetComponent<Image>().color = UnSelectedLangColor;
                break;
            case "RU":
                EngButton.GetComponent<Image>().color = UnSelectedLangColor;
                TrButton.GetComponent<Image>().color = UnSelectedLangColor;
                FrButton.GetComponent<Image>().color = UnSelectedLangColor;
                RusButton.GetComponent<Image>().color = SelectedLangColor;
                break;
            default:
                EngButton.GetComponent<Image>().color = SelectedLangColor;
                TrButton.GetComponent<Image>().color = UnSelectedLangColor;
                FrButton.GetComponent<Image>().color = UnSelectedLangColor;
                RusButton.GetComponent<Image>().color = UnSelectedLangColor;
                break;
        }
        // Runs after the colours, so the button states and the texts reflect the same stored
        // language.
        ChangeTexts();
    }

    /// <summary>
    /// Updates level buttons by their lock state
    /// </summary>
    private void LevelControl()
    {
        // Uses a 1-based loop to match the "Level"+i keys and reads Levels[i-1]. Only children
        // named exactly "Text" are recoloured.
        for (int i = 1; i <= Levels.Length; i++)
        {
            if (PlayerPrefs.GetInt("Level" + i) == 1)
            {
                // Mission Passed
                completedMissions++;
                
                Levels[i - 1].GetComponent<Image>().sprite = unlockSprite;
                foreach (Transform child in Levels[i - 1].transform)
                {
                    if (child.name == "Text")
                    {
                        child.GetComponent<Text>().color = LevelTextColor1;

                    }
                }
            }
            else
            {
                Levels[i - 1].GetComponent<Image>().sprite = lockSprite;
                foreach (Transform child in Levels[i - 1].transform)
                {
                    if (child.name == "Text")
                    {
                        child.GetComponent<Text>().color = LevelTextColor2;

                    }
                }
            }
        }

        // Shows the count minus one. For example, if Level1 to Level4 are set, completedMissions
        // is 4 and the text shows 3.
        CompletedMissionsT.text = (completedMissions-1).ToString();
        // The count is sent to the server only after registration has stored an id.
        if(PlayerPrefs.GetInt("kullaniciKaydedildi")==1)
        {
            StartCoroutine(LevelGuncelle(completedMissions.ToString()));

        }
    }

    //--------------- End Run When First Enter ----------------- ///

    /// <summary>
    /// Clean at Need Truck Status
    /// </summary>
    /// <returns></returns>
    private IEnumerator CleanStatus()
    {
        // Each run empties both the garage and the missions status 3.6 seconds after it starts,
        // whichever one set the message.
        yield return new WaitForSeconds(3.6f);
        GarageStatus.text = string.Empty;
        MissionsStatus.text = string.Empty;
    }

    /// <summary>
    /// Loading Earned Money on Share Facebook Button at Earn Money Window...
    /// </summary>
    /// <returns></returns>
    private IEnumerator LoadFacebookMoney()
    {
        // After a short wait it credits FaceMoneyAmount and sets SharedFace, so later share
        // presses are ignored, then recolours the buttons.
        yield return new WaitForSeconds(0.01f);
        MoneySystem.MoneyAddRemove(FaceMoneyAmount);
        PlayerPrefs.SetInt("SharedFace", 1);
        EarnMoneyControl();
    }

    /// <summary>
    /// Each branch takes 20 steps of 0.05, which spans the full alpha range from 1 to 0 or from 0
    /// to 1. Each wait lasts at least one frame, so a fade takes about 20 frames or more. Close
    /// deactivates the object once alpha reaches 0. Open first sets alpha to 0 and activates the
    /// object so it fades in from invisible.
    /// </summary>
    private IEnumerator FadeWindow(string type, CanvasGroup canvasGroup)
    {
        if (type == "Close")
        {
            for (int i = 0; i < 20; i++)
            {

                yield return new WaitForSeconds(0.005f);
                canvasGroup.alpha -= 0.05f;
                if (canvasGroup.alpha <= 0f)
                {
                    canvasGroup.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            canvasGroup.alpha = 0f;
            canvasGroup.gameObject.SetActive(true);
            for (int i = 0; i < 20; i++)
            {
                yield return new WaitForSeconds(0.01f);
                canvasGroup.alpha += 0.05f;
            }
        }
    }
    private void ChangeTexts()
    {
        // Hands the text refresh to the LanguageManager on this same GameObject.
        gameObject.GetComponent<LanguageManager>().ChangeTexts();
    }

    private IEnumerator KullaniciEkle()
    {
        // Posts a form with action "Giris". The response text is kept as the player's id, which
        // LevelGuncelle sends later.
        WWWForm form = new WWWForm();
        form.AddField("action", "Giris");
        string url = "NetworkDataHandler";
        WWW www = new WWW(url, form);
        yield return www;
        // The id is stored and the registered flag set only after a request without error, so a
        // failed one is made again at the next menu start.
        if (string.IsNullOrEmpty(www.error))
        {
            PlayerPrefs.SetString("id", www.text);
            PlayerPrefs.SetInt("kullaniciKaydedildi", 1);
        }
    }

    private IEnumerator LevelGuncelle(string LevelX)
    {

        // Posts the stored id and the level count with action "LevelUpdate". The response is not
        // read and nothing is saved, so a failed update is simply sent again at the next menu
        // start.
        WWWForm form = new WWWForm();
        form.AddField("action", "LevelUpdate");
        form.AddField("id", PlayerPrefs.GetString("id"));
        form.AddField("Level", LevelX);
        string url = "NetworkDataHandler";
        WWW www = new WWW(url, form);
        yield return www;
    }

}
