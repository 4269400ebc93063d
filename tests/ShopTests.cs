using UnityEngine;
using Xunit;

public class ShopTests
{
    [Fact]
    public void NewShopGetsDefaultsAndSavedShopComesBack()
    {
        Scene.New();
        var shop = Scene.Shop();
        Host.Step();
        Assert.Equal(4, ArrayInterChnging.row);
        Assert.Equal(8, ArrayInterChnging.col);
        Assert.Equal(60, ArrayInterChnging.MyStore[2][0]);
        Assert.Equal(31, System.Array.FindAll(ArrayInterChnging.convertion_2D_To_1D(ArrayInterChnging.MyStore, 4, 8), id => id == -1).Length);
        Assert.Equal(50000, AppController.Totalscoins);
        Assert.Equal(0, AppController.Totalhearts);
        Assert.Equal(50000, PlayerPrefs.GetInt("Totalscoins"));

        // The counter moves, coins are spent and hearts earned; the shop saves as it goes away.
        ArrayInterChnging.ChangePosition(new Vector2(0, 3), new Vector3(2, 0, 60));
        ArrayInterChnging.tiles[1][1] = 3;
        ArrayInterChnging.ShopKeeper = 2;
        AppController.Totalscoins = 1234;
        AppController.Totalhearts = 7;
        Object.Destroy(shop.gameObject);
        Host.Step();
        AppController.Totalscoins = 0;

        Host.NewScene();
        Host.MainCamera(new Vector3(0, 0, -10));
        Scene.Shop();
        Host.Step();
        Assert.Equal(new[] { 4, 8 }, new[] { ArrayInterChnging.row, ArrayInterChnging.col });
        Assert.Equal(60, ArrayInterChnging.MyStore[0][3]);
        Assert.Equal(-1, ArrayInterChnging.MyStore[2][0]);
        Assert.Equal(3, ArrayInterChnging.tiles[1][1]);
        Assert.Equal(2, ArrayInterChnging.ShopKeeper);
        Assert.Equal(1234, AppController.Totalscoins);
        Assert.Equal(7, AppController.Totalhearts);
    }
}
