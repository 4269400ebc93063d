/*
 * Drives the bakery from the oven tap to a whole customer day, using the scene helpers in Bakery.
 * Each test starts a new scene, seeds the random draws with a condition on the rolls it expects,
 * builds a saved shop, then taps, drags and steps frames. It asserts on the static AppController
 * and ArrayInterChnging state, which the game shares between its components. BakeCakeTests follow
 * the cake list and the oven steps, PlaceCakeTests the drop onto tables, CustomerDayTests a timed
 * day and its length, and ScreenTextTests the labels the text components draw.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BakeCakeTests
{
    [Fact]
    public void OvenBakesTheBoughtCakeThroughItsSteps()
    {
        Scene.New();
        // Scene.Roll(5) >= 0 holds for any result, so the first five-way roll may be anything.
        // BakeRolls then needs every one of the four step rolls to differ from 1, so no mini-game
        // interrupts the oven.
        Scene.Seed(() => Scene.Roll(5) >= 0 & Bakery.BakeRolls());
        Bakery.Shop((0, 2, 0));
        AppController.Totalscoins = 1000;
        var cook = Bakery.cook;
        // The first tap opens the cake list: the scroller shows, and the dialogue and mini-game
        // flags are raised at once, before any frame runs.
        Scene.Tap(cook.gameObject);
        Assert.True(cook.scroller.activeSelf);
        Assert.True(AppController.isDialogue && AppController.isMiniGame);
        // One frame lets the list's GUI draw so its labels can be read. "UnLock" comes from cake
        // 1, the one cake set locked in Bakery's list setup.
        Host.Step();
        Assert.Contains("Select Cake to Bake ", GUI.labels);
        Assert.Contains("UnLock", GUI.labels);

        // TapCake(3) taps at x = 3 * 100 + 50 = 350 and y = 250, which is the fourth cake button.
        // Its price of 100 takes the coins from 1000 to 900, starts Mixing and closes the list
        // with all three flags down.
        Bakery.TapCake(3);
        Assert.Equal(900, AppController.Totalscoins);
        Assert.Equal(ListnerCakeCook.cakeState.Mixing, cook.ckState);
        Assert.False(cook.scroller.activeSelf || AppController.isDialogue || AppController.isMiniGame);
        // Each tap plays only the "click" trigger, disables the oven's collider and shows the
        // current state's text sprite on the anim child. The AnimStateEnd event then moves to the
        // next state and its sprite: Mixing, Baking, Shaping, Decoration.
        foreach (var next in new[] { ListnerCakeCook.cakeState.Baking, ListnerCakeCook.cakeState.Shaping, ListnerCakeCook.cakeState.Decoration })
        {
            var now = cook.ckState;
            Scene.Tap(cook.gameObject);
            Assert.Equal(new[] { "click" }, cook.GetComponent<Animator>().triggers.Distinct());
            Assert.False(cook.GetComponent<Collider2D>().enabled);
            Assert.Same(cook.stateSpriteTexts[(int)now], cook.transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sprite);
            Host.AnimationEvent(cook.gameObject, "AnimStateEnd");
            Assert.Equal(next, cook.ckState);
            Assert.Same(cook.stateSprites[(int)next], cook.GetComponent<SpriteRenderer>().sprite);
        }
        // The fourth tap and its event finish Decoration. The oven hides, and a cake appears with
        // the list's plates (2), price (100) and index 3, textured from custom style 3. It is
        // placed 0.25 above the oven, with a z one less than the oven's.
        Scene.Tap(cook.gameObject);
        Host.AnimationEvent(cook.gameObject, "AnimStateEnd");
        var cake = GameObject.Find("cake").GetComponent<cakeDraging>();
        Assert.False(cook.gameObject.activeSelf);
        Assert.Equal((2, 100, 3), (cake.plates, cake.price, cake.cakeNumber));
        Assert.Same(Bakery.list.optionsSkin.customStyles[3].normal.background, cake.GetComponent<SpriteRenderer>().sprite.texture);
        var oven = ArrayInterChnging.GOvans[0].transform.position;
        Assert.Equal(new Vector3(oven.x, oven.y + 0.25f, oven.z - 1), cake.transform.position);
    }

    [Fact]
    public void CakeListUnlocksWithHeartsAndAsksForWhatIsShort()
    {
        Scene.New();
        // The list opens twice before the cake is bought.
        Scene.Seed(() => Scene.Roll(5) + Scene.Roll(24) + Scene.Roll(24) + Scene.Roll(24) + Scene.Roll(24) >= 0 & Scene.Roll(5) == 1);
        // The seed accepts any first roll and two pairs of 24-way list rolls, because the list
        // opens twice. It then needs a 1 on the Mixing roll so that its mini-game opens at the
        // end.
        Bakery.Shop((0, 2, 0));
        AppController.Totalscoins = 1000;
        // Three hearts are fewer than the 5 that every cake costs in the list setup, so tapping
        // locked cake 1 opens the heart purchase dialogue.
        AppController.Totalhearts = 3;
        var list = Bakery.list;
        Scene.Tap(Bakery.cook.gameObject);
        Host.Step();

        Bakery.TapCake(1);
        Assert.True(AppController.showPurchaseDialogue && InAppDialogue.IsHeart);
        // toPlay holds what is short: 5 hearts needed minus 3 held gives 2.
        Assert.Equal(2, AppController.toPlay);
        AppController.showPurchaseDialogue = false;
        // With 8 hearts the same tap unlocks cake 1. The hearts drop to 8 - 5 = 3, the unlock is
        // saved in the "LockArray" bool array, and no coins are spent.
        AppController.Totalhearts = 8;
        Bakery.TapCake(1);
        Assert.Equal(3, AppController.Totalhearts);
        Assert.False(PlayerPrefsX.GetBoolArray("LockArray")[1]);
        Assert.Equal(1000, AppController.Totalscoins);
        // Cake 2 costs 100000 coins. With 1000 held, the coin dialogue asks for 100000 - 1000 =
        // 99000, with IsHeart false.
        Bakery.TapCake(2);
        Assert.True(AppController.showPurchaseDialogue);
        Assert.False(InAppDialogue.IsHeart);
        Assert.Equal(99000, AppController.toPlay);
        AppController.showPurchaseDialogue = false;

        // The arrows step the list within 0 and their maximum.
        var next = GameObject.Find("next");
        // Each next tap adds clickAdder 300 up to maxValue_x 1000: 300, 600, 900, then 1000 once
        // capped. Previous subtracts 300 to reach 700, and three more taps give 400, 100 and then
        // 0, clamped at the bottom.
        for (int i = 0; i < 4; i++) Scene.Tap(next);
        Assert.Equal(1000, list.scrollBarPosition.x);
        Scene.Tap(GameObject.Find("previous"));
        Assert.Equal(700, list.scrollBarPosition.x);
        for (int i = 0; i < 3; i++) Scene.Tap(GameObject.Find("previous"));
        Assert.Equal(0, list.scrollBarPosition.x);

        // The close button: 870 across and 50 down in the window.
        Scene.TapGui(875, 55);
        // Closing without buying hides the list, lowers both flags and leaves the coins at 1000.
        Assert.False(list.gameObject.activeSelf || AppController.isDialogue || AppController.isMiniGame);
        Assert.Equal(1000, AppController.Totalscoins);

        // A roll of 1 opens the step's mini-game instead.
        Scene.Tap(Bakery.cook.gameObject);
        Host.Step();
        Bakery.TapCake(0);
        Scene.Tap(Bakery.cook.gameObject);
        // The seeded 1 on the Mixing roll makes this oven tap open miniGame0 as the oven's second
        // child. The state stays at Mixing instead of advancing.
        Assert.True(AppController.isMiniGame);
        Assert.Equal("miniGame0", Bakery.cook.transform.GetChild(1).name);
        Assert.Equal(ListnerCakeCook.cakeState.Mixing, Bakery.cook.ckState);
    }
}

public class PlaceCakeTests
{
    [Fact]
    public void CakeSitsOnlyOnAFreePlainTable()
    {
        Scene.New();
        // Two bakes without mini-games. After each bake one more five-way roll is checked: it must
        // not be 0 after the first cake and must be 0 after the second, which the end of the test
        // expects to break the oven.
        Scene.Seed(() => Scene.Roll(5) >= 0 & Bakery.BakeRolls() & Scene.Roll(5) != 0 & Scene.Roll(5) >= 0 & Bakery.BakeRolls() & Scene.Roll(5) == 0);
        // Items are (row, col, id): the oven at (0, 2) with id 0, and two id 15 tables at (0, 4)
        // and (2, 5).
        Bakery.Shop((0, 2, 0), (0, 4, 15), (2, 5, 15));
        AppController.Totalscoins = 1000;
        var cake = Bakery.Bake();
        var start = cake.transform.position;
        // (2, 3) has no table, so the cake returns to where it was baked, and GCakes stays empty.
        Scene.Drag(cake, ArrayInterChnging.Calculateposition(2, 3));
        Assert.Equal(start, cake.transform.position);
        Assert.Empty(ArrayInterChnging.GCakes);

        var table = ArrayInterChnging.GTables.First(t => t.GetComponent<ItemMovement>().itemInformation == new Vector3(0, 4, 15));
        // On the table at (0, 4) the cake sits 0.15 above it and is recorded in GCakes. Its plate
        // text shows "2", and the oven shows again for the next cake.
        Scene.Drag(cake, ArrayInterChnging.Calculateposition(0, 4));
        Assert.Equal(table.transform.position + new Vector3(0, 0.15f, 0), cake.transform.position);
        Assert.Equal(new[] { cake }, ArrayInterChnging.GCakes);
        Assert.Equal("2", cake.transform.GetChild(0).GetComponent<TextMesh>().text);
        Assert.True(cake.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(Bakery.cook.gameObject.activeSelf);
        // Renamed so that GameObject.Find("cake") in Bakery.Bake returns the second cake rather
        // than this one.
        cake.name = "first cake";

        // A table with a cake takes no other; on a roll of 0 the oven comes back broken.
        var second = Bakery.Bake();
        start = second.transform.position;
        // The table at (0, 4) already holds the first cake, so the second cake goes back to its
        // start.
        Scene.Drag(second, ArrayInterChnging.Calculateposition(0, 4));
        Assert.Equal(start, second.transform.position);
        // The free table at (2, 5) takes it, giving two cakes. The seeded 0 then hides the oven
        // and shows its broken oven with the mini-game flag raised.
        Scene.Drag(second, ArrayInterChnging.Calculateposition(2, 5));
        Assert.Equal(2, ArrayInterChnging.GCakes.Count);
        Assert.False(Bakery.cook.gameObject.activeSelf);
        Assert.True(Bakery.cook.OvenMiniGame.activeSelf);
        Assert.True(AppController.isMiniGame);
    }
}

public class CustomerDayTests
{
    /// <summary>
    /// A customer prefab for humanCreater. Its first child is the coin, which the day test reads to
    /// spot a served customer, and its two cake hands start hidden.
    /// </summary>
    static GameObject Customer()
    {
        var customer = Host.Prefab(Scene.Object("customer"));
        customer.AddComponent<SpriteRenderer>();
        var pet = customer.AddComponent<petsMovement>();
        pet.speed = 4;
        pet.waitingTime = 5;
        pet.coin = Scene.Object("coin", customer);
        pet.coin.AddComponent<coinScript>().pet = customer;
        var hands = customer.AddComponent<petReciveCake>();
        hands.leftarm = Scene.Object("leftarm", customer);
        hands.RightArm = Scene.Object("RightArm", customer);
        hands.leftCakeHand = Scene.Object("leftCakeHand", customer);
        hands.RightCakeHand = Scene.Object("RightCakeHand", customer);
        hands.leftCakeHand.SetActive(false);
        hands.RightCakeHand.SetActive(false);
        return customer;
    }

    /// <summary>
    /// A hidden day-complete dialog whose two message children start hidden. The tests expect child
    /// 0, wellServe, with 2 served and 2 broken, and child 1, takeCareOfCustomers, after a day with
    /// more than two broken hearts.
    /// </summary>
    public static GameObject DayDialog()
    {
        var dialog = Scene.Object("DayDialog");
        var text = dialog.AddComponent<ShowText>();
        text.bubbleStyle = Scene.Skin(1);
        text.isDayCompleteDialog = true;
        text.wellServe = Scene.Object("wellServe", dialog);
        text.takeCareOfCustomers = Scene.Object("takeCareOfCustomers", dialog);
        text.wellServe.SetActive(false);
        text.takeCareOfCustomers.SetActive(false);
        dialog.SetActive(false);
        return dialog;
    }

    [Fact]
    public void CustomersTakePlatesOrLeaveAndTheDayEnds()
    {
        Scene.New();
        // One bake without a mini-game, then a roll other than 0, so the oven is not broken after
        // the cake is placed.
        Scene.Seed(() => Scene.Roll(5) >= 0 & Bakery.BakeRolls() & Scene.Roll(5) != 0);
        Bakery.Shop((0, 2, 0), (0, 4, 15));
        AppController.Totalscoins = 1000;
        var cake = Bakery.Bake();
        Scene.Drag(cake, ArrayInterChnging.Calculateposition(0, 4));
        var dialog = DayDialog();
        var people = Scene.Object("humanCreater").AddComponent<humanCreater>();
        people.manPrefabs = new[] { Customer() };
        people.DayDialog = dialog;
        // The first frame with humanCreater present starts the day clock at 60 seconds.
        Host.Step();
        Assert.Equal(60, AppController.time);

        var came = new System.Collections.Generic.HashSet<GameObject>();
        GameObject first = null;
        bool served = false;
        // Up to 3000 frames of 0.1 s, which is 300 s, or until the day dialog appears. came
        // gathers every customer that was ever in PetsInScene.
        for (int frame = 0; frame < 3000 && !dialog.activeSelf; frame++)
        {
            Host.Step(0.1f);
            came.UnionWith(humanCreater.PetsInScene);
            if (frame == 50)
            {
                // No one comes and the clock stops while a mini-game runs.
                AppController.isMiniGame = true;
                // Thirty seconds with the flag raised must change neither the clock nor the number
                // of customers seen.
                int time = AppController.time, count = came.Count;
                Scene.Run(30);
                came.UnionWith(humanCreater.PetsInScene);
                Assert.Equal((time, count), (AppController.time, came.Count));
                AppController.isMiniGame = false;
            }
            // A customer whose coin child is active has been served. Four AnimStart events and one
            // AnimEnd on the coin finish that customer.
            foreach (var pet in humanCreater.PetsInScene.Where(p => p.transform.GetChild(0).gameObject.activeSelf))
            {
                if (!served)
                {
                    served = true;
                    first = pet;
                    // At the first serving, one heart is collected and added while the coins are
                    // still 1000. The cake's plates drop from 2 to 1, the customer takes the
                    // cake's sprite, and its left arm hides.
                    Assert.Equal((1, 1, 1000), (AppController.collectedHearts, AppController.Totalhearts, AppController.Totalscoins));
                    Assert.Equal("1", cake.transform.GetChild(0).GetComponent<TextMesh>().text);
                    Assert.Same(cake.GetComponent<SpriteRenderer>().sprite, pet.GetComponent<SpriteRenderer>().sprite);
                    Assert.False(pet.GetComponent<petReciveCake>().leftarm.activeSelf);
                }
                for (int loop = 0; loop < 4; loop++) Host.AnimationEvent(pet.transform.GetChild(0).gameObject, "AnimStart");
                Host.AnimationEvent(pet.transform.GetChild(0).gameObject, "AnimEnd");
            }
        }
        // The served customers are destroyed by the end of the day. The two plates served two
        // customers and added 100 coins in all. Every other customer who came counts as a broken
        // heart, more than two of them, and the emptied cake is destroyed.
        Assert.True(first == null);
        Assert.Equal(2, AppController.collectedHearts);
        Assert.Equal(1100, AppController.Totalscoins);
        Assert.Equal(came.Count - 2, AppController.brokenHearts);
        Assert.True(AppController.brokenHearts > 2);
        Assert.True(cake == null);
        Assert.Empty(ArrayInterChnging.GCakes);
        Assert.Empty(humanCreater.PetsInScene);
        Assert.True(dialog.activeSelf && AppController.isDialogue);
        // The day count is saved as 1. With more than two broken hearts the dialog's second child
        // is shown, and its next GUI frame draws the summary.
        Assert.Equal(1, PlayerPrefs.GetInt("dayCount"));
        Assert.True(dialog.transform.GetChild(1).gameObject.activeSelf);
        Host.Step();
        Assert.Contains($"     Day 1 Completed \n\nCustomers Served = 2\nHearts Broken       = {AppController.brokenHearts}", GUI.labels);
    }

    [Fact]
    public void DayLengthGrowsWithTheBoughtAreas()
    {
        // (columns, minutes) pairs: the day lasts minutes * 60 seconds, growing with
        // ArrayInterChnging.col, for example 60 s for 8 columns and 360 s for 17.
        foreach (var (cols, minutes) in new[] { (8, 1), (9, 2), (10, 2), (11, 3), (16, 5), (17, 6) })
        {
            Scene.New();
            ArrayInterChnging.col = cols;
            Scene.Object("humanCreater").AddComponent<humanCreater>();
            Host.Load();
            Assert.Equal(minutes * 60, AppController.time);
        }
    }
}

public class ScreenTextTests
{
    /// <summary>
    /// Adds a T on a new object. ShowText and DilogsText get the given skin, or a one-style skin
    /// when none is passed.
    /// </summary>
    static T Text<T>(string name, GUISkin skin = null) where T : MonoBehaviour, new()
    {
        var text = Scene.Object(name).AddComponent<T>();
        if (text is ShowText show) show.bubbleStyle = skin ?? Scene.Skin(1);
        if (text is DilogsText dialog) dialog.bubbleStyle = skin ?? Scene.Skin(1);
        return text;
    }

    [Fact]
    public void LabelsShowTheGameState()
    {
        Scene.New();
        AppController.Totalscoins = 1234;
        AppController.Totalhearts = 56;
        AppController.time = 42;
        AppController.isTutorial = true;
        AppController.collectedHearts = AppController.brokenHearts = 2;
        PlayerPrefs.SetInt("dayCount", 3);
        Text<ShowText>("coins").isCoin = true;
        Text<ShowText>("hearts").isHreat = true;
        Text<ShowText>("time").isTime = true;
        Text<ShowText>("rate").rateUssDialog = true;
        Text<ShowText>("quit").quitDialog = true;
        var day = CustomerDayTests.DayDialog();
        var store = Text<DilogsText>("store");
        store.isStoreSelectDialog = true;
        store.textColor = Color.black;
        var end = Text<DilogsText>("end");
        end.isEndDialog = true;
        end.tutorailCompete = Scene.Object("tutorailCompete");
        end.tutorailCompete.SetActive(false);
        var invite = Scene.Object("invite").AddComponent<InviteFriendTxt>();
        invite.bubbleStyle = new GUIStyle();
        invite.fontColor = Color.magenta;
        invite._bubbleTxt = "Invite your friends!";
        // Two frames are stepped, and the day dialog is shown only for the second. The checks
        // below expect each of the seven listed texts twice in GUI.labels, while the day summary
        // needs only to be present.
        Host.Step();
        day.SetActive(true);
        Host.Step();

        var shown = GUI.labels;
        foreach (var text in new[] { "1234", "56", "42", "We'd Love your feedback!", "Do you really want to quit?",
                                     "Click on the store button\n      to buy items", "        Congratulations!\n You have completed the\n              tutorial." })
            Assert.Equal(2, shown.Count(l => l == text));
        Assert.Contains("     Day 3 Completed \n\nCustomers Served = 2\nHearts Broken       = 2", shown);
        Assert.Contains("Invite your friends!", shown);
        // With 2 served and 2 broken, the dialog shows wellServe (child 0) and not
        // takeCareOfCustomers.
        Assert.True(day.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(day.transform.GetChild(1).gameObject.activeSelf);
        Assert.True(end.tutorailCompete.activeSelf);
        // The test expects DilogsText to carry textColor into custom style 0, and InviteFriendTxt
        // to carry fontColor into its style's normal text color.
        Assert.Equal(Color.black, store.bubbleStyle.customStyles[0].normal.textColor);
        Assert.Equal(Color.magenta, invite.bubbleStyle.normal.textColor);
    }
}
