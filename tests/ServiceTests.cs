/*
 * Each test here starts a fresh scene with Scene.New, adds the component under test, runs frames
 * with Host.Step or Scene.Run, and drives it with taps, drags, keys or animation events. It then
 * checks shared static state: AppController flags and totals, PlayerPrefs, GUI.labels,
 * Application.loadedLevel, opened URLs and recorded Android calls. Because all of this is static,
 * Scene.New resets most of it before each scenario, and some tests call it again between scenarios
 * in the same method. Scene.cs turns off parallel test runs for the assembly, so tests do not run
 * at the same time over these statics.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using OnePF;
using UnityEngine;
using Xunit;

/// <summary>
/// Follows a coin shortfall through the coin packs to a finished store purchase.
/// </summary>
public class BuyCoinsTests
{
    [Fact]
    public void ShortfallOpensThePacksWhichPayOnlyWhenTheStoreDoes()
    {
        Scene.New();
        // A 10K purchase is left owned before InAppBtn starts, and the empty list after the first
        // frame shows that startup consumes it.
        OpenIAB.owned.Clear();
        OpenIAB.owned.Add(new Purchase { Sku = InAppBtn.SKU_10K });
        Scene.PurchaseDialogue();
        Scene.Object("OpenIAB").AddComponent<InAppBtn>();
        Host.Step();
        Assert.Empty(OpenIAB.owned);
        // Starting at 100 coins lets the later purchase show up as 30,000 + 100 = 30,100.
        AppController.Totalscoins = 100;
        // Each pair picks the heart or coin wording and sets the missing amount in toPlay, which
        // the text quotes; the spacing inside the expected strings must match exactly.
        foreach (var (heart, need, text) in new[] { (true, 1, "You need 1 more\n         \"Heart\"\n to unlock this cake."), (false, 2, "You need 2 more\n        \"Coins\"\n to buy this item.") })
        {
            (InAppDialogue.IsHeart, AppController.toPlay) = (heart, need);
            InAppDialogue.inApp();
            Host.Step();
            Assert.Contains(text, GUI.labels);
        }
        // The shortfall button, 685 across and 600 down in its box, opens the packs.
        Scene.TapGui(985, 670);
        Host.Step();
        Assert.True(AppController.showPurchaseDialogue);
        // The exact list shows that the pack frame draws only the three pack sizes and their
        // prices.
        Assert.Equal(new[] { "10,000", "30,000", "1,00,000", "$ 0.99", "$ 1.99", "$ 2.99" }, GUI.labels);
        // Tapping the second pack only logs an analytics event with SKU_30K; no coins are credited
        // and the dialogue stays open until the store reports the purchase.
        Scene.TapGui(850, 405);
        Assert.Contains(AndroidJavaObject.calls, c => c.method == "generateGAEvent" && c.args.Contains(InAppBtn.SKU_30K));
        Assert.Equal(100, AppController.Totalscoins);
        Assert.True(AppController.showPurchaseDialogue);
        Host.Step();
        Assert.Contains("You need 2 more\n        \"Coins\"\n to buy this item.", GUI.labels);

        // A finished store purchase credits 30,000 coins, closes the dialogue and consumes the
        // purchase, so it is not left owned.
        OpenIAB.SimulatePurchase(InAppBtn.SKU_30K);
        Assert.Equal(30100, AppController.Totalscoins);
        Assert.False(AppController.showPurchaseDialogue);
        Assert.Empty(OpenIAB.owned);

        // The dialogue is opened and moved to the packs again, then closed by a tap at (950, 155)
        // without buying.
        InAppDialogue.inApp();
        Scene.TapGui(985, 670);
        Scene.TapGui(950, 155);
        Assert.False(AppController.showPurchaseDialogue);
    }
}

public class SoundTests
{
    [Fact]
    public void MusicButtonFlipsMusicSpriteAndSound()
    {
        Scene.New();
        var button = Scene.Tappable("music");
        var audio = button.GetComponent<AudioSource>();
        // A 100-second clip is still playing after every frame this test runs.
        audio.clip = Scene.Clip(100);
        var music = button.AddComponent<btnMusicClick>();
        (music.On, music.Off) = (Scene.Sprite(), Scene.Sprite());
        // The first frame starts the button's music because Scene.New leaves isMusic true.
        Host.Step();
        Assert.True(audio.isPlaying);
        Scene.Tap(button);
        Assert.False(AppController.isMusic || audio.isPlaying);
        Assert.Same(music.Off, button.GetComponent<SpriteRenderer>().sprite);
        // While a dialogue is up, a tap does nothing and isMusic stays false.
        AppController.isDialogue = true;
        Scene.Tap(button);
        Assert.False(AppController.isMusic);
        AppController.isDialogue = false;
        Scene.Tap(button);
        Assert.True(AppController.isMusic && audio.isPlaying);
        Assert.Same(music.On, button.GetComponent<SpriteRenderer>().sprite);
    }

    /// <summary>
    /// Makes a music source with the given name and a voice-over with a 2-second clip, then runs
    /// one frame so the voice-over starts.
    /// </summary>
    static (AudioSource music, GameObject voice) VoiceOver(string musicName, bool mainMenu)
    {
        var music = Scene.Object(musicName).AddComponent<AudioSource>();
        var voice = Scene.Object("voiceOver");
        voice.AddComponent<AudioSource>().clip = Scene.Clip(2);
        voice.AddComponent<voiceOverBehaviour>().isMainMenu = mainMenu;
        Host.Step();
        return (music, voice);
    }

    [Fact]
    public void VoiceOverDucksTheMusicWhileItPlays()
    {
        Scene.New();
        var (music, voice) = VoiceOver("GamePlayM", false);
        // While the voice-over plays, the music volume is halved to 0.5.
        Assert.Equal(0.5f, music.volume);
        Assert.True(voice.GetComponent<AudioSource>().isPlaying);
        // After 2.5 s, past the 2-second clip, the volume is back at 1 and the voice-over object
        // is inactive.
        Scene.Run(2.5f);
        Assert.Equal(1f, music.volume);
        Assert.False(voice.activeSelf);

        Scene.New();
        (music, voice) = VoiceOver("soundOn", true);
        Assert.Equal(0.5f, music.volume);

        Scene.New();
        AppController.isMusic = false;
        (music, voice) = VoiceOver("GamePlayM", false);
        // With music off, the voice clip is not playing one second in.
        Scene.Run(1);
        Assert.False(voice.GetComponent<AudioSource>().isPlaying);
        // Music turned on while the voice-over is still up: it just turns off.
        AppController.isMusic = true;
        Host.Step();
        Assert.Equal(1f, music.volume);
        Assert.False(voice.activeSelf);
    }

    [Fact]
    public void SoundHandlerPlaysTheAskedClipAndTapsPlayClipZero()
    {
        // Covers clip selection and looping through the static soundHandLer calls, and the click
        // sound on an item tap.
        Scene.New();
        Host.Step();
        var source = GameObject.Find("soundHandLer").GetComponent<AudioSource>();
        var clips = source.GetComponent<soundHandLer>().sound;
        // Asking for clip 1 with looping sets that clip, turns on loop and plays it.
        soundHandLer.playClip(1, true);
        Assert.Same(clips[1], source.clip);
        Assert.True(source.loop && source.isPlaying);
        soundHandLer.stopSound();
        Assert.False(source.isPlaying);
        var item = Scene.Tappable("item");
        item.AddComponent<ItemDragingAnim>();
        // A tap on an ItemDragingAnim item plays clip 0 once, without looping.
        Scene.Tap(item);
        Assert.Same(clips[0], source.clip);
        Assert.True(!source.loop && source.isPlaying);
        soundHandLer.stopSound();
        // With music off, the same tap plays nothing.
        AppController.isMusic = false;
        Scene.Tap(item);
        Assert.False(source.isPlaying);
    }
}

public class MenuTests
{
    [Fact]
    public void BackKeyTogglesMenuDialogsOrGoesBack()
    {
        Scene.New();
        // GoToLevel 3 is the level that back loads once the menu is no longer the main menu.
        var back = Scene.Object("escape").AddComponent<EscapeScript>();
        (back.isMainMenu, back.rateUsDialog, back.quitdialog, back.GoToLevel) = (true, Scene.Object("rate"), Scene.Object("quit"), 3);
        back.rateUsDialog.SetActive(false);
        back.quitdialog.SetActive(false);
        Host.Step();
        // The first frame sets the camera to 16:9 and stops the screen from sleeping.
        Assert.Equal(16f / 9f, Camera.main.aspect);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        // The key is released and a frame runs so the script's update reads it.
        void Escape() { Host.KeyUp(KeyCode.Escape); Host.Step(); }
        // On the main menu, back toggles the rate-us dialog until the RateUs pref is 1.
        Escape();
        Assert.True(back.rateUsDialog.activeSelf);
        Escape();
        Assert.False(back.rateUsDialog.activeSelf);
        PlayerPrefs.SetInt("RateUs", 1);
        // After that, back opens the quit dialog instead.
        Escape();
        Assert.True(back.quitdialog.activeSelf && !back.rateUsDialog.activeSelf);
        // While a dialogue is up, back leaves the quit dialog as it is.
        AppController.isDialogue = true;
        Escape();
        Assert.True(back.quitdialog.activeSelf);
        AppController.isDialogue = false;
        back.isMainMenu = false;
        Escape();
        Assert.Equal(3, Application.loadedLevel);
    }

    static (GameObject button, LevelChange level) Level(int number)
    {
        var button = Scene.Tappable("level");
        var level = button.AddComponent<LevelChange>();
        (level.LevelNumber, level.dialog) = (number, Scene.Object("dialog"));
        Host.Step();
        return (button, level);
    }

    [Fact]
    public void LevelButtonLoadsItsLevelDirectlyOrAfterItsAnimation()
    {
        Scene.New();
        var (button, level) = Level(4);
        Scene.Tap(button);
        Assert.Equal(4, Application.loadedLevel);

        // Application.loadedLevel is still 4 from the first scenario, so the 4 checked below means
        // nothing new has loaded.
        Scene.New();
        (button, level) = Level(5);
        (level.onAnimationChange, level.trigger) = (true, "go");
        Scene.Tap(button);
        Assert.Equal(new[] { "go" }, button.GetComponent<Animator>().triggers);
        Assert.Equal(4, Application.loadedLevel);
        Host.AnimationEvent(button, "changeLevel");
        Host.Step();
        Assert.Equal(5, Application.loadedLevel);

        Scene.New();
        // In tutorial mode, starting the button drops the coins from 50,000 to 500 and hides both
        // the button and its dialog.
        AppController.isTutorial = true;
        AppController.Totalscoins = 50000;
        (button, level) = Level(5);
        Assert.Equal(500, AppController.Totalscoins);
        Assert.False(button.activeSelf || level.dialog.activeSelf);
        // Turning the button back on shows the dialog, and changeLevel then loads level 6, one
        // past LevelNumber 5.
        button.SetActive(true);
        Assert.True(level.dialog.activeSelf);
        Host.AnimationEvent(button, "changeLevel");
        Host.Step();
        Assert.Equal(6, Application.loadedLevel);
    }

    [Fact]
    public void TutorialHintsFollowThePlayer()
    {
        Scene.New();
        AppController.isTutorial = true;
        var cam = Camera.main.gameObject;
        var moved = Scene.Object("moved", cam);
        var hints = Scene.Object("hints", cam);
        var storeHint = Scene.Object("storeHint", Scene.Object("storeHints", hints));
        var dragHint = Scene.Object("dragHint", Scene.Object("dragHints", hints));
        // All hints start inactive, so each later check shows which step turned its hint on.
        foreach (var hint in new[] { moved, storeHint, dragHint }) hint.SetActive(false);
        var ok = Scene.Tappable("ok", Scene.Object("startDialog"), -4, 3, -5).AddComponent<btnOkStartTutorial>();
        ok.ClickStoreBtnTutorial = Scene.Object("clickStore");
        ok.ClickStoreBtnTutorial.SetActive(false);
        var cross = Scene.Tappable("cross", null, 4, 3, -5).AddComponent<btncross>();
        cross.parentAnim = Scene.Tappable("store", null, 6, 3, -5);
        // The shop is drawn in design mode with an oven (id 0) at row 0, column 2, and the cross
        // stays hidden after drawing.
        Scene.DrawnShop(true, (0, 2, 0));
        Assert.False(cross.gameObject.activeSelf);
        // The OK tap shows the store-button pointer and storeHint and hides the start dialog,
        // which is the button's parent.
        Scene.Tap(ok.gameObject);
        Assert.True(ok.ClickStoreBtnTutorial.activeSelf && storeHint.activeSelf);
        Assert.False(ok.transform.parent.gameObject.activeSelf);
        // Closing the store fires "close" on parentAnim and moves the tutorial on to the drag
        // hint.
        cross.closeStore();
        Assert.Equal(new[] { "close" }, cross.parentAnim.GetComponent<Animator>().triggers);
        Assert.True(dragHint.activeSelf);
        // Dragging the first oven to cell (2, 4) shows moved and hides the drag hint.
        Scene.Drag(ArrayInterChnging.GOvans[0], ArrayInterChnging.Calculateposition(2, 4));
        Assert.True(moved.activeSelf && !dragHint.activeSelf);

        // At the oven the pointer stands on it, and every step opens its mini-game.
        Scene.New();
        AppController.isTutorial = true;
        var pointers = Scene.Object("pointers", Scene.Object("Tutorial"));
        for (int i = 0; i < 3; i++) Scene.Object("sprite", Scene.Object("pointer" + i, pointers)).AddComponent<SpriteRenderer>();
        Bakery.Shop((0, 2, 0));
        var pointer = pointers.transform.GetChild(0);
        // The first pointer is placed on the oven and made active.
        Assert.Equal(ArrayInterChnging.GOvans[0].transform.position, pointer.position);
        Assert.True(pointer.gameObject.activeSelf);
        AppController.Totalscoins = 1000;
        Bakery.OpenMiniGame(0);
        Assert.True(AppController.isMiniGame);
    }
}

public class DeviceTests
{
    [Fact]
    public void ScreenshotHidesButtonsSavesANumberedShotAndTellsTheGallery()
    {
        Scene.New();
        var shot = Scene.Tappable("camera", null, 5, 3, -5);
        var click = shot.AddComponent<ClickCamera>();
        (click.homeBtn, click.retryBtn, click.bg) = (Scene.Object("home"), Scene.Object("retry"), Scene.Object("bg"));
        click.bg.AddComponent<SpriteRenderer>();
        // The counter starts at 7, so the shot is named ending in 7.png and the counter goes up to
        // 8.
        PlayerPrefs.SetInt("ScreenShot", 7);
        Host.Step();
        // The first frame creates a DCIM folder four levels above persistentDataPath, and Single
        // requires exactly one subfolder.
        var folder = Directory.GetDirectories(Application.persistentDataPath + "/../../../../DCIM").Single();
        // After two taps, Single requires that exactly one screenshot was taken.
        Scene.Tap(shot);
        Scene.Tap(shot);
        var file = Application.screenshots.Single();
        // The saved path is relative to persistentDataPath, and the gallery call below gets the
        // full path.
        Assert.Equal("/../../../../DCIM/" + Path.GetFileName(folder) + "/", file.Substring(0, file.LastIndexOf('/') + 1));
        Assert.EndsWith("7.png", file);
        Assert.Equal(8, PlayerPrefs.GetInt("ScreenShot"));
        // While the shot is taken, the button, background, home and retry are all hidden; after
        // 2.1 s all of them except the background are checked to be back.
        Assert.False(shot.GetComponent<SpriteRenderer>().enabled || click.bg.GetComponent<SpriteRenderer>().enabled || click.homeBtn.activeSelf || click.retryBtn.activeSelf);
        Scene.Run(2.1f);
        Assert.True(shot.GetComponent<SpriteRenderer>().enabled && click.homeBtn.activeSelf && click.retryBtn.activeSelf);
        var call = AndroidJavaObject.calls.Last();
        Assert.Equal("GalleryRefresh", call.method);
        Assert.Equal(Application.persistentDataPath + file, call.args[1]);
    }

    [Fact]
    public void MoreGamesLogsAndOpensTheStoreSearch()
    {
        Scene.New();
        var more = Scene.Tappable("more");
        more.AddComponent<MoreGames>();
        // While a dialogue is up, the tap opens nothing.
        AppController.isDialogue = true;
        Scene.Tap(more);
        Assert.Empty(Application.openedURLs);
        AppController.isDialogue = false;
        Scene.Tap(more);
        Assert.Equal(new[] { "market://search?q=pub:Sample+Games+Studio" }, Application.openedURLs);
        // The analytics event is logged with "MoreGames" as its third argument.
        Assert.Contains(AndroidJavaObject.calls, c => c.method == "generateGAEvent" && (string)c.args[2] == "MoreGames");
    }
}

public class PickerTests
{
    [Fact]
    public void HintHandPointsAtTheFirstOpenStepAfterTheDelay()
    {
        Scene.New();
        var steps = Scene.Object("steps").AddComponent<unlockScene>();
        // Step 0 is done and SkipIndex skips step 1, so the first open step is 2, whose position
        // (3, 3) the hand takes.
        steps.IsWorkDone = new[] { true, false, false };
        var hint = Scene.Object("hint").AddComponent<showHint>();
        (hint.Hand, hint.unlcScene, hint.timeDelay) = (Scene.Object("hand"), steps.gameObject, 1);
        hint.Hand.SetActive(false);
        hint.position = new[] { new Vector2(1, 1), new Vector2(2, 2), new Vector2(3, 3) };
        hint.SkipIndex = new List<int> { 1 };
        // With a 1-second delay, the hand is still hidden at 0.5 s and shown at 1.1 s.
        Scene.Run(0.5f);
        Assert.False(hint.Hand.activeSelf);
        Scene.Run(0.6f);
        Assert.True(hint.Hand.activeSelf);
        Assert.Equal(new Vector3(3, 3, 0), hint.transform.position);
        // A touch anywhere hides the hand again.
        Host.Step(0.02f, Host.Touch(TouchPhase.Began, new Vector2(10, 10)));
        Assert.False(hint.Hand.activeSelf);
    }

    [Fact]
    public void PickerScrollsFlingsAndSendsTheTappedItem()
    {
        Scene.New();
        Scene.PurchaseDialogue();
        // Item 3 needs 5 completed days, so with dayCount at 3 the shortfall is 5 - 3 = 2, which
        // toPlay reports.
        Scene.Object("locks").AddComponent<UnlockedArray>().Heal = new[] { 0, 0, 0, 5, 0, 0, 0, 0, 0, 0 };
        var preview = Scene.Object("preview");
        preview.AddComponent<SpriteRenderer>();
        preview.AddComponent<ListnerLoadByPath>().Path = "table path";
        var picker = Scene.Object("picker").AddComponent<ItemButtonScroller>();
        (picker.optionsSkin, picker.isItemsLock, picker.listener, picker.scrollerSpeed) = (Scene.Skin(11, 200, 100), true, preview, 10);
        (picker.orientation, picker.windowPosition, picker.windowSize) = (ItemButtonScroller.ORIENTATION.HORIZONTAL, new Vector2(0, 400), new Vector2(1280, 200));
        picker.rowSelectedStyle = new GUIStyle();
        PlayerPrefs.SetInt("dayCount", 3);
        Host.Step();
        // Item i sits at 200 i across, 400 down.
        Scene.Tap(new Vector2(100, 270));
        // The preview's sprite name carries the Path and the item index, so it shows which item
        // was sent.
        Assert.Equal("table path0)", preview.GetComponent<SpriteRenderer>().sprite.name);
        // x = 700 falls in item 3, which spans 600 to 800.
        Scene.Tap(new Vector2(700, 270));
        Assert.True(AppController.showPurchaseDialogue);
        Assert.Equal(2, AppController.toPlay);
        AppController.showPurchaseDialogue = false;
        // Item 3 opens once five days are completed.
        PlayerPrefs.SetInt("dayCount", 5);
        Scene.Tap(new Vector2(700, 270));
        Assert.False(AppController.showPurchaseDialogue);
        Assert.Equal("table path3)", preview.GetComponent<SpriteRenderer>().sprite.name);

        // A 100-pixel drag to the left moves scrollBarPosition.x to 100 without sending an item.
        Host.Step(0.02f, Host.Touch(TouchPhase.Began, new Vector2(500, 270)));
        Host.Step(0.02f, Host.Touch(TouchPhase.Moved, new Vector2(400, 270), new Vector2(-100, 0)));
        Host.Step(0.02f, Host.Touch(TouchPhase.Ended, new Vector2(400, 270)));
        Assert.Equal(100, picker.scrollBarPosition.x);
        Assert.Equal("table path3)", preview.GetComponent<SpriteRenderer>().sprite.name);
        // After release the list keeps gliding, and it stops within about 1.2 s.
        Scene.Run(0.2f, 0.02f);
        float moving = picker.scrollBarPosition.x;
        Assert.True(moving > 100);
        Scene.Run(1, 0.02f);
        float stopped = picker.scrollBarPosition.x;
        Assert.True(stopped > moving);
        Scene.Run(0.5f, 0.02f);
        Assert.Equal(stopped, picker.scrollBarPosition.x);

        // Ten items, three a line, lie in three rows of four: cells 10 and 11 of the last row hold no item.
        (picker.parallelItems, picker.scrollBarPosition) = (3, new Vector2(0, 100));
        Host.Step();
        // This tap hits an empty cell, so it opens no dialog and the preview keeps item 3.
        Scene.Tap(new Vector2(700, 170));
        Assert.False(AppController.showPurchaseDialogue);
        Assert.Equal("table path3)", preview.GetComponent<SpriteRenderer>().sprite.name);
    }
}
