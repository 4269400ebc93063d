// The start: does the engine's part for the game scene (what Unity's player would do with the
// scene file), runs the first day of a new shop and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

static class Program
{
    /// <summary>
    /// Makes a named object and hangs it under parent's transform, so Host wakes, copies and
    /// destroys it along with the parent.
    /// </summary>
    static GameObject Child(string name, GameObject parent)
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>The prefab of ArrayInterChnging's path index: items can be moved, tiles know their cell.</summary>
    static GameObject ShopPrefab(int index)
    {
        var go = Host.Prefab(new GameObject("prefab " + index));
        go.AddComponent<SpriteRenderer>();
        // Categories 0, 1, 2 and 5 (ovens, tables, decorations and windows in
        // ListnerAddItem.pathIndex) get an ItemMovement with a hint child.
        if (index == 0 || index == 1 || index == 2 || index == 5)
        {
            var hint = Child("hint", go);
            hint.AddComponent<SpriteRenderer>();
            go.AddComponent<ItemMovement>().hint = hint;
        }
        // Range(0, 8) gives indices 0 to 7, so 6 and 7 become tiles, and 3 and 4 get only a
        // SpriteRenderer.
        if (index >= 6) go.AddComponent<TilesScript>();
        return go;
    }

    static ShowText Label(string name, GUISkin skin)
    {
        var text = new GameObject(name).AddComponent<ShowText>();
        text.bubbleStyle = skin;
        return text;
    }

    static void Main()
    {
        Host.NewScene();
        Host.MainCamera(new Vector3(0, 0, -10));
        var skin = new GUISkin { customStyles = new[] { new GUIStyle() } };
        var shop = new GameObject("ArrayInterChnging").AddComponent<ArrayInterChnging>();
        shop.prefabs = Enumerable.Range(0, 8).Select(ShopPrefab).ToArray();
        new GameObject("isDesighnScene").AddComponent<isDesighnScene>();
        var sound = new GameObject("soundHandLer");
        sound.AddComponent<AudioSource>();
        // Clip 0 is the tap sound that Utility.SoundPollInitCall plays: 4410 samples at 44100 Hz
        // last a tenth of a second.
        sound.AddComponent<soundHandLer>().sound = new[] { AudioClip.Create("tap", 4410, 1, 44100, false) };
        Label("coins", skin).isCoin = true;
        Label("hearts", skin).isHreat = true;
        Label("time", skin).isTime = true;

        var dayDialog = new GameObject("DayDialog");
        var dayText = dayDialog.AddComponent<ShowText>();
        dayText.bubbleStyle = skin;
        dayText.isDayCompleteDialog = true;
        dayText.wellServe = Child("wellServe", dayDialog);
        dayText.takeCareOfCustomers = Child("takeCareOfCustomers", dayDialog);
        dayText.wellServe.SetActive(false);
        dayText.takeCareOfCustomers.SetActive(false);
        // The dialog starts inactive and is handed to humanCreater below; the frame loop stops
        // once it is active.
        dayDialog.SetActive(false);

        var customer = Host.Prefab(new GameObject("customer"));
        customer.AddComponent<SpriteRenderer>();
        var coin = Child("coin", customer);
        // The coin and the customer point at each other, and Instantiate remaps these references,
        // so each copied customer gets its own coin.
        coin.AddComponent<coinScript>().pet = customer;
        customer.AddComponent<petsMovement>().coin = coin;
        var people = new GameObject("humanCreater").AddComponent<humanCreater>();
        people.manPrefabs = new[] { customer };
        people.DayDialog = dayDialog;

        var came = new HashSet<GameObject>();
        // At most 5000 frames of 0.1 s, which is 500 s of game time, in case the day never ends.
        for (int frame = 0; frame < 5000 && !dayDialog.activeSelf; frame++)
        {
            Host.Step(0.1f);
            // PetsInScene holds only the customers present now, so the set keeps each one once,
            // including those that have since left.
            came.UnionWith(humanCreater.PetsInScene);
            // Every 100 frames is every 10 s of game time.
            if (frame % 100 == 0)
                Console.WriteLine($"{Time.time,5:F0} s  coins {AppController.Totalscoins}  time left {AppController.time} s  customers in the shop {humanCreater.PetsInScene.Count}");
        }
        // The dialog became active only during the last frame, so its Start runs here; Host calls
        // OnGUI only on started scripts, so its labels appear only in this frame.
        Host.Step(0.1f);
        Console.WriteLine("The screen shows:");
        // ShowText draws each label twice, its shadow first.
        foreach (var label in GUI.labels.Where((text, i) => i % 2 == 1)) Console.WriteLine("  " + label.Replace("\n", "\n  "));
        Console.WriteLine($"Customers: {came.Count} came, {AppController.collectedHearts} served, {AppController.brokenHearts} left unserved.");
    }
}
