/*
 * Tests for the shop game that drive Unity objects through the Scene and Host helpers and then
 * assert on the static state in ArrayInterChnging and AppController, and on PlayerPrefs. Every
 * test begins with Scene.New, because that state is shared between tests. Host.Step advances
 * frames, so behaviour that runs per frame or on destroy must be stepped before its effect is
 * checked. The tests cover first load and reload, drawing, dragging, selling, extending the shop
 * by a column, the store button, picking from the store and the full-floor dialog.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks what a fresh shop holds and that a saved layout, counters and coins come back after a new
/// scene.
/// </summary>
public class ShopTests
{
    [Fact]
    public void NewShopGetsDefaultsAndSavedShopComesBack()
    {
        Scene.New();
        var shop = Scene.Shop();
        Host.Step();
        // The default grid is 4 rows by 8 columns.
        Assert.Equal(4, ArrayInterChnging.row);
        Assert.Equal(8, ArrayInterChnging.col);
        Assert.Equal(60, ArrayInterChnging.MyStore[2][0]);
        // The 4 by 8 grid flattens to 32 cells; 31 are empty (-1), so only the cell at [2][0]
        // holds an item, with id 60.
        Assert.Equal(31, System.Array.FindAll(ArrayInterChnging.convertion_2D_To_1D(ArrayInterChnging.MyStore, 4, 8), id => id == -1).Length);
        // Coins start at 50000, both in the field and in the saved copy.
        Assert.Equal(50000, AppController.Totalscoins);
        Assert.Equal(0, AppController.Totalhearts);
        Assert.Equal(50000, PlayerPrefs.GetInt("Totalscoins"));

        // The counter moves, coins are spent and hearts earned; the shop saves as it goes away.
        ArrayInterChnging.ChangePosition(new Vector2(0, 3), new Vector3(2, 0, 60));
        // The tile value and the shopkeeper are set directly, so the reload can show that they
        // persist too.
        ArrayInterChnging.tiles[1][1] = 3;
        ArrayInterChnging.ShopKeeper = 2;
        AppController.Totalscoins = 1234;
        AppController.Totalhearts = 7;
        // Destroying the shop and stepping one frame is what writes the save.
        Object.Destroy(shop.gameObject);
        Host.Step();
        // Coins are zeroed after the save, so the 1234 read back later must come from storage and
        // not from memory.
        AppController.Totalscoins = 0;

        Host.NewScene();
        // The fresh scene needs a main camera before the shop is built.
        Host.MainCamera(new Vector3(0, 0, -10));
        Scene.Shop();
        Host.Step();
        Assert.Equal(new[] { 4, 8 }, new[] { ArrayInterChnging.row, ArrayInterChnging.col });
        // The move made before saving survives: id 60 is now at [0][3] and its old cell [2][0] is
        // empty.
        Assert.Equal(60, ArrayInterChnging.MyStore[0][3]);
        Assert.Equal(-1, ArrayInterChnging.MyStore[2][0]);
        Assert.Equal(3, ArrayInterChnging.tiles[1][1]);
        Assert.Equal(2, ArrayInterChnging.ShopKeeper);
        Assert.Equal(1234, AppController.Totalscoins);
        Assert.Equal(7, AppController.Totalhearts);
    }
}

public class DrawShopTests
{
    [Fact]
    public void DrawsTilesWallsAndItemsWithTheirColliders()
    {
        Scene.New();
        // Each tuple is (row, column, id): an oven at (0,2), a table at (2,3) and a window at
        // (3,4); true turns on design mode.
        Scene.DrawnShop(true, (0, 2, 0), (2, 3, 15), (3, 4, 75));
        Assert.True(AppController.isDesign);
        // 24 floor tiles plus 8 walls cover the 32 cells of the 4 by 8 grid.
        Assert.Equal(24, ArrayInterChnging.GTiles.Count);
        Assert.All(ArrayInterChnging.GTiles, t => Assert.Equal("floor", t.tag));
        Assert.Equal(8, ArrayInterChnging.GWalls.Count);
        Assert.All(ArrayInterChnging.GWalls, t => Assert.Equal("wall", t.tag));
        // The sixth wall carries (3, 5), that is row 3, column 5.
        Assert.Equal(new Vector2(3, 5), ArrayInterChnging.GWalls[5].GetComponent<TilesScript>()._tileInformation);
        var oven = Assert.Single(ArrayInterChnging.GOvans);
        Assert.Equal(new Vector3(0, 2, 0), oven.GetComponent<ItemMovement>().itemInformation);
        Assert.Equal("ovens path0)", oven.GetComponent<SpriteRenderer>().sprite.name);
        // In design mode an item gets a trigger polygon collider and a rigidbody with no gravity.
        Assert.True(oven.GetComponent<PolygonCollider2D>().isTrigger);
        Assert.Equal(0, oven.GetComponent<Rigidbody2D>().gravityScale);
        Assert.Equal(ArrayInterChnging.Calculateposition(0, 2).x, oven.transform.position.x);
        var table = Assert.Single(ArrayInterChnging.GTables);
        Assert.Equal("table path0)", table.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("shopkeeper0)", ArrayInterChnging.GShopKeeper.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("counter0)", ArrayInterChnging.GCounter.GetComponent<SpriteRenderer>().sprite.name);
        // The counter is drawn without a rigidbody.
        Assert.Null(ArrayInterChnging.GCounter.GetComponent<Rigidbody2D>());
        var window = GameObject.Find("prefab 5");
        // The window, found by its object name, is tagged for wall movement, which the drag test
        // relies on.
        Assert.Equal("wall", window.GetComponent<ItemMovement>().tagMovement);

        // Outside design mode items get a 3D box and no 2D collider.
        Scene.New();
        Scene.DrawnShop(false, (0, 2, 0));
        Assert.False(AppController.isDesign);
        // Outside design mode the oven gets a box collider of depth 1 instead.
        Assert.Equal(1, ArrayInterChnging.GOvans[0].GetComponent<BoxCollider>().size.z);
        Assert.Null(ArrayInterChnging.GOvans[0].GetComponent<Collider2D>());
    }
}

public class MoveItemTests
{
    /// <summary>
    /// Returns the marker shown under a dragged item; its sprite tells whether the drop spot is
    /// allowed.
    /// </summary>
    static GameObject hint(GameObject item) => item.GetComponent<ItemMovement>().hint;

    [Fact]
    public void ItemMovesOnlyToAFreeTileOfItsKind()
    {
        Scene.New();
        Scene.DrawnShop(true, (0, 2, 0), (3, 4, 75));
        var oven = ArrayInterChnging.GOvans[0];
        var window = GameObject.Find("prefab 5");
        // Dragging the oven from (0,2) to (2,4) empties the old cell, writes id 0 into the new
        // one, snaps x to that tile and sets z to -1.
        Scene.Drag(oven, ArrayInterChnging.Calculateposition(2, 4));
        Assert.Equal(-1, ArrayInterChnging.MyStore[0][2]);
        Assert.Equal(0, ArrayInterChnging.MyStore[2][4]);
        Assert.Equal(ArrayInterChnging.Calculateposition(2, 4).x, oven.transform.position.x);
        Assert.Equal(-1, oven.transform.position.z);

        // Occupied, aisle (row 1) and reserved tiles show red and send the item back.
        foreach (var (row, col) in new[] { (2, 0), (1, 5), (0, 0), (1, 1) })
        {
            // Every pass starts from (2,4); the unchanged MyStore[2][4] afterwards shows that a
            // refused drop leaves the grid as it was.
            var start = oven.transform.position;
            // The touch phases are sent one by one so the hint can be checked while the finger is
            // still down.
            Host.Step(0.02f, Host.Touch(TouchPhase.Began, Scene.ScreenOf(oven)));
            Host.Step(0.02f, Host.Touch(TouchPhase.Moved, Camera.main.WorldToScreenPoint(ArrayInterChnging.Calculateposition(row, col))));
            Assert.Same(oven.GetComponent<ItemMovement>().red, hint(oven).GetComponent<SpriteRenderer>().sprite);
            Host.Step(0.02f, Host.Touch(TouchPhase.Ended, Camera.main.WorldToScreenPoint(ArrayInterChnging.Calculateposition(row, col))));
            Assert.Equal(start, oven.transform.position);
            Assert.Equal(0, ArrayInterChnging.MyStore[2][4]);
        }

        // A window stays on the wall.
        Scene.Drag(window, ArrayInterChnging.Calculateposition(2, 4), 1);
        // Dropped on floor tile (2,4), the window stays in its wall cell [3][4].
        Assert.Equal(75, ArrayInterChnging.MyStore[3][4]);
        // Dropped on wall cell (3,6), it moves there and frees [3][4].
        Scene.Drag(window, ArrayInterChnging.Calculateposition(3, 6), 1);
        Assert.Equal(-1, ArrayInterChnging.MyStore[3][4]);
        Assert.Equal(75, ArrayInterChnging.MyStore[3][6]);
    }
}

public class SellItemTests
{
    [Fact]
    public void TappedItemIsSoldForItsCategoryPrice()
    {
        Scene.New();
        Scene.DrawnShop(true, (0, 2, 0), (2, 3, 15));
        // The label has to be flagged as the sell dialog before it draws the price.
        var label = Scene.Object("sellText").AddComponent<ShowText>();
        label.bubbleStyle = Scene.Skin(1);
        label.isSellDialog = true;
        var table = ArrayInterChnging.GTables[0];
        Scene.Tap(table);
        var button = GameObject.Find("btnSell");
        // Tapping the table shows the sell button; the next frame draws the price label.
        Assert.True(button.GetComponent<SpriteRenderer>().enabled);
        Host.Step();
        Assert.Contains("Selling Price = 300", GUI.labels);

        // Selling destroys the table, removes it from the list and clears [2][3], while the oven
        // at [0][2] stays.
        Scene.Tap(button);
        Assert.True(table == null);
        Assert.Empty(ArrayInterChnging.GTables);
        Assert.Equal(-1, ArrayInterChnging.MyStore[2][3]);
        Assert.Equal(0, ArrayInterChnging.MyStore[0][2]);
        // Both the coin total and its saved copy read 300.
        Assert.Equal(300, AppController.Totalscoins);
        Assert.Equal(300, PlayerPrefs.GetInt("Totalscoins"));
        // The sell button's collider and its script are both switched off after the sale.
        Assert.False(button.GetComponent<Collider2D>().enabled);
        Assert.False(button.GetComponent<sellItem>().enabled);
    }
}

public class ExtendShopTests
{
    /// <summary>
    /// Builds an extend dialog whose yes button holds ExtendColomns with the given prices, sets the
    /// dialog flag and steps once so the label draws.
    /// </summary>
    static GameObject Dialog(params int[] prices)
    {
        var dialog = Scene.Object("extendDialog");
        var text = Scene.Object("text", dialog).AddComponent<ShowText>();
        text.bubbleStyle = Scene.Skin(1);
        text.isExtendDialog = true;
        var yes = Scene.Tappable("yes", dialog, 1, 1, -4);
        var extend = yes.AddComponent<ExtendColomns>();
        extend.prices = prices;
        extend.dialog = dialog;
        AppController.isDialogue = true;
        Host.Step();
        return yes;
    }

    [Fact]
    public void ExtendingBuysTheNextColumnWhileThereIsOne()
    {
        Scene.New();
        Scene.PurchaseDialogue();
        Scene.DrawnShop(false);
        AppController.Totalscoins = 600;
        // With 600 coins and a price of 1000, the shortfall is 1000 - 600 = 400.
        var yes = Dialog(1000);
        Assert.Contains("Are you sure you want to \n       extend area for \n\n            1000 coins?\n     Reward : 25 Hearts", GUI.labels);
        Scene.Tap(yes);
        // The purchase dialog opens for the 400 missing coins, not for hearts, and the column
        // count stays at 8.
        Assert.True(AppController.showPurchaseDialogue);
        Assert.Equal(400, AppController.toPlay);
        Assert.False(InAppDialogue.IsHeart);
        Assert.Equal(8, ArrayInterChnging.col);

        AppController.showPurchaseDialogue = false;
        // With 50000 coins the purchase goes through: 50000 - 1000 = 49000.
        AppController.Totalscoins = 50000;
        Scene.Tap(yes);
        Assert.Equal(49000, AppController.Totalscoins);
        Assert.Equal(25, AppController.Totalhearts);
        // The new column, index 8, is empty in every row, and the count of 9 is saved.
        Assert.Equal(9, ArrayInterChnging.col);
        Assert.All(ArrayInterChnging.MyStore, r => Assert.Equal(-1, r[8]));
        Assert.Equal(9, PlayerPrefs.GetInt("col"));
        Assert.False(AppController.isDialogue);
        // The dialog is closed and its button destroyed, while the ArrayInterChnging object
        // remains.
        Assert.True(yes == null);
        Assert.NotNull(GameObject.Find("ArrayInterChnging"));

        Host.MainCamera(new Vector3(0, 0, -10));
        var last = Dialog(1000);
        // With one price given and one extension already bought, the dialog shows the no-space
        // text instead.
        Assert.Contains("Sorry! No more space \n  to extent your shop \n     in this market.", GUI.labels);
        Scene.Tap(last);
        // Tapping yes here only hides the dialog; coins and columns stay the same.
        Assert.False(last.transform.parent.gameObject.activeSelf);
        Assert.Equal(49000, AppController.Totalscoins);
        Assert.Equal(9, ArrayInterChnging.col);
    }
}

public class StoreButtonTests
{
    /// <summary>The store button; its item holds a picker of 200 x 100 items for each category given, 200 high each from the top.</summary>
    internal static itemGeneration Store(params int[] categories)
    {
        // The store item is registered as a prefab so the button can instantiate it.
        var item = Host.Prefab(Scene.Object("storeItem"));
        item.AddComponent<Anim>();
        for (int k = 0; k < categories.Length; k++)
        {
            // Picker k gets id k and the band from y = 200k to 200k + 200; for example, Store(1,
            // 5) puts category 1 at y 0 to 200 and category 5 at y 200 to 400.
            var picker = Scene.Object("picker", item).AddComponent<ItemButtonScroller>();
            (picker.optionsSkin, picker.rowSelectedStyle, picker.scrollerId) = (Scene.Skin(15, 200, 100), new GUIStyle(), k);
            (picker.orientation, picker.windowPosition, picker.windowSize) = (ItemButtonScroller.ORIENTATION.HORIZONTAL, new Vector2(0, 200 * k), new Vector2(1280, 200));
            picker.listener = Scene.Object("listener", item);
            picker.listener.AddComponent<ListnerAddItem>().pathIndex = categories[k];
        }
        var button = Scene.Tappable("store", null, 4, -2, -2);
        // Two tip groups, each with one child; the tutorial test checks the child of the second
        // group.
        for (int i = 0; i < 2; i++) Scene.Object("tip", Scene.Object("tips" + i, button));
        var store = button.AddComponent<itemGeneration>();
        store.ItemPrefab = item;
        store.OpenSprite = Scene.Sprite();
        store.CloseSpite = Scene.Sprite();
        store.checkOutTheseItems = Scene.Object("checkOutTheseItems");
        // The checkout hint starts hidden; the tutorial test expects the store to show it.
        store.checkOutTheseItems.SetActive(false);
        Host.Step();
        return store;
    }

    [Fact]
    public void StoreOpensOneItemUntilItsAnimationCloses()
    {
        Scene.New();
        var store = Store();
        var sprite = store.GetComponent<SpriteRenderer>();
        Assert.Same(store.CloseSpite, sprite.sprite);
        Scene.Tap(store.gameObject);
        // The first tap places the item under the camera at z -3, shows the open sprite and fires
        // the start trigger.
        var open = itemGeneration.item;
        Assert.Same(Camera.main.transform, open.transform.parent);
        Assert.Equal(new Vector3(0, 0, -3), open.transform.position);
        Assert.Same(store.OpenSprite, sprite.sprite);
        Assert.Equal(new[] { "start" }, store.GetComponent<Animator>().triggers);
        Scene.Tap(store.gameObject);
        Assert.Same(open, itemGeneration.item);
        // A second tap while the item is open adds nothing: the camera still has one child.
        Assert.Equal(1, Camera.main.transform.childCount);

        // The deactive animation event destroys the item and brings back the closed sprite, after
        // which a tap opens the store again.
        Host.AnimationEvent(open, "deactive");
        Host.Step();
        Assert.True(open == null);
        Assert.Same(store.CloseSpite, sprite.sprite);
        Scene.Tap(store.gameObject);
        Assert.NotNull(itemGeneration.item);

        // In the tutorial the store opens once only.
        Scene.New();
        // The tutorial flag is set before the store is built so that the tip starts hidden.
        AppController.isTutorial = true;
        store = Store();
        Assert.False(store.transform.GetChild(1).GetChild(0).gameObject.activeSelf);
        Scene.Tap(store.gameObject);
        Assert.True(store.checkOutTheseItems.activeSelf);
        Host.AnimationEvent(itemGeneration.item, "deactive");
        Host.Step();
        Scene.Tap(store.gameObject);
        // After one open and close in the tutorial, a second tap creates no item.
        Assert.True(itemGeneration.item == null);
    }
}

public class StorePickTests
{
    [Fact]
    public void PickedItemsGoOnTheFirstFreeTileOfTheirKindAndStay()
    {
        Scene.New();
        Scene.DrawnShop(true);
        var store = StoreButtonTests.Store(1, 5);
        Scene.Tap(store.gameObject);
        Host.Step();
        // Tap 1 at y 100 lands in the category 1 band, tap 2 at y 300 in the category 5 band.
        Scene.TapGui(500, 100);
        Scene.TapGui(700, 300);
        var table = Assert.Single(ArrayInterChnging.GTables);
        Assert.Equal("table path2)", table.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(ArrayInterChnging.Calculateposition(0, 2).x, table.transform.position.x);
        // The saved layout is read as 32 ints with -1 as the default; flattened index row * 8 +
        // column gives 2 for (0,2) and 24 for (3,0).
        var saved = PlayerPrefsX.GetIntArray("Storekey", -1, 32);
        Assert.Equal(new[] { 17, 78 }, new[] { saved[2], saved[24] });

        // The store closes; the next load draws them, and the table then moves and sells.
        Host.AnimationEvent(itemGeneration.item, "deactive");
        Host.NewScene();
        Host.MainCamera(new Vector3(0, 0, -10));
        Scene.Shop();
        Scene.Draw(true);
        table = ArrayInterChnging.GTables[0];
        var window = GameObject.Find("prefab 5").GetComponent<ItemMovement>();
        // The picked window was placed at (3,0), the first free wall cell.
        Assert.Equal(new Vector3(3, 0, 78), window.itemInformation);
        Assert.Equal("windows3)", window.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("wall", window.tagMovement);
        Scene.Drag(table, ArrayInterChnging.Calculateposition(2, 4));
        // After the reload the table's id 17 moves with it to [2][4].
        Assert.Equal(17, ArrayInterChnging.MyStore[2][4]);
        Scene.Tap(table);
        Scene.Tap(GameObject.Find("btnSell"));
        Assert.Equal(-1, ArrayInterChnging.MyStore[2][4]);
        Assert.Equal(300, AppController.Totalscoins);
    }
}

public class AreaDialogTests
{
    [Fact]
    public void PickOnAFullFloorOpensTheDialogThatOnlyItsButtonCloses()
    {
        Scene.New();
        // Columns 2 to 7 in rows 0 and 2 give the 12 ovens that fill those tiles.
        Scene.DrawnShop(true, Enumerable.Range(2, 6).SelectMany(c => new[] { (0, c, 0), (2, c, 0) }).ToArray());
        var dialog = Scene.Object("dialogForArea").AddComponent<dialogForArea>();
        dialog.newSkin = Scene.Skin(3, 700, 500);
        dialog.newSkin.customStyles[1] = Scene.Style(40, 40);
        Scene.Tap(StoreButtonTests.Store(1).gameObject);
        Host.Step();
        Scene.TapGui(100, 100);
        // Picking a table with no free tile opens the area dialog and adds no table.
        Assert.True(dialogForArea.areaDialog);
        Assert.Equal(12, ArrayInterChnging.GOvans.Count);
        Assert.Empty(ArrayInterChnging.GTables);
        Host.Step();
        Assert.Contains("Not enough space\n to place item.\nExtend your shop", GUI.labels);
        // The box starts at (640 - 350 - 150, 360 - 250 - 50); the button 665 across and 600 down in it.
        Scene.TapGui(100, 100);
        // A tap outside the box does not close the dialog.
        Assert.True(dialogForArea.areaDialog);
        // The box corner is (140, 60), so this tap lands 10 pixels inside the button at (815,
        // 670).
        Scene.TapGui(140 + 665 + 10, 60 + 600 + 10);
        Assert.False(dialogForArea.areaDialog);
    }
}
