/*
 * Builds the objects of the two scenes by hand. Register ties MainMenu to build index 0 and
 * GameScene to build index 1. The engine runs the matching builder when Application.LoadLevel
 * takes effect. The helpers make named objects under a parent, optionally inactive, and add text
 * meshes, named sprites or a collider at a position. Each builder then fills the public fields its
 * scripts read. The engine holds back Awake and OnEnable while a builder runs, then wakes the new
 * active objects in creation order, so every field is set before any script starts.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Does the scene files' part: builds the objects of MainMenu and GameScene with the scripts and
/// the fields that the scripts use. The engine stand-in runs a builder when its scene loads.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // The build index becomes Application.loadedLevel. Host.Screen prints reels, lines and
        // buttons only when it is 1, and IAPComboUI also tests for 1.
        Engine.RegisterScene("MainMenu", 0, BuildMainMenu);
        Engine.RegisterScene("GameScene", 1, BuildGameScene);
    }

    /// <summary>
    /// The parent is set before SetActive, so an active child of an inactive parent is still
    /// inactive in hierarchy. While a builder runs, the engine's Refresh does nothing, so the
    /// active flag only matters once the load finishes.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject o = new GameObject(name);
        if (parent != null) o.transform.parent = parent.transform;
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// Host.Screen lists every active text mesh with non-empty text under this object name, so
    /// these names double as labels in the output.
    /// </summary>
    static tk2dTextMesh Text(string name, GameObject parent)
    {
        return Make(name, parent).AddComponent<tk2dTextMesh>();
    }

    static SpriteRenderer Art(GameObject o, string spriteName)
    {
        SpriteRenderer renderer = o.AddComponent<SpriteRenderer>();
        renderer.sprite = new Sprite { name = spriteName };
        return renderer;
    }

    /// <summary>An object that a click reaches: a collider around its position.</summary>
    static GameObject Clickable(string name, GameObject parent, float x, float y, string spriteName)
    {
        GameObject o = Make(name, parent);
        // Host's tap command clicks at the object's position, so each clickable gets a spot of its
        // own. The bottom row sits at y -10 with LineBtn -6, BetBtn -3, AutoSpinBtn 0, InfoBtn 3,
        // SpinBtn 6 and DoubleUpBtn 9. StopBtn sits under SpinBtn at 6, -13.
        o.transform.position = new Vector3(x, y, 0);
        o.AddComponent<Collider>();
        Art(o, spriteName);
        return o;
    }

    static Sprite[] Sprites(params string[] names)
    {
        Sprite[] sprites = new Sprite[names.Length];
        for (int i = 0; i < names.Length; i++) sprites[i] = new Sprite { name = names[i] };
        return sprites;
    }

    static void BuildMainMenu()
    {
        // SoundManager's Awake mutes its three sources, so they must be assigned here; that works
        // because Awake runs only after the builder returns. The three sources are told apart only
        // by which field holds each one.
        GameObject sound = Make("SoundManager");
        SoundManager soundManager = sound.AddComponent<SoundManager>();
        soundManager.musicSource = sound.AddComponent<AudioSource>();
        soundManager.effectSource = sound.AddComponent<AudioSource>();
        soundManager.rollingSource = sound.AddComponent<AudioSource>();
        // Each public AudioClip field gets a clip named after the field, so the music line of
        // Host.Screen shows, for example, gamePlaySound during play.
        foreach (FieldInfo field in typeof(SoundManager).GetFields())
            if (field.FieldType == typeof(AudioClip)) field.SetValue(soundManager, new AudioClip { name = field.Name });
        // Six entries, so PlayPopupSound accepts 0 to 5 and throws on any other index.
        soundManager.popupSounds = new AudioClip[6];
        for (int i = 0; i < 6; i++) soundManager.popupSounds[i] = new AudioClip { name = "popupSound" + i };

        // InAppPanel is one of Host's overlays: while it is active, Host refuses the game scene's
        // listed buttons that lie outside it.
        GameObject shop = Make("InAppPanel");
        InAppManager inApp = shop.AddComponent<InAppManager>();
        inApp.InternetConnPopup = Make("ConnectionPopup", shop);
        Text("ConnectionMessage", inApp.InternetConnPopup);
        inApp.IapPurchased = Make("PurchasedPopup", shop);

        GameObject message = Make("MessagePopup");
        message.AddComponent<MessagePopupScript>().MessageBox = Text("Message", message);

        GameObject loaderObject = Make("Loader");
        Loader loader = loaderObject.AddComponent<Loader>();
        loader.sceneLeft = Make("SceneLeft", loaderObject);
        loader.sceneLeft.AddComponent<Animator>();
        loader.sceneRight = Make("SceneRight", loaderObject);
        loader.sceneRight.AddComponent<Animator>();

        GameObject menu = Make("MenuManager");
        MenuManager menuManager = menu.AddComponent<MenuManager>();
        // Of the three panels only the main menu starts shown. Host.Screen lists each active one
        // under open, since their names contain Panel.
        menuManager.mainMenu = Make("MainMenuPanel", menu);
        menuManager.themeSelection = Make("ThemeSelectionPanel", menu, false);
        menuManager.confirmationPanel = Make("ConfirmationPanel", menu, false);
        menuManager.soundButton = Make("SoundButton", menuManager.mainMenu).AddComponent<tk2dUIToggleButton>();
        menuManager.soundButton.messageTarget = menu;
        menuManager.soundButton.messageName = "OnSound";
    }

    /// <summary>
    /// Creation order matters: GuiManager loads the credit before SlotMachine shows it, the reels
    /// wake before SlotMachine fills them, and the panels that hand input back on Escape are older
    /// than SlotMachine, so that SlotMachine sees that Escape first.
    /// </summary>
    static void BuildGameScene()
    {
        // While this inactive root stays inactive, the symbols, LineButton and Card under it never
        // wake. Scripts reach them only through reelObjects, lineButton and cardPrefeb.
        GameObject prefabs = Make("Prefabs", null, false);
        Transform[] symbols = new Transform[12];
        for (int i = 0; i < symbols.Length; i++)
        {
            // Symbol i is named from object type value i, giving the names for values 0 to 11 that
            // Host.Screen prints for reel cells.
            string symbolName = ((CONSTANT.OBJECT_TYPE)i).ToString();
            GameObject symbol = Make(symbolName, prefabs);
            Art(symbol, symbolName);
            symbol.AddComponent<ReelObject>();
            symbol.AddComponent<Animator>().enabled = false;
            symbols[i] = symbol.transform;
        }
        GameObject lineButton = Make("LineButton", prefabs);
        Art(lineButton, "line_button");
        GameObject card = Make("Card", prefabs);
        Art(card, "card_back");

        GameObject gamePanel = Make("GamePanel");
        GameObject gui = Make("GuiManager");
        GuiManager guiManager = gui.AddComponent<GuiManager>();
        guiManager.gamePanel = gamePanel;
        GameObject lineList = Make("LineList", gui);
        guiManager.highScoreListAnchor = lineList.transform;
        guiManager.scrollArea = lineList.AddComponent<tk2dUIScrollableArea>();
        guiManager.lineButton = lineButton;
        guiManager.winPopUp = Make("WinPopup", gui, false);
        Text("txtMessage", guiManager.winPopUp);
        // One object serves as both GuiManager.doubleUpButton and SlotMachine.DoubleUpBtn. It
        // starts hidden, so Host refuses GuiManager OnShowDoubleUpGamePlay until a script shows
        // it.
        guiManager.doubleUpButton = Clickable("DoubleUpBtn", gamePanel, 9, -10, "double_up_button");
        guiManager.doubleUpButton.SetActive(false);

        GameObject menu = Make("MenuController", gamePanel);
        MenuController menuController = menu.AddComponent<MenuController>();
        menuController.lineText = Text("Lines", menu);
        menuController.betText = Text("Bet", menu);
        menuController.totalBetText = Text("TotalBet", menu);
        menuController.AutoSpinMenu = Make("AutoSpinPanel", menu, false);
        menuController.StopBtn = Clickable("StopBtn", menu, 6, -13, "stop_button");
        // Hidden at start; while StopBtn is inactive, Host refuses SlotMachine StopSlotMachine.
        menuController.StopBtn.SetActive(false);
        menuController.menuButtons = new List<GameObject> {
            Clickable("LineBtn", menu, -6, -10, "line_button"), Clickable("BetBtn", menu, -3, -10, "bet_button"),
            Clickable("AutoSpinBtn", menu, 0, -10, "autospin_button"), Clickable("InfoBtn", menu, 3, -10, "info_button") };

        GameObject lines = Make("LineManager", gamePanel);
        LineManager lineManager = lines.AddComponent<LineManager>();
        lineManager.Lines = new GameObject[20];
        // Twenty lines, Line1 to Line20, one per LinePattern entry. Host.Screen cuts the first
        // four letters, so an active Line7 prints as 7.
        for (int i = 0; i < 20; i++) lineManager.Lines[i] = Make("Line" + (i + 1), lines, false);

        GameObject progress = Make("ProgressBar", gamePanel);
        ProgressBar progressBar = progress.AddComponent<ProgressBar>();
        progressBar.ProgressBg = Make("ProgressBg", progress);
        progressBar.progressAnimation = Make("ProgressAnimation", progress);
        progressBar.ProgressText = Make("ProgressText", progress);
        progressBar.ProgressText.AddComponent<tk2dTextMesh>();

        Transform[] reels = new Transform[5];
        for (int i = 0; i < 5; i++)
        {
            GameObject reel = Make("Reel" + (i + 1), gamePanel);
            // Reels stand three units apart, from Reel1 at x -6 up to Reel5 at x 6. All five share
            // the one symbols array.
            reel.transform.position = new Vector3(-6 + 3 * i, 0, 0);
            reel.AddComponent<Reel>().reelObjects = symbols;
            reels[i] = reel.transform;
        }

        GameObject instructions = Make("InstructionPanel", null, false);
        InstructionManager instructionManager = instructions.AddComponent<InstructionManager>();
        instructionManager.instScreens = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            instructionManager.instScreens[i] = Make("InstructionPage" + (i + 1), instructions, false);
            instructionManager.InstructionSpriteList.Add(Art(instructionManager.instScreens[i], "instruction_page" + (i + 1)));
        }
        // NextBtn and PreviousBtn get no collider, so Host checks only that they are active and
        // not covered by another panel.
        instructionManager.nxtButton = Make("NextBtn", instructions);
        instructionManager.prevButton = Make("PreviousBtn", instructions);
        GameObject background = Make("InstructionBG", instructions);
        instructionManager.BG = Art(background, "instruction_bg");
        instructionManager.insBG = background.AddComponent<tk2dSprite>();
        background.AddComponent<tk2dSpriteFromTexture>();
        instructionManager.lable = Art(Make("Label", instructions), "instruction");

        GameObject doubleUp = Make("DoubleUpPanel", null, false);
        CardManager cardManager = doubleUp.AddComponent<CardManager>();
        cardManager.cardPrefeb = card;
        // The top collider is active inside the inactive panel. As soon as the panel opens, Host
        // refuses every CardManager command and GuiManager OnTakeWin until a script hides it.
        cardManager.topCollider = Make("DoubleUpTopCollider", doubleUp);
        cardManager.txtWin = Text("DoubleUpWin", doubleUp);
        cardManager.initPos = new Vector3(6, 0, 0);
        cardManager.toPos = new Vector3(-6, 0, 0);
        cardManager.allCards = Sprites("card_black_1", "card_red_1", "card_black_2", "card_red_2");
        cardManager.generatedCardParent = Make("GeneratedCards", doubleUp).transform;
        cardManager.winPopUp = Make("DoubleUpResultPopup", doubleUp, false);
        Text("txtMessage", cardManager.winPopUp);
        guiManager.doubleUpPanel = doubleUp;

        GameObject oddOrEvenPanel = Make("OddOrEvenPanel", null, false);
        OddOrEven oddOrEven = oddOrEvenPanel.AddComponent<OddOrEven>();
        oddOrEven.displayNo = Text("OddOrEvenNumber", oddOrEvenPanel);
        oddOrEven.bonusText = Text("OddOrEvenBonus", oddOrEvenPanel);

        GameObject cardPanel = Make("PickCardPanel", null, false);
        CardTouchListener cards = cardPanel.AddComponent<CardTouchListener>();
        cards.allCards = Sprites("bonus_card_0", "bonus_card_1", "bonus_card_2", "bonus_card_3", "bonus_card_4");
        cards.CardSprite = new Sprite { name = "bonus_card_back" };
        cards.bonusText = Text("CardBonus", cardPanel);
        // Three tagged cards sit at x -3, 0 and 3 at y 20, clear of the slot buttons' row at y
        // -10.
        for (int i = 0; i < 3; i++) Clickable("Card" + (i + 1), cardPanel, -3 + 3 * i, 20, "bonus_card_back").tag = "Card";

        GameObject eggPanel = Make("EggPanel", null, false);
        EggTouchListener eggs = eggPanel.AddComponent<EggTouchListener>();
        eggs.allEggs = new GameObject[9];
        for (int i = 0; i < 9; i++)
        {
            // Eggs form a 3 by 3 grid: i % 3 picks the column and i / 3 the row. So Egg5 (i = 4)
            // sits at 0, 33 and Egg9 (i = 8) at 3, 36.
            GameObject egg = Clickable("Egg" + (i + 1), eggPanel, -3 + 3 * (i % 3), 30 + 3 * (i / 3), "egg");
            egg.AddComponent<Egg>().lblDisplayNo = Text("Egg" + (i + 1) + "Number", egg);
            eggs.allEggs[i] = egg;
        }
        eggs.bonusText = Text("EggBonus", eggPanel);
        eggs.AnimatedText = Make("AnimatedText", eggPanel);
        eggs.AnimatedText.AddComponent<tk2dTextMesh>();
        eggs.AnimatedText.AddComponent<Animator>();
        Sprite[] eggArt = Sprites("egg_particle", "egg_open", "egg");
        eggs.ParticleSprite = eggArt[0];
        eggs.DisplayedSprite = eggArt[1];
        eggs.unlockedSprite = eggArt[2];

        GameObject slot = Make("SlotMachine", gamePanel);
        Art(slot, "slot_bg");
        SlotMachine slotMachine = slot.AddComponent<SlotMachine>();
        slotMachine.allReel = reels;
        slotMachine.GamePanel = gamePanel;
        slotMachine.topCollider = Make("TopCollider", slot);
        slotMachine.buttomBG = Make("ButtomBG", slot);
        Art(slotMachine.buttomBG, "buttom_bg");
        slotMachine.txtTotalWin = Text("Win", slot);
        slotMachine.txttotalCredits = Text("Credits", slot);
        slotMachine.txtFreeSpin = Text("FreeSpin", slot);
        slotMachine.DoubleUpBtn = guiManager.doubleUpButton;
        slotMachine.SpinBtn = Clickable("SpinBtn", slot, 6, -10, "spin_button");
        // Four entries with EggPanel twice, so indices 2 and 3 both give the egg game.
        slotMachine.GamePlays = new List<GameObject> { oddOrEvenPanel, cardPanel, eggPanel, eggPanel };
        // SpinBtn's renderer comes first, then those of LineBtn, BetBtn, AutoSpinBtn and InfoBtn
        // in menuButtons order, five in all.
        slotMachine.MenuSpriteList = new List<SpriteRenderer> { slotMachine.SpinBtn.GetComponent<SpriteRenderer>() };
        foreach (GameObject button in menuController.menuButtons) slotMachine.MenuSpriteList.Add(button.GetComponent<SpriteRenderer>());
        slotMachine.instructionPanel = instructions;
        // Each of these names contains Popup, so Host.Screen lists the popup under open while it
        // is active.
        string[] popups = { "FreeSpinPopup", "BonusPopup", "MegaWinPopup", "SuperWinPopup", "BigWinPopup", "NiceWinPopup" };
        slotMachine.popups = new Transform[popups.Length];
        for (int i = 0; i < popups.Length; i++) slotMachine.popups[i] = Make(popups[i], slot, false).transform;
        slotMachine.coinParticles = new[] { Make("Coins1", slot).AddComponent<ParticleSystem>(), Make("Coins2", slot).AddComponent<ParticleSystem>() };
    }
}
