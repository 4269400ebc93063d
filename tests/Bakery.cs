// The bakery scene: a saved shop whose oven prefab holds its cook, cake list, arrows and broken
// oven, as the game's oven prefab would, and the purchase dialogue.
using System.Linq;
using UnityEngine;

static class Bakery
{
    public static ListnerCakeCook cook;
    public static ItemButtonScrollerMine list;

    public static void Shop(params (int row, int col, int id)[] items)
    {
        Scene.SavedShop(items);
        var shop = Scene.Shop();
        Oven(shop.prefabs[0]);
        Scene.PurchaseDialogue();
        Scene.Draw(false);
        cook = ArrayInterChnging.GOvans[0].transform.GetChild(1).GetChild(0).GetComponent<ListnerCakeCook>();
        list = cook.scroller.GetComponent<ItemButtonScrollerMine>();
    }

    static void Oven(GameObject oven)
    {
        var cookObject = Scene.Tappable("cook", Scene.Object("holder", oven), 0, 0.3f, -0.5f);
        var anim = Scene.Object("anim", cookObject);
        Scene.Object("text", anim).AddComponent<SpriteRenderer>();
        anim.SetActive(false);
        var listener = cookObject.AddComponent<ListnerCakeCook>();
        listener.stateSprites = Enumerable.Range(0, 5).Select(i => Scene.Sprite()).ToArray();
        listener.stateSpriteTexts = Enumerable.Range(0, 5).Select(i => Scene.Sprite()).ToArray();
        var cake = Host.Prefab(Scene.Object("cake"));
        cake.AddComponent<SpriteRenderer>();
        cake.AddComponent<AudioSource>();
        cake.AddComponent<cakeDraging>();
        Scene.Object("plates", cake).AddComponent<TextMesh>().gameObject.SetActive(false);
        listener.CakePrefab = cake;
        listener.miniGames = Enumerable.Range(0, 4).Select(MiniGame).ToArray();

        var broken = Scene.Object("brokenOven", oven);
        var repair = broken.AddComponent<createMiniClipOnEnableOven>();
        repair.miniGame = Host.Prefab(Scene.Object("repairGame"));
        repair.cakeCreator = cookObject;
        broken.SetActive(false);
        listener.OvenMiniGame = broken;

        var scroller = Scene.Object("scroller", oven);
        scroller.AddComponent<AudioSource>();
        var s = scroller.AddComponent<ItemButtonScrollerMine>();
        s.optionsSkin = Scene.Skin(31, 100, 100);
        s.btnSelection = new Texture2D(100, 100);
        s.priceBar = new Texture2D(50, 20);
        s.heart = Enumerable.Repeat(5, 24).ToArray();
        s.price = Enumerable.Repeat(100, 24).ToArray();
        s.price[2] = 100000;
        s.numberOfPlates = Enumerable.Repeat(2, 24).ToArray();
        s.LockCakesArray = new bool[24];
        s.LockCakesArray[1] = true;
        s.isItemsLock = true;
        s.orientation = ItemButtonScrollerMine.ORIENTATION.HORIZONTAL;
        s.windowSize = new Vector2(1280, 720);
        s.listPadding = new Vector2(0, 200);
        s.rowSelectedStyle = new GUIStyle();
        s.listener = cookObject;
        s.selectYourCake = Scene.Object("selectYourCake", scroller);
        foreach (var (x, forward) in new[] { (5f, true), (-5f, false) })
        {
            var arrow = Scene.Tappable(forward ? "next" : "previous", scroller, x, -3).AddComponent<btnMoveScrollers>();
            arrow.scrollers = scroller;
            arrow.clickAdder = 300;
            arrow.maxValue_x = 1000;
            arrow.MoveForward = forward;
        }
        listener.scroller = scroller;
        scroller.SetActive(false);
    }

    /// <summary>A mini-game root as the oven opens it: done button on the root, a cancel button inside.</summary>
    public static GameObject MiniGame(int index)
    {
        var game = Host.Prefab(Scene.Object("miniGame" + index));
        game.AddComponent<AudioSource>();
        game.AddComponent<Animator>();
        var particles = Scene.Object("particles", game);
        particles.SetActive(false);
        game.AddComponent<gminiDone>().particles = particles;
        Scene.Tappable("cancel", game, 5, 3, -3).AddComponent<gminiCancel>().parent = game;
        return game;
    }

    /// <summary>The rolls of opening the list and baking a cake without a mini-game.</summary>
    public static bool BakeRolls()
    {
        Scene.Roll(24);
        Scene.Roll(24);
        return Scene.Roll(5) != 1 & Scene.Roll(5) != 1 & Scene.Roll(5) != 1 & Scene.Roll(5) != 1;
    }

    /// <summary>The rolls of baking up to the step whose mini-game opens.</summary>
    public static bool MiniGameRolls(int step)
    {
        bool rolls = Scene.Roll(5) + Scene.Roll(24) + Scene.Roll(24) >= 0;
        for (int i = 0; i < step; i++) rolls &= Scene.Roll(5) != 1;
        return rolls & Scene.Roll(5) == 1;
    }

    /// <summary>The bakery with rolls that open the mini-game of that step, coins for a cake, and a fresh game root.</summary>
    public static GameObject MiniGameScene(int step)
    {
        Scene.New();
        Scene.Seed(() => MiniGameRolls(step));
        Shop((0, 2, 0));
        AppController.Totalscoins = 1000;
        return MiniGame(step);
    }

    /// <summary>Buys cake 0 and taps the oven through to the step whose mini-game opens; returns the game.</summary>
    public static GameObject OpenMiniGame(int step)
    {
        Scene.Tap(cook.gameObject);
        Host.Step();
        TapCake(0);
        for (int i = 0; i < step; i++)
        {
            Scene.Tap(cook.gameObject);
            Host.AnimationEvent(cook.gameObject, "AnimStateEnd");
        }
        Scene.Tap(cook.gameObject);
        return cook.transform.GetChild(1).gameObject;
    }

    public static void TapCake(int index) => Scene.TapGui(index * 100 + 50, 250);

    /// <summary>Opens the list, buys the cake and taps the oven through its four steps.</summary>
    public static GameObject Bake(int index = 0)
    {
        Scene.Tap(cook.gameObject);
        Host.Step();
        TapCake(index);
        for (int step = 0; step < 4; step++)
        {
            Scene.Tap(cook.gameObject);
            Host.AnimationEvent(cook.gameObject, "AnimStateEnd");
        }
        return GameObject.Find("cake");
    }
}
