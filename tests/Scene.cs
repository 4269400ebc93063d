// Builds test scenes through the engine stand-in, as the scene files would hold them, and feeds taps.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Scene
{
    /// <summary>A fresh device: empty scene, no prefs, default game state, a camera and the sound handler.</summary>
    public static void New()
    {
        Host.NewScene();
        PlayerPrefs.DeleteAll();
        AppController.isMusic = true;
        AppController.isDialogue = AppController.showPurchaseDialogue = AppController.isTutorial = AppController.isMiniGame = AppController.isDesign = false;
        AppController.Totalscoins = AppController.Totalhearts = AppController.toPlay = AppController.isPurchased = 0;
        UnlockedArray.ItemsList.Clear();
        itemGeneration._isItemGenerated = dialogForArea.areaDialog = EscapeScript.isRatus = false;
        Random.InitState(1);
        Host.MainCamera(new Vector3(0, 0, -10));
        var sound = Object("soundHandLer");
        sound.AddComponent<AudioSource>();
        sound.AddComponent<soundHandLer>().sound = new[] { Clip(), Clip() };
    }

    public static AudioClip Clip(float seconds = 1) => AudioClip.Create("clip", (int)(seconds * 1000), 1, 1000, false);

    public static GameObject Object(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>A sprite renderer and a collider of that size in units.</summary>
    public static GameObject Tappable(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, float size = 0.5f)
    {
        var go = Object(name, parent, x, y, z);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<PolygonCollider2D>().size = new Vector2(size, size);
        go.AddComponent<AudioSource>();
        go.AddComponent<Animator>();
        return go;
    }

    /// <summary>The purchase dialogue, its shortfall box at (290, 60) and its coin-pack box at (240, 75).</summary>
    public static InAppDialogue PurchaseDialogue()
    {
        var dialogue = Object("InAppDialogue");
        dialogue.AddComponent<AudioSource>();
        var skin = Skin(7, 100, 60);
        skin.label = Style(400, 600);
        skin.customStyles[1] = skin.customStyles[5] = Style(40, 40);
        skin.customStyles[4] = Style(800, 700);
        var purchase = dialogue.AddComponent<InAppDialogue>();
        purchase.newSkin = skin;
        return purchase;
    }

    public static Sprite Sprite(int width = 2, int height = 2) =>
        UnityEngine.Sprite.Create(new Texture2D(width, height), new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));

    public static GUISkin Skin(int styles, int width = 10, int height = 10) =>
        new GUISkin { label = Style(width, height), customStyles = Enumerable.Range(0, styles).Select(i => Style(width, height)).ToArray() };

    public static GUIStyle Style(int width, int height) => new GUIStyle { normal = new GUIStyleState { background = new Texture2D(width, height) } };

    /// <summary>ArrayInterChnging with a prefab for each of its paths; items can move, tiles know their cell.</summary>
    public static ArrayInterChnging Shop()
    {
        var shop = Object("ArrayInterChnging").AddComponent<ArrayInterChnging>();
        shop.prefabs = Enumerable.Range(0, 8).Select(index =>
        {
            var prefab = Host.Prefab(Object("prefab " + index));
            prefab.AddComponent<SpriteRenderer>();
            prefab.AddComponent<AudioSource>();
            if (index >= 6) prefab.AddComponent<TilesScript>();
            else if (index != 3 && index != 4)
            {
                var hint = Object("hint", prefab);
                hint.AddComponent<SpriteRenderer>();
                prefab.AddComponent<ItemMovement>().hint = hint;
            }
            return prefab;
        }).ToArray();
        return shop;
    }

    /// <summary>A saved 4 x 8 shop with its counter at (2,0) and these items.</summary>
    public static void SavedShop(params (int row, int col, int id)[] items)
    {
        ArrayInterChnging.row = 4;
        ArrayInterChnging.col = 8;
        ArrayInterChnging.tiles = ArrayInterChnging.convertion_1D_To_2D(new int[32], 4, 8);
        ArrayInterChnging.MyStore = ArrayInterChnging.convertion_1D_To_2D(Enumerable.Repeat(-1, 32).ToArray(), 4, 8);
        ArrayInterChnging.MyStore[2][0] = 60;
        ArrayInterChnging.ShopKeeper = 0;
        foreach (var item in items) ArrayInterChnging.MyStore[item.row][item.col] = item.id;
        ArrayInterChnging.SaveData();
        PlayerPrefsX.SetBool("isGamePlayed", true);
    }

    /// <summary>The saved shop drawn by the scene marker; in design mode with the hidden btnSell.</summary>
    public static void DrawnShop(bool design, params (int row, int col, int id)[] items)
    {
        SavedShop(items);
        Shop();
        Draw(design);
    }

    public static void Draw(bool design)
    {
        Object("scene").AddComponent<isDesighnScene>().isDesign = design;
        if (design)
        {
            var sell = Tappable("btnSell", null, 5, 3, -5);
            sell.GetComponent<SpriteRenderer>().enabled = sell.GetComponent<Collider2D>().enabled = false;
            var seller = sell.AddComponent<sellItem>();
            seller.prices = new[] { 500, 300, 200, 0, 0, 100 };
            seller.enabled = false;
        }
        Host.Step();
    }

    /// <summary>A tap at a point of the GUI, measured from the top of the screen.</summary>
    public static void TapGui(float x, float y) => Tap(new Vector2(x, UnityEngine.Screen.height - y));

    public static Vector2 ScreenOf(GameObject go) => Camera.main.WorldToScreenPoint(go.transform.position);

    public static void Tap(Vector2 screen)
    {
        Host.Step(0.02f, Host.Touch(TouchPhase.Began, screen));
        Host.Step(0.02f, Host.Touch(TouchPhase.Ended, screen));
    }

    public static void Tap(GameObject go) => Tap(ScreenOf(go));

    /// <summary>Touch down on from, move in steps to the world point, release there.</summary>
    public static void Drag(GameObject from, Vector3 to, int steps = 5)
    {
        Vector2 start = ScreenOf(from), end = Camera.main.WorldToScreenPoint(to);
        Host.Step(0.02f, Host.Touch(TouchPhase.Began, start));
        for (int i = 1; i <= steps; i++)
            Host.Step(0.02f, Host.Touch(TouchPhase.Moved, start + new Vector2((end.x - start.x) * i / steps, (end.y - start.y) * i / steps)));
        Host.Step(0.02f, Host.Touch(TouchPhase.Ended, end));
    }

    /// <summary>Seeds Random with the first seed whose rolls come out as wanted.</summary>
    public static void Seed(System.Func<bool> rolls)
    {
        for (int seed = 0; ; seed++)
        {
            Random.InitState(seed);
            if (rolls()) { Random.InitState(seed); return; }
        }
    }

    public static int Roll(int max) => Random.Range(0, max);

    public static void Run(float seconds, float deltaTime = 0.1f)
    {
        for (float t = 0; t < seconds; t += deltaTime) Host.Step(deltaTime);
    }
}
