/*
 * Covers the pet medic mini-game, a table that spawns a game copy whenever it is enabled, and an
 * item that eases home after a drag. MedicGame builds a prefab whose three tray tools must be used
 * in the order cotton, cream, bandage, followed by eye drops, a scan and four bones. Hold plays
 * one touch that begins on a tool, moves over a target and ends, then runs 1.5 s so that follow-up
 * animations finish. Progress is read from static flags and counters on the game's components.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PetMedicTests
{
    /// <summary>
    /// A tappable child at z = -1, optionally made inactive, used for hints, ticks, eyes and drop
    /// targets.
    /// </summary>
    static GameObject O(string name, GameObject parent, float x = 0, float y = 0, bool active = true)
    {
        var go = Scene.Tappable(name, parent, x, y, -1);
        go.SetActive(active);
        return go;
    }

    /// <summary>The medic game: three tools in the tray used in order, the eye dropper, the scanner and four bones.</summary>
    static GameObject MedicGame()
    {
        var game = Host.Prefab(Scene.Object("medic"));
        // The wrong-tool hint starts hidden. The tray and the coin sit at the bottom, and the
        // scanner group stays hidden until both eyes have drops.
        GameObject hint = O("WrongTabHint", game, 0, 0, false), bar = O("bar", game, -6, -3), coin = O("coin", game, 6, -3);
        var scaner = O("scaner", game, 0, -1, false);
        // The tools sit at x = 1, 2, 3 in the tray, each with one flag set by index: cotton 0,
        // cream 1, bandage 2.
        var tools = new[] { "cotton", "cream", "bandage" }.Select((name, i) =>
        {
            var tool = Scene.Tappable(name, bar, 1 + i, 0, -1).AddComponent<MedicItemdrage>();
            (tool.iscotton, tool.isCream, tool.isBandge) = (i == 0, i == 1, i == 2);
            (tool.WrongTabHint, tool.scaner, tool.bar, tool.coin, tool.scale) = (hint, scaner, bar, coin, Vector3.one);
            return tool.gameObject;
        }).ToArray();
        // Each treatment spot is cleaned by its own tool and shows its tick when done. The blood
        // needs two wipes, so the test sees it half faded after the first wipe.
        var blood = O("blood", game, 0, 2).AddComponent<bloodScript>();
        (blood.cleanColliderL, blood.cleanColliderR, blood.totalCleaeningObject, blood.wipes, blood.tick, blood.hint) = (tools[0], tools[0], 1, 2, O("tick", game, 0, 0, false), O("hint", game));
        var cream = O("creamSpot", game, 1.5f, 2).AddComponent<cream>();
        (cream.cleanCollider, cream.totalCleaeningObject, cream.tick, cream.hint) = (tools[1], 1, O("tick", game, 0, 0, false), O("hint", game));
        var bandage = O("bandageSpot", game, 3, 2).AddComponent<bandge>();
        (bandage.cleanCollider, bandage.totalCleaeningObject, bandage.tick, bandage.hint) = (tools[2], 1, O("tick", game, 0, 0, false), O("hint", game));
        var dropper = Scene.Tappable("dropper", game, -2, -3, -2).AddComponent<dragDroper>();
        var drop = O("drop", game, 0, 0, false).AddComponent<dropScene>();
        (dropper._collider, dropper.leftEye, dropper.rightEye, dropper.animObj, dropper.hint) = (dropper.gameObject, O("leftEye", game, -2, 3.3f), O("rightEye", game, 4, 3.3f), drop.gameObject, O("hint", game));
        (drop.leftEye, drop.rightEye, drop.eyeUpps, drop.droper, drop.tick) = (dropper.leftEye, dropper.rightEye, O("eyeUpps", game), dropper.gameObject, O("tick", game, 0, 0, false));
        // The bones group stays hidden until the scan. Each of its four bones has its own target
        // 2.5 units below it, and the healed object is shown when all are fixed.
        var bones = O("bones", game, 0, 0, false);
        var scanner = Scene.Tappable("scanner", scaner, 0, 0, -2).AddComponent<drageScanerIllPet>();
        (scanner.otherObject, scanner.wireObject, scanner.parent) = (O("scanTarget", scaner, 3, 0, false), bones, scaner);
        var healed = O("healed", game, 0, 0, false);
        for (int i = 0; i < 4; i++)
        {
            var bone = Scene.Tappable("bone", bones, -4 + i * 1.2f, 1, -2).AddComponent<boneDraging>();
            (bone.OtherObject, bone.initialPlaceObj, bone.parent, bone.otherParent) = (O("boneTarget", bones, -4 + i * 1.2f, -1.5f), O("place", bones), bones, healed);
        }
        return game;
    }

    /// <summary>
    /// The loop sends about one Moved touch per 0.1 s of seconds, and at least one.
    /// </summary>
    static void Hold(GameObject tool, GameObject target, float seconds = 0.1f)
    {
        Host.Step(0.1f, Host.Touch(TouchPhase.Began, Scene.ScreenOf(tool)));
        for (float t = 0; t < seconds; t += 0.1f) Host.Step(0.1f, Host.Touch(TouchPhase.Moved, Scene.ScreenOf(target)));
        Host.Step(0.1f, Host.Touch(TouchPhase.Ended, Scene.ScreenOf(target)));
        Scene.Run(1.5f);
    }

    [Fact]
    public void PetIsTreatedInOrderAndTheGameCloses()
    {
        Scene.New();
        var pet = Scene.Tappable("pet", null, 5, -2, -1);
        pet.AddComponent<miniGameSpawner>().miniGame = MedicGame();
        Host.Step();
        // The first tap spawns the game at (0, 0, -3) and raises the flag. A second tap leaves the
        // same game running rather than making a new one.
        Scene.Tap(pet);
        var game = miniGameSpawner.runningMiniGame;
        Assert.True(AppController.isMiniGame);
        Assert.Equal(new Vector3(0, 0, -3), game.transform.position);
        Scene.Tap(pet);
        Assert.Same(game, miniGameSpawner.runningMiniGame);
        // Searches the whole tree, because the tools sit under the bar and the bones under the
        // bones group. nth picks among objects that share a name, such as the four bones.
        GameObject Find(string name, int nth = 0) => game.Tree().Where(g => g.name == name).ElementAt(nth);

        // Touching cream before the cotton is done shows the wrong-tool hint, which hides again
        // within 0.2 s.
        Host.Step(0.1f, Host.Touch(TouchPhase.Began, Scene.ScreenOf(Find("cream"))));
        Assert.True(Find("WrongTabHint").activeSelf);
        Scene.Run(0.2f);
        Assert.False(Find("WrongTabHint").activeSelf);
        // 0.3 s of cotton leaves the blood at alpha 0.5. Another 0.6 s finishes it and sets
        // isCottonDone.
        Hold(Find("cotton"), Find("blood"), 0.3f);
        Assert.Equal(0.5f, Find("blood").GetComponent<SpriteRenderer>().color.a);
        Assert.False(MedicItemdrage.isCottonDone);
        Hold(Find("cotton"), Find("blood"), 0.6f);
        Assert.True(MedicItemdrage.isCottonDone);
        // Bandage before cream does nothing. After the cream is done, the same bandage hold
        // completes.
        Hold(Find("bandage"), Find("bandageSpot"));
        Assert.False(MedicItemdrage.isBandageDone);
        Hold(Find("cream"), Find("creamSpot"), 0.6f);
        Assert.True(MedicItemdrage.isCreamDone);
        Assert.Equal(1f, Find("creamSpot").GetComponent<SpriteRenderer>().color.a);
        Hold(Find("bandage"), Find("bandageSpot"));
        Assert.True(MedicItemdrage.isBandageDone);
        Assert.False(Find("scaner").activeSelf);

        // For each eye, a dropper hold shows the drop animation, and its AnimEnd event hides that
        // eye.
        foreach (var eye in new[] { "leftEye", "rightEye" })
        {
            Hold(Find("dropper"), Find(eye));
            Assert.True(Find("drop").activeSelf);
            Host.AnimationEvent(Find("drop"), "AnimEnd");
            Assert.False(Find(eye).activeSelf);
        }
        Host.Step();
        // After both eyes, one frame marks the drops done, shows the scanner and hides the tray.
        Assert.True(dropScene.isDropDone && Find("scaner").activeSelf);
        Assert.False(Find("bar").activeSelf);
        Hold(Find("scanner"), Find("scanTarget"));
        Assert.True(Find("bones").activeSelf);

        // Coins are set to 100 so that the reward shows as 110 after the fourth bone.
        AppController.Totalscoins = 100;
        for (int i = 0; i < 4; i++)
        {
            // fixedBoneCount rises by one per bone. After the fourth, healed shows, 10 coins are
            // paid, Gmini6 is saved as 1, the game is destroyed and the flag is lowered.
            Hold(Find("bone", i), Find("boneTarget", i));
            Assert.Equal(i + 1, boneDraging.fixedBoneCount);
        }
        Assert.True(Find("healed").activeSelf);
        Assert.Equal(110, AppController.Totalscoins);
        Assert.Equal(1, PlayerPrefs.GetInt("Gmini6"));
        Assert.True(game == null);
        Assert.False(AppController.isMiniGame);
    }
}

public class TableGameTests
{
    [Fact]
    public void EachEnablePutsANewGameInside()
    {
        Scene.New();
        var table = Scene.Object("table", null, 2, 1);
        var game = Host.Prefab(Scene.Object("game", null, 7, 7));
        Scene.Object("item", game, 1).AddComponent<ItemDragingAnim>();
        table.AddComponent<MiniSpawnerTable>().miniGame = game;
        Host.Step();
        // The spawned copy sits at the table's position with z -1. Its item, 1 unit right in the
        // prefab, lands at (3, 1, -1).
        Assert.Equal(new Vector3(2, 1, -1), table.transform.GetChild(0).position);
        // Enabling the table again adds a second copy, placed at the same local position, instead
        // of reusing the first.
        table.SetActive(false);
        table.SetActive(true);
        Assert.Equal(2, table.transform.childCount);
        Assert.Equal(new Vector3(0, 0, -1), table.transform.GetChild(1).localPosition);
        Assert.Equal(new Vector3(3, 1, -1), table.transform.GetChild(1).GetChild(0).position);
    }
}

public class DragAndReturnTests
{
    [Fact]
    public void ItemFollowsTheFingerAndEasesHome()
    {
        Scene.New();
        var item = Scene.Tappable("item", null, 2, 1);
        var drag = item.AddComponent<ItemDragingAnim>();
        // x and y are the scale while the item is held: 1.5 on touch, and back to 1 on release.
        drag.x = drag.y = 1.5f;
        Host.Step();
        Host.Step(0.02f, Host.Touch(TouchPhase.Began, Scene.ScreenOf(item)));
        Assert.Equal(new Vector3(1.5f, 1.5f, 1), item.transform.localScale);
        Host.Step(0.02f, Host.Touch(TouchPhase.Moved, Camera.main.WorldToScreenPoint(new Vector3(-3, -2, 0))));
        Assert.Equal(new Vector3(-3, -2, 0), item.transform.position);
        Host.Step(0.02f, Host.Touch(TouchPhase.Ended, Camera.main.WorldToScreenPoint(new Vector3(-3, -2, 0))));
        Assert.Equal(Vector3.one, item.transform.localScale);
        // One frame after release the item is part of the way home, between -3 and 0. Two seconds
        // of 0.02 s frames bring it back to (2, 1, 0).
        Host.Step();
        Assert.True(item.transform.position.x > -3 && item.transform.position.x < 0);
        Scene.Run(2, 0.02f);
        Assert.Equal(new Vector3(2, 1, 0), item.transform.position);
    }
}
