/*
 * Runs the oven's mini-games from the bakery scene. MiniGameScene seeds rolls that open a chosen
 * step's game, and OpenMiniGame buys cake 0 and taps up to that step, returning the instance the
 * oven made. Each test builds its game as a prefab, stores it in the cook's miniGames slot, and
 * maps its prefab objects to the opened instance with CopyOf, which follows the same chain of
 * child indexes. Also covered are cancelling a game, two pixel painting components on a white
 * texture, and the oven repair game run from the broken oven.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MixGameTests
{
    [Fact]
    public void RecipeInTheBowlUnlocksTheBlenderThatFinishesTheStep()
    {
        var game = Bakery.MiniGameScene(0);
        var bowl = Scene.Tappable("bowl", game, 0, -1, -1, 1);
        var pad = Scene.Object("pad", game, -4, -2);
        pad.AddComponent<Animator>();
        var recipe = pad.AddComponent<recipyPad>();
        recipe.newSkin = Scene.Skin(1);
        // Seven ingredient sprites and three recipe slots. Each slot has a hidden done child that
        // shows once its amount is met.
        recipe.items = Enumerable.Range(0, 7).Select(i => Scene.Sprite()).ToArray();
        recipe.selectedItem = Enumerable.Range(0, 3).Select(i => Scene.Object("slot" + i, pad)).ToArray();
        foreach (var slot in recipe.selectedItem)
        {
            slot.AddComponent<SpriteRenderer>();
            Scene.Object("done", slot).SetActive(false);
        }
        bowl.AddComponent<bowlItem>().recipiPad = pad;
        var items = Enumerable.Range(0, 7).Select(i =>
        {
            var item = Scene.Tappable("item" + i, game, -5 + i * 1.5f, 2, -2);
            var drag = item.AddComponent<recipiDraging>();
            drag.itemNumber = i;
            drag.OtherObject = bowl;
            var animated = item;
            // Items 5 and 6 pour through a separate animated object, flourOrMilk. The others
            // animate themselves, and itemBowlAnim points back at the dragged item either way.
            if (i >= 5)
            {
                animated = drag.flourOrMilk = Scene.Object("pour" + i, game, 0, 0.5f, -2);
                animated.AddComponent<SpriteRenderer>();
                animated.AddComponent<Animator>();
                animated.AddComponent<AudioSource>();
            }
            animated.AddComponent<itemBowlAnim>().refrenceObject = item;
            return drag;
        }).ToArray();
        var blender = Scene.Tappable("blender", game, 4, -2, -2);
        var hint = Scene.Tappable("hintBlender", game, 4, 1, -2);
        hint.AddComponent<itemblenderHint>().refrenceBlender = blender;
        var blend = blender.AddComponent<blenderDrag>();
        blend.HintBlender = hint;
        blend.OtherObject = Scene.Tappable("blenderTarget", game, 4, 1, -1);
        blend.thisCollider = blender;
        // Slot 0 is the Mixing step, so the oven opens this game instead of the default one.
        Bakery.cook.miniGames[0] = game;

        var open = Bakery.OpenMiniGame(0);
        // After 1.1 s the pad draws three labels starting with " X ", one per needed item.
        Scene.Run(1.1f);
        Assert.Equal(3, GUI.labels.Count(l => l.StartsWith(" X ")));
        // _itemsNo holds the three needed item numbers, copied here so they can be compared after
        // a wrong drop.
        var needed = bowlItem._itemsNo.ToArray();
        bowl = open.CopyOf(bowl);
        var wrong = open.CopyOf(items[1 - needed[0]]);
        // A wrong item dropped on the bowl plays no trigger and leaves the needed list unchanged.
        Scene.Drag(wrong, bowl.transform.position);
        Assert.Empty(wrong.GetComponent<Animator>().triggers);
        Assert.Equal(needed, bowlItem._itemsNo);

        // Blocked until the recipe is done.
        var hand = open.CopyOf(blender);
        Scene.Drag(hand, hand.GetComponent<blenderDrag>().OtherObject.transform.position);
        Assert.Empty(hand.GetComponent<blenderDrag>().HintBlender.GetComponent<Animator>().triggers);
        for (int slot = 0; slot < 3; slot++)
        {
            var item = open.CopyOf(items[needed[slot]]);
            // _EveryItemAmount[slot] counts the drops still needed. Each drop plays "start" on the
            // pouring object or on the item itself, and its atAnimEnd event counts the drop.
            while (bowlItem._EveryItemAmount[slot] > 0)
            {
                Scene.Drag(item, bowl.transform.position);
                var drag = item.GetComponent<recipiDraging>();
                Assert.Equal("start", (drag.flourOrMilk ?? item).GetComponent<Animator>().triggers.Last());
                Host.AnimationEvent(drag.flourOrMilk ?? item, "atAnimEnd");
            }
            // A frame lets the pad show the finished slot's done child.
            Host.Step();
            Assert.True(open.CopyOf(recipe.selectedItem[slot]).transform.GetChild(0).gameObject.activeSelf);
        }
        Assert.True(bowlItem.AllItemDone);
        // Once all three slots are done, AllItemDone is set and the blender gets the "blink"
        // trigger.
        Assert.Equal("blink", hand.GetComponent<Animator>().triggers.Last());

        var copyHint = hand.GetComponent<blenderDrag>().HintBlender;
        // Dropping the blender on its target hides it and starts the hint. The hint's animEnd
        // saves Gmini0 as 1, plays "close" on the game root and shows its particles, child 0.
        Scene.Drag(hand, hand.GetComponent<blenderDrag>().OtherObject.transform.position);
        Assert.False(hand.activeSelf);
        Assert.Equal(new[] { "start" }, copyHint.GetComponent<Animator>().triggers);
        Host.AnimationEvent(copyHint, "animEnd");
        Assert.Equal(1, PlayerPrefs.GetInt("Gmini0"));
        Assert.Equal(new[] { "close" }, open.GetComponent<Animator>().triggers);
        Assert.True(open.transform.GetChild(0).gameObject.activeSelf);
        // AnimEnd on the root removes the game after a frame, lowers the flag and moves the oven
        // from Mixing to Baking.
        Host.AnimationEvent(open, "AnimEnd");
        Host.Step();
        Assert.True(open == null);
        Assert.False(AppController.isMiniGame);
        Assert.Equal(ListnerCakeCook.cakeState.Baking, Bakery.cook.ckState);
    }
}

static class Copies
{
    /// <summary>
    /// Lists the root first, then each child's subtree depth-first, in child index order.
    /// </summary>
    public static System.Collections.Generic.IEnumerable<GameObject> Tree(this GameObject root) =>
        new[] { root }.Concat(Enumerable.Range(0, root.transform.childCount).SelectMany(i => root.transform.GetChild(i).gameObject.Tree()));

    /// <summary>The copy, inside an opened game, of an object of its prefab (same path of child indexes).</summary>
    public static GameObject CopyOf(this GameObject copy, Component original) => copy.CopyOf(original.gameObject);

    /// <summary>
    /// Builds the child-index path from the original's topmost ancestor down to the original, then
    /// follows it from the copy. For example, if the original is child 0 of child 2 of the prefab
    /// root, the path is [2, 0], giving copy.GetChild(2).GetChild(0). The copy must be the instance
    /// of that topmost ancestor.
    /// </summary>
    public static GameObject CopyOf(this GameObject copy, GameObject original)
    {
        var path = new System.Collections.Generic.List<int>();
        // Each step inserts the index at the front, so the path reads from the top down. The loop
        // stops at an object with no parent.
        for (var t = original.transform; t.parent != null; t = t.parent)
            for (int i = 0; i < t.parent.childCount; i++)
                if (t.parent.GetChild(i) == t) path.Insert(0, i);
        var found = copy.transform;
        foreach (var i in path) found = found.GetChild(i);
        return found.gameObject;
    }
}

public class CutGameTests
{
    [Fact]
    public void KnifeCutsTheRolledShapeAndTheSquareFinishes()
    {
        // Index 2 is the Shaping step.
        var game = Bakery.MiniGameScene(2);
        var cake = Scene.Tappable("cake", game, 0, 0, -1, 2);
        var shape = cake.AddComponent<loadingShape>();
        shape.shape = Enumerable.Range(0, 5).Select(i => Scene.Sprite()).ToArray();
        var knife = Scene.Tappable("knife", game, 3, 0, -2);
        knife.AddComponent<knifeScript>().gobjParent = cake;
        cake.AddComponent<mainSqure>();
        Bakery.cook.miniGames[2] = game;

        var open = Bakery.OpenMiniGame(2);
        cake = open.CopyOf(cake);
        knife = open.CopyOf(knife);
        // The cake shows the shape sprite at index CakeShapeNumber, and the knife's trigger is
        // that same number as text.
        Assert.Same(shape.shape[(int)AppController.CakeShapeNumber], cake.GetComponent<SpriteRenderer>().sprite);
        Scene.Tap(knife);
        Assert.Equal(new[] { ((int)AppController.CakeShapeNumber).ToString() }, knife.GetComponent<Animator>().triggers);
        // After the knife's animEnd the knife hides and the cake starts blinking.
        Host.AnimationEvent(knife, "animEnd");
        Assert.False(knife.activeSelf);
        Assert.Equal(new[] { "blink" }, cake.GetComponent<Animator>().triggers);

        // A tap before the allowClick event adds no trigger. After the event, two taps add only
        // one "start".
        Scene.Tap(cake);
        Assert.Equal(new[] { "blink" }, cake.GetComponent<Animator>().triggers);
        Host.AnimationEvent(cake, "allowClick");
        Scene.Tap(cake);
        Scene.Tap(cake);
        Assert.Equal(new[] { "blink", "start" }, cake.GetComponent<Animator>().triggers);
        // setDone and then the root's AnimEnd close the game, and after a frame the oven is at
        // Decoration.
        Host.AnimationEvent(cake, "setDone");
        Host.AnimationEvent(open, "AnimEnd");
        Host.Step();
        Assert.True(open == null);
        Assert.Equal(ListnerCakeCook.cakeState.Decoration, Bakery.cook.ckState);
    }
}

public class CancelGameTests
{
    [Fact]
    public void CancelRemovesTheGameAndKeepsTheOvenStep()
    {
        // Step 1 is Baking. MiniGameScene's default root has its cancel button as child 1.
        Bakery.MiniGameScene(1);
        var open = Bakery.OpenMiniGame(1);
        Assert.True(AppController.isMiniGame);
        var cancel = open.transform.GetChild(1).gameObject;
        // While the purchase dialogue is up, cancel is ignored. Afterwards it destroys the game
        // and lowers the flag, leaving the oven at Baking.
        AppController.showPurchaseDialogue = true;
        Scene.Tap(cancel);
        Assert.True(open != null);
        AppController.showPurchaseDialogue = false;
        Scene.Tap(cancel);
        Assert.True(open == null);
        Assert.False(AppController.isMiniGame);
        Assert.Equal(ListnerCakeCook.cakeState.Baking, Bakery.cook.ckState);
    }
}

public class PaintTests
{
    /// <summary>A 100 pixels wide opaque sprite at the centre of the screen, one unit wide.</summary>
    static GameObject Picture(int height = 100)
    {
        var texture = new Texture2D(100, height);
        texture.SetPixels(Enumerable.Repeat(Color.white, 100 * height).ToArray());
        var picture = Scene.Tappable("picture", null, 0, 0, 0, 1);
        picture.GetComponent<SpriteRenderer>().sprite = Sprite.Create(texture, new Rect(0, 0, 100, height), new Vector2(0.5f, 0.5f));
        return picture;
    }

    /// <summary>
    /// The picture's texture before the brush is enabled, kept to check that the brush works on a
    /// copy.
    /// </summary>
    static Texture2D Original;

    /// <summary>
    /// Builds a 100×100 white picture with a 10×10 white brush. The component is configured while
    /// inactive and then enabled, and one frame is stepped before use.
    /// </summary>
    static AppearDisappearSpirite_Line_Box Brush(AppearDisappearSpirite_Line_Box.ACTION action, AppearDisappearSpirite_Line_Box.WORK_ON work)
    {
        Scene.New();
        var picture = Picture();
        picture.SetActive(false);
        var brush = picture.AddComponent<AppearDisappearSpirite_Line_Box>();
        brush.brushTexture = new Texture2D(10, 10);
        brush.brushTexture.SetPixels(Enumerable.Repeat(Color.white, 100).ToArray());
        brush.action = action;
        brush.workOn = work;
        Original = picture.GetComponent<SpriteRenderer>().sprite.texture;
        picture.SetActive(true);
        Host.Step();
        return brush;
    }

    static float Alpha(Component c, int x, int y) => c.GetComponent<SpriteRenderer>().sprite.texture.ShownPixel(x, y).a;
    static float Alpha(GameObject g, int x, int y) => Alpha(g.transform, x, y);

    [Fact]
    public void BrushRevealsOrErasesACopyWhereTouched()
    {
        var erase = Brush(AppearDisappearSpirite_Line_Box.ACTION.DISAPPEAR, AppearDisappearSpirite_Line_Box.WORK_ON.CLICK);
        var original = Original;
        // The screen centre (640, 360) hits texture pixel (50, 50), one screen pixel per texture
        // pixel. A tap there erases the centre, while (30, 50) and (50, 60) keep full alpha.
        Scene.Tap(new Vector2(640, 360));
        Assert.Equal((0f, 1f, 1f), (Alpha(erase, 50, 50), Alpha(erase, 30, 50), Alpha(erase, 50, 60)));

        var reveal = Brush(AppearDisappearSpirite_Line_Box.ACTION.APPEAR, AppearDisappearSpirite_Line_Box.WORK_ON.CLICK);
        // APPEAR starts with a transparent copy. A tap makes the centre opaque while (30, 50)
        // stays clear.
        Assert.Equal(0f, Alpha(reveal, 50, 50));
        Scene.Tap(new Vector2(640, 360));
        Assert.Equal((1f, 0f), (Alpha(reveal, 50, 50), Alpha(reveal, 30, 50)));

        var stroke = Brush(AppearDisappearSpirite_Line_Box.ACTION.DISAPPEAR, AppearDisappearSpirite_Line_Box.WORK_ON.DRAG);
        // DRAG mode ignores a plain tap.
        Scene.Tap(new Vector2(640, 360));
        Assert.Equal(1f, Alpha(stroke, 50, 50));
        // The stroke runs from screen (610, 360) to (680, 380), which is texture (20, 50) to (90,
        // 70). Points on it, such as (55, 55), are erased, while (50, 20) is off the line and
        // stays opaque.
        Host.Step(0.02f, Host.Touch(TouchPhase.Began, new Vector2(610, 360)));
        Host.Step(0.02f, Host.Touch(TouchPhase.Moved, new Vector2(610, 360)));
        Host.Step(0.02f, Host.Touch(TouchPhase.Moved, new Vector2(680, 380)));
        Host.Step(0.02f, Host.Touch(TouchPhase.Ended, new Vector2(680, 380)));
        Assert.Equal((0f, 0f, 0f, 1f), (Alpha(stroke, 20, 50), Alpha(stroke, 55, 55), Alpha(stroke, 90, 70), Alpha(stroke, 50, 20)));
        // The original texture keeps full alpha, so the brush has drawn on a copy.
        Assert.Equal(1f, original.GetPixel(50, 50).a);
    }

    [Fact]
    public void PixelsAreRevealedAndErasedInBands()
    {
        Scene.New();
        // 102 rows in bands of 20: the last band holds two rows.
        var reveal = Picture(102).AddComponent<ShowPixels>();
        var erase = Picture();
        erase.transform.position = new Vector3(3, 0, 0);
        erase.AddComponent<ShowPixels>().WantToEmpty = true;
        // After the first frame, the reveal picture starts transparent and the erase picture
        // opaque.
        Host.Step();
        Assert.Equal((0f, 1f), (Alpha(reveal, 0, 10), Alpha(erase, 0, 99)));
        // Each PixelbyPixel call reveals one band of 20 rows from the bottom, so two calls cover
        // rows 0 to 39 and leave row 40.
        reveal.PixelbyPixel();
        reveal.PixelbyPixel();
        Assert.Equal((1f, 1f, 0f), (Alpha(reveal, 0, 0), Alpha(reveal, 0, 39), Alpha(reveal, 0, 40)));
        // StartFiling reveals the rest within 0.1 s, including the two-row last band at rows 100
        // and 101.
        reveal.StartFiling();
        Scene.Run(0.1f, 0.02f);
        Assert.Equal((1f, 1f), (Alpha(reveal, 99, 99), Alpha(reveal, 99, 101)));

        var pixels = erase.GetComponent<ShowPixels>();
        // PixelbyPixelReverse clears one band from the top: rows 80 to 99 go and row 79 stays.
        pixels.PixelbyPixelReverse();
        Assert.Equal((0f, 1f), (Alpha(erase, 0, 81), Alpha(erase, 0, 79)));
        // Starting the coroutine leaves row 50 unchanged. Within 0.1 s every row down to 0 is
        // cleared.
        pixels.StartCoroutine(pixels.PixelrReverse());
        Assert.Equal(1f, Alpha(erase, 0, 50));
        Scene.Run(0.1f, 0.02f);
        Assert.Equal((0f, 0f, 0f), (Alpha(erase, 0, 50), Alpha(erase, 0, 1), Alpha(erase, 0, 0)));
    }
}

public class RepairOvenTests
{
    /// <summary>The repair game, its done check six levels below the broken oven as the game expects.</summary>
    static GameObject RepairGame()
    {
        var game = Host.Prefab(Scene.Object("repairGame"));
        var level = game;
        // The path broken oven, game, level0 to level3, done puts the done check six levels down.
        for (int i = 0; i < 4; i++) level = Scene.Object("level" + i, level);
        Scene.Object("done", level).AddComponent<Gmini_4_Done>();
        // A cleaner row at y 4 and a paint row at y 2.5. Each tool has a hidden tick and two spots
        // to its right on the game root, and each spot needs two wipes.
        foreach (var (paint, y) in new[] { (false, 4f), (true, 2.5f) })
        {
            var tool = Scene.Tappable(paint ? "paint" : "cleaner", game, -1, y, -3);
            var drag = tool.AddComponent<DragCleaner>();
            drag.isPaint = paint;
            drag.scale = Vector3.one;
            var tick = Scene.Object("tick", tool);
            tick.SetActive(false);
            for (int i = 0; i < 2; i++)
            {
                var spot = Scene.Tappable("spot", tool.transform.parent.gameObject, 1 + i, y, -1);
                Scene.Object("highlight", spot);
                var clean = spot.AddComponent<cleningObjectScript>();
                clean.cleanerObject = tool;
                clean.totalCleaeningObject = 2;
                clean.wipes = 2;
                clean.isPaint = paint;
                clean.tick = tick;
            }
        }
        var bulb = Scene.Tappable("bulb", game, 4, 4, -3).AddComponent<drageItem>();
        // Two sockets at x 5 and 6, each with a tick and an arrow child.
        bulb.otherObject = new[] { 5f, 6f }.Select(x =>
        {
            var socket = Scene.Tappable("socket", game, x, 4, -1);
            var anim = socket.AddComponent<OnBulbAnim>();
            anim.tick = Scene.Object("tick", socket);
            anim.arrow = Scene.Object("arrow", socket);
            return socket;
        }).ToArray();
        var screw = Scene.Tappable("screwdriver", game, 4, 1.5f, -3).AddComponent<screw>();
        screw.thisCollider = screw.gameObject;
        screw.tick = Scene.Object("tick", screw.gameObject);
        screw.tick.SetActive(false);
        screw.fixedSprite = Scene.Sprite();
        // Four holes at x 0, 1.5, 3 and 4.5, each with a highlight child.
        screw.OtherObject = Enumerable.Range(0, 4).Select(i =>
        {
            var hole = Scene.Tappable("hole", game, 1.5f * i, 0.5f, -1);
            Scene.Object("highlight", hole);
            hole.AddComponent<screwItems>();
            return hole;
        }).ToArray();
        return game;
    }

    static Vector3 At(GameObject go) => go.transform.position;

    /// <summary>Holds the tool over the spot for a second: two wipes.</summary>
    static void Wipe(GameObject tool, GameObject spot)
    {
        Host.Step(0.1f, Host.Touch(TouchPhase.Began, Scene.ScreenOf(tool)));
        // Twelve frames of 0.1 s keep the tool over the spot for 1.2 s. The later 2 s run lets the
        // spot settle.
        for (int i = 0; i < 12; i++) Host.Step(0.1f, Host.Touch(TouchPhase.Stationary, Scene.ScreenOf(spot)));
        Host.Step(0.1f, Host.Touch(TouchPhase.Ended, Scene.ScreenOf(spot)));
        Scene.Run(2);
    }

    [Fact]
    public void CleanedPaintedLitAndScrewedOvenComesBack()
    {
        Scene.New();
        // Any first roll, then a 0, so placing a cake breaks the oven.
        Scene.Seed(() => Scene.Roll(5) >= 0 & Scene.Roll(5) == 0);
        Bakery.Shop((0, 2, 0));
        var broken = Bakery.cook.OvenMiniGame;
        broken.GetComponent<createMiniClipOnEnableOven>().miniGame = RepairGame();
        // CakePlaced is called directly. On the next frame the broken oven's game runs as its
        // child 0 at local (0, 0, -1), the oven is hidden and the flag is raised.
        Bakery.cook.CakePlaced();
        Host.Step();
        var game = broken.transform.GetChild(0).gameObject;
        Assert.Same(game, miniGameSpawner.runningMiniGame);
        Assert.True(AppController.isMiniGame && !Bakery.cook.gameObject.activeSelf);
        Assert.Equal(new Vector3(0, 0, -1), game.transform.localPosition);

        // Looks only at direct children, because every tool, spot, socket and hole here is a child
        // of the game root.
        GameObject Child(string name, int nth = 0) => Enumerable.Range(0, game.transform.childCount).Select(i => game.transform.GetChild(i).gameObject).Where(g => g.name == name).ElementAt(nth);
        var cleaner = Child("cleaner");
        Host.Step(0.1f, Host.Touch(TouchPhase.Began, Scene.ScreenOf(cleaner)));
        Host.Step(0.1f, Host.Touch(TouchPhase.Stationary, Scene.ScreenOf(Child("spot"))));
        // Hovering the cleaner shows the spot's highlight. After 0.5 s more the spot's alpha is
        // 0.5, which is one of its two wipes.
        Assert.True(Child("spot").transform.GetChild(0).gameObject.activeSelf);
        Scene.Run(0.5f);
        Host.Step(0.1f, Host.Touch(TouchPhase.Stationary, Scene.ScreenOf(Child("spot"))));
        Assert.Equal(0.5f, Child("spot").GetComponent<SpriteRenderer>().color.a);
        Host.Step(0.1f, Host.Touch(TouchPhase.Ended, Scene.ScreenOf(Child("spot"))));
        Scene.Run(2);
        Wipe(cleaner, Child("spot"));
        // Cleaning needs both cleaner spots. After the second, the flag is set and the cleaner's
        // tick shows.
        Assert.False(cleaningDone());
        Wipe(cleaner, Child("spot", 1));
        Assert.True(cleaningDone() && cleaner.transform.GetChild(0).gameObject.activeSelf);
        // Spots 2 and 3 belong to the paint row, and both must be wiped to set isPaintDone.
        Wipe(Child("paint"), Child("spot", 2));
        Wipe(Child("paint"), Child("spot", 3));
        Assert.True(cleningObjectScript.isPaintDone);

        var bulb = Child("bulb");
        Scene.Drag(bulb, At(Child("socket")));
        Host.AnimationEvent(Child("socket"), "AnimEnd");
        Assert.False(OnBulbAnim.isBulbDone);
        // A second drop on the first socket leaves itemDoneCount at 1. The second socket finishes
        // the bulbs and shows its tick.
        Scene.Drag(bulb, At(Child("socket")));
        Assert.Equal(1, drageItem.itemDoneCount);
        Scene.Drag(bulb, At(Child("socket", 1)));
        Host.AnimationEvent(Child("socket", 1), "AnimEnd");
        Assert.True(OnBulbAnim.isBulbDone && Child("socket", 1).transform.GetChild(0).gameObject.activeSelf);

        var driver = Child("screwdriver");
        // Each screwdriver drop marks its hole done, and the animEnd event puts the fixed sprite
        // on it. Only the fourth hole sets isScrewDone.
        for (int i = 0; i < 4; i++)
        {
            var hole = Child("hole", i);
            Scene.Drag(driver, At(hole), 1);
            Assert.True(hole.GetComponent<screwItems>().isDone);
            Host.AnimationEvent(driver, "animEnd");
            Assert.Same(driver.GetComponent<screw>().fixedSprite, hole.GetComponent<SpriteRenderer>().sprite);
            Assert.Equal(i == 3, screw.isScrewDone);
        }

        // One frame later the game is gone, the flag is down, Gmini4 is saved as 1, the oven shows
        // again and the broken oven hides.
        Host.Step();
        Assert.True(game == null);
        Assert.False(AppController.isMiniGame);
        Assert.Equal(1, PlayerPrefs.GetInt("Gmini4"));
        Assert.True(Bakery.cook.gameObject.activeSelf);
        Assert.False(broken.activeSelf);
    }

    static bool cleaningDone() => cleningObjectScript.isCleaningDone;
}
