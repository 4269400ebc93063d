using System.Linq;
using UnityEngine;
using Xunit;

public class BakeCakeTests
{
    [Fact]
    public void OvenBakesTheBoughtCakeThroughItsSteps()
    {
        Scene.New();
        Scene.Seed(() => Scene.Roll(5) >= 0 & Bakery.BakeRolls());
        Bakery.Shop((0, 2, 0));
        AppController.Totalscoins = 1000;
        var cook = Bakery.cook;
        Scene.Tap(cook.gameObject);
        Assert.True(cook.scroller.activeSelf);
        Assert.True(AppController.isDialogue && AppController.isMiniGame);
        Host.Step();
        Assert.Contains("Select Cake to Bake ", GUI.labels);
        Assert.Contains("UnLock", GUI.labels);

        Bakery.TapCake(3);
        Assert.Equal(900, AppController.Totalscoins);
        Assert.Equal(ListnerCakeCook.cakeState.Mixing, cook.ckState);
        Assert.False(cook.scroller.activeSelf || AppController.isDialogue || AppController.isMiniGame);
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
        Bakery.Shop((0, 2, 0));
        AppController.Totalscoins = 1000;
        AppController.Totalhearts = 3;
        var list = Bakery.list;
        Scene.Tap(Bakery.cook.gameObject);
        Host.Step();

        Bakery.TapCake(1);
        Assert.True(AppController.showPurchaseDialogue && InAppDialogue.IsHeart);
        Assert.Equal(5, AppController.toPlay);
        AppController.showPurchaseDialogue = false;
        AppController.Totalhearts = 8;
        Bakery.TapCake(1);
        Assert.Equal(3, AppController.Totalhearts);
        Assert.False(PlayerPrefsX.GetBoolArray("LockArray")[1]);
        Assert.Equal(1000, AppController.Totalscoins);
        Bakery.TapCake(2);
        Assert.True(AppController.showPurchaseDialogue);
        Assert.False(InAppDialogue.IsHeart);
        Assert.Equal(100000, AppController.toPlay);
        AppController.showPurchaseDialogue = false;

        // The arrows step the list within 0 and their maximum.
        var next = GameObject.Find("next");
        for (int i = 0; i < 4; i++) Scene.Tap(next);
        Assert.Equal(1000, list.scrollBarPosition.x);
        Scene.Tap(GameObject.Find("previous"));
        Assert.Equal(700, list.scrollBarPosition.x);
        for (int i = 0; i < 3; i++) Scene.Tap(GameObject.Find("previous"));
        Assert.Equal(0, list.scrollBarPosition.x);

        // The close button: 870 across and 50 down in the window.
        Scene.TapGui(875, 55);
        Assert.False(list.gameObject.activeSelf || AppController.isDialogue || AppController.isMiniGame);
        Assert.Equal(1000, AppController.Totalscoins);

        // A roll of 1 opens the step's mini-game instead.
        Scene.Tap(Bakery.cook.gameObject);
        Host.Step();
        Bakery.TapCake(0);
        Scene.Tap(Bakery.cook.gameObject);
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
        Scene.Seed(() => Scene.Roll(5) >= 0 & Bakery.BakeRolls() & Scene.Roll(5) != 0 & Scene.Roll(5) >= 0 & Bakery.BakeRolls() & Scene.Roll(5) == 0);
        Bakery.Shop((0, 2, 0), (0, 4, 15), (2, 5, 15));
        AppController.Totalscoins = 1000;
        var cake = Bakery.Bake();
        var start = cake.transform.position;
        Scene.Drag(cake, ArrayInterChnging.Calculateposition(2, 3));
        Assert.Equal(start, cake.transform.position);
        Assert.Empty(ArrayInterChnging.GCakes);

        var table = ArrayInterChnging.GTables.First(t => t.GetComponent<ItemMovement>().itemInformation == new Vector3(0, 4, 15));
        Scene.Drag(cake, ArrayInterChnging.Calculateposition(0, 4));
        Assert.Equal(table.transform.position + new Vector3(0, 0.15f, 0), cake.transform.position);
        Assert.Equal(new[] { cake }, ArrayInterChnging.GCakes);
        Assert.Equal("2", cake.transform.GetChild(0).GetComponent<TextMesh>().text);
        Assert.True(cake.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(Bakery.cook.gameObject.activeSelf);
        cake.name = "first cake";

        // A table with a cake takes no other; on a roll of 0 the oven comes back broken.
        var second = Bakery.Bake();
        start = second.transform.position;
        Scene.Drag(second, ArrayInterChnging.Calculateposition(0, 4));
        Assert.Equal(start, second.transform.position);
        Scene.Drag(second, ArrayInterChnging.Calculateposition(2, 5));
        Assert.Equal(2, ArrayInterChnging.GCakes.Count);
        Assert.False(Bakery.cook.gameObject.activeSelf);
        Assert.True(Bakery.cook.OvenMiniGame.activeSelf);
        Assert.True(AppController.isMiniGame);
    }
}
