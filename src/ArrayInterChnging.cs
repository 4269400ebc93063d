/*
 * Keeps the shop layout as two parallel row-by-column grids and stores them with PlayerPrefs. In
 * the tiles grid each cell holds a floor or wall sprite number. In the MyStore grid each cell
 * holds an item code, or -1 when empty. Awake copies the Inspector arrays into statics and loads
 * the saved layout, or creates a default one. DrawGamePlay later turns the grids into scene
 * objects through placeTiles, PlaceItems and instantiateGobj. An item code is category × 15 +
 * sprite number, and the category picks both the prefab and the path entry. ItemMovement edits
 * MyStore through IsTileEmpty and ChangePosition, and SaveData runs on disable, quit and pause.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ArrayInterChnging : MonoBehaviour
{
    /// <summary>
    /// PlayerPrefs key under which the ShopKeeper sprite number is saved and loaded.
    /// </summary>
    public const string _shopKeeper = "ShopeKeeper";
    /// <summary>
    /// Resource path prefixes, indexed the same way as prefabs. A sprite name is built as prefix +
    /// number + ")". Entries 6 and 7 serve floor and wall tiles, and entry 3 serves the shopkeeper
    /// figure drawn over the counter.
    /// </summary>
    public string[] path = { "ovens path", "table path", "decorations path", "shopkeeper", "counter", "windows", "tiles path", "walls path" };
    public GameObject [] prefabs;//0 -> oven / 1 -> tables / 2 -> decorations

    /// <summary>
    /// Static copies filled in Awake so the static drawing methods can reach the Inspector values.
    /// Drawing before Awake has run would meet null arrays.
    /// </summary>
    static string [] _path;
    static GameObject[] _prefabs;
    static Vector2 _tileSize;
    static Quaternion _rotation;
    /// <summary>
    /// Grid size. LoadData overwrites it from the save and IncreaseColomn grows col, so code must
    /// read these fields rather than assume 4 by 8.
    /// </summary>
    public static int row = 4;
    public static int col = 8;
    /// <summary>
    /// Rows below this index are floor and rows from it up are wall. With 4 rows, rows 0-2 are
    /// floor and row 3 is wall.
    /// </summary>
    static int wallIndex = 3;//row index of wall

    //for loading information
    public static int[][] tiles;
    /// <summary>
    /// Item code per cell, or -1 when the cell is empty. It has the same shape as tiles.
    /// </summary>
    public static int[][] MyStore;
    public static bool isGamePlayed = false;
    /// <summary>
    /// The save and load loops handle only these two names.
    /// </summary>
    static string[] Keys = { "tiles", "Storekey" };

    //for shop keeper
    public static int ShopKeeper = 0;

    /// <summary>
    /// Width of each category's code range. For example, code 64 is category 4 with sprite number
    /// 4.
    /// </summary>
    public static int diffrenceInEachItem = 15;

    //for game play functions 
    public static List<GameObject> GTiles;
    public static List<GameObject> GWalls;
    public static List<GameObject> GOvans;
    public static List<GameObject> GTables;
    public static List<GameObject> GCakes;
    public static List<GameObject> cakesOnScreen;
    public static GameObject GShopKeeper;
    public static GameObject GCounter;

    /// <summary>
    /// The statics must be set before LoadData and before any DrawGamePlay call. DontDestroyOnLoad
    /// keeps this object, and with it its save callbacks, alive across scene loads.
    /// </summary>
    void Awake()
    {
        DontDestroyOnLoad(gameObject);

        _rotation = transform.rotation;
        _path = path;
        _prefabs = prefabs;
        Texture _textures = Resources.Load<Texture>(_path[6] + 0 + ")");
        // Tile size measured from the first floor texture and scaled through AppController.
        // Calculateposition uses its own fixed size instead.
        _tileSize = new Vector2(AppController.getMWidth(_textures.width), AppController.getMHeight(_textures.height));
        LoadData();
    }


    void Update()
    {


    }

    /// <summary>
    /// Fills the grid row-major: with col 8, element [2][0] takes array1D[16]. array1D needs at
    /// least row*col entries or the indexing throws; any extra entries are ignored.
    /// </summary>
    public static int[][] convertion_1D_To_2D(int[] array1D, int row, int col)
    {


        int[][] array2D = new int[row][];
        for (int i = 0; i < row; i++)
        {
            array2D[i] = new int[col];
        }

        int count = 0;
        for (int i = 0; i < row; i++)
        {
            for (int j = 0; j < col; j++)
            {
                array2D[i][j] = array1D[count];
                count++;
            }
        }
        return array2D;

    }
    /// <summary>
    /// Inverse of convertion_1D_To_2D, also row-major, so [i][j] lands at index i*col+j. Each inner
    /// array needs at least col entries.
    /// </summary>
    public static int[] convertion_2D_To_1D(int[][] array2D, int row, int col)
    {

        int[] array1D = new int[row * col];
        int count = 0;
        for (int i = 0; i < row; i++)
        {
            for (int j = 0; j < col; j++)
            {
                array1D[count] = array2D[i][j];
                count++;
            }
        }
        return array1D;
    }



    //Save and load game information
    public static bool LoadData()
    {
		
		// A game saved by DefaultGamePLay is loaded; otherwise everything is reset to defaults and
		// saved.
		if (PlayerPrefs.GetInt("isGamePlayed") == 1)
		{
			isGamePlayed = true;
			Debug.Log("true");
		}
		else
		{
			isGamePlayed = false;
			Debug.Log("falsze");
		}

        if (isGamePlayed == true)
        {
			// row and col are read first because the conversions below size the grids from them.
			// These reads sit outside the try, so only the array and shopkeeper reads are guarded.
			row = PlayerPrefs.GetInt("row");
			col = PlayerPrefs.GetInt("col");
			AppController.Totalhearts = PlayerPrefs.GetInt("Totalhearts");
			AppController.Totalscoins = PlayerPrefs.GetInt("Totalscoins");
			bool result = false;
			try
			{
				foreach (string key in Keys)
				{
					if (key == "tiles")
					{

						// If the stored array is shorter than row*col, the conversion throws. The
						// catch below then logs the error and LoadData returns false.
						tiles = convertion_1D_To_2D(PlayerPrefsX.GetIntArray(key, 0, row * col), row, col);
					}
					else if (key == "Storekey")
					{
						MyStore = convertion_1D_To_2D(PlayerPrefsX.GetIntArray(key, -1, row * col), row, col);
					}
				}
				ShopKeeper = PlayerPrefs.GetInt(_shopKeeper);
				result = true;

			}
			catch (Exception e)
			{
				
				Debug.Log("Error in Load Deta : " + e.ToString());

			}
            return result;

        }
        // No game has been played yet, so a fresh 4 by 8 layout is built and saved.
        return DefaultGamePLay();
    }
    /// <summary>
    /// Writes the grids flattened row-major together with row and col, so LoadData can rebuild them
    /// with a matching shape. It always returns true.
    /// </summary>
    public static bool SaveData()
    {
        //save all variables               
        foreach (string key in Keys)
        {
            if (key == "tiles")
            {
                PlayerPrefsX.SetIntArray(key, convertion_2D_To_1D(tiles, row, col));
            }
            else if (key == "Storekey")
            {
                PlayerPrefsX.SetIntArray(key, convertion_2D_To_1D(MyStore, row, col));
            }
        }
        PlayerPrefs.SetInt("Totalscoins", AppController.Totalscoins);
        PlayerPrefs.SetInt("Totalhearts", AppController.Totalhearts);
        PlayerPrefs.SetInt(_shopKeeper, ShopKeeper);
        PlayerPrefs.SetInt("row", row);
        PlayerPrefs.SetInt("col", col);
        return true;
    }
    /// <summary>
    /// Fills every floor cell with tile sprite 0 and leaves every store cell empty, except one item
    /// at [2][0]. That item's code is 0 + 4*15 = 60, which PlaceItems reads as category 4, sprite
    /// 0: the counter. The method then sets the starting coins and hearts and saves.
    /// </summary>
    static bool DefaultGamePLay()
    {
        //default row and col generation
        row = 4;
        col = 8;
        tiles = new int[row][];
        MyStore = new int[row][];

        for (int i = 0; i < row; i++)
        {
            MyStore[i] = new int[col];
            tiles[i] = new int[col];
            for (int j = 0; j < col; j++)
            {
                MyStore[i][j] = -1;
                tiles[i][j] = 0;
            }
        }
        MyStore[2][0] = 0 + 4 * diffrenceInEachItem;
        ShopKeeper = 0;
        isGamePlayed = true;
        PlayerPrefsX.SetBool("isGamePlayed", true);
        AppController.Totalscoins = 50000;
        AppController.Totalhearts = 0;
        return SaveData();

    }



    //methods to show tiles and items

    public static void DrawGamePlay()
    {

        // Fresh lists are made on each draw so objects from an earlier scene are dropped. Tiles
        // are drawn before items. Both steps read tiles and MyStore, so LoadData must already have
        // run.
        GWalls = new List<GameObject>();
        GTiles = new List<GameObject>();
        GTables = new List<GameObject>();
        GOvans = new List<GameObject>();
        GCakes = new List<GameObject>();
        cakesOnScreen = new List<GameObject>();
        placeTiles(6);
        PlaceItems();
    }
    //this generates sorting order
    public static int GetSortingOrder(int _row, int number)
    {
        // Lower rows get larger orders and so draw in front. With row 4, row 0 gives 1600 +
        // 20*number and row 3 gives 400 + 20*number.
        return ((row - _row) * 400) + (20 * number);
    }
    /// <summary>
    /// Spawns prefab index at the cell's position. For items, index is the category and the sprite
    /// number is the code minus 15*index. For tiles, index is a path index and the sprite number
    /// comes from tiles. The colliders, tags and list entries set here are what ItemMovement and
    /// the gameplay lists rely on.
    /// </summary>
    public static void instantiateGobj(int index, int _row, int _col, string SortingLayer, bool isItem = false)
    {
        // isometricToCartesion returns the point unchanged, so Calculateposition alone decides the
        // placement.
        GameObject gobj = Instantiate(_prefabs[index], isometricToCartesion(Calculateposition(_row, _col)), _rotation);
        gobj.GetComponent<Renderer>().sortingLayerName = SortingLayer;
        gobj.GetComponent<Renderer>().sortingOrder = GetSortingOrder(_row, 1);
        if (isItem)//for items
        {
            // For example, code 64 with index 4 loads path[4] + "4)".
            gobj.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(_path[index] + (MyStore[_row][_col] - (diffrenceInEachItem * index)).ToString() + ")");

            // Items sit at z -1, one unit nearer than tiles at z 0.
            gobj.transform.position = new Vector3(gobj.transform.position.x, gobj.transform.position.y, -1);

            ItemMovement IM = gobj.GetComponent<ItemMovement>();
            if (IM != null)
            {
                // The (row, col, code) triple lets ItemMovement clear the old cell and write the
                // code into the new one.
                IM.itemInformation = new Vector3(_row, _col, MyStore[_row][_col]);
            }
            if (AppController.isDesign)
            {
                // In design mode the item gets a 2D trigger collider, which ItemMovement passes to
                // Utility.isClicked_2D.
                gobj.AddComponent<PolygonCollider2D>();
                gobj.GetComponent<Collider2D>().isTrigger = true;
				if(index == 0 || index == 1 || index == 2 || index == 5)
				{
					// A zero-gravity Rigidbody2D keeps these categories in place while letting
					// Unity report 2D trigger contacts, which need a rigidbody on one side.
					gobj.AddComponent<Rigidbody2D>();
					Rigidbody2D rigidBody = gobj.GetComponent<Rigidbody2D> ();
					rigidBody.gravityScale = 0;

				}
				
            }
            else
            {
                // Outside design mode a 3D BoxCollider with depth 1 is added instead.
                gobj.AddComponent<BoxCollider>();

                Vector3 size = gobj.GetComponent<BoxCollider>().size;
                size.z = 1;
                gobj.GetComponent<BoxCollider>().size = size;
            }

            gobj.tag = "other";
            // Category 5 items, and category 2 items with sprite number 10 or more, may only land
            // on wall tiles. ItemMovement matches tagMovement against the tile tags.
            if (index == 5 || (index == 2 && MyStore[_row][_col] - (diffrenceInEachItem * index) >= 10))
            {
                IM.tagMovement = "wall";
            }
            else if (index == 4)//for counter
            {
                // The counter also spawns the shopkeeper figure from prefab 3 at the same spot.
                // Its sprite is chosen by ShopKeeper, and it sits one sorting step behind the
                // counter at z 0.
                GameObject counterItem = Instantiate(_prefabs[3], isometricToCartesion(Calculateposition(_row, _col)), _rotation);
                counterItem.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(_path[3] + ArrayInterChnging.ShopKeeper + ")");
                counterItem.GetComponent<Renderer>().sortingLayerName = SortingLayer;
                counterItem.GetComponent<Renderer>().sortingOrder = GetSortingOrder(_row, 1) - 1;
                counterItem.transform.position = new Vector3(gobj.transform.position.x, gobj.transform.position.y, 0);
                counterItem.AddComponent<PolygonCollider2D>();
                counterItem.GetComponent<Collider2D>().isTrigger = true;
                counterItem.tag = "other";

                GCounter = gobj;
                GShopKeeper = counterItem;
            }
            else if (index == 1)//tables
            {
                if (GTables != null)
                {
                    GTables.Add(gobj);
                }
            }
            else if (index == 0)//oven
            {
                if (GOvans != null)
                {
                    GOvans.Add(gobj);
                }
            }


        }
        else//for tiles
        {


            // The sprite number comes from tiles. For wall rows, placeTiles passes path index 7.
            gobj.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(_path[index] + tiles[_row][_col] + ")");

            gobj.transform.position = new Vector3(gobj.transform.position.x, gobj.transform.position.y, 0);

            // The tag decides which items may land here (see ItemMovement.tagMovement) and which
            // list the tile joins.
            if (_row < wallIndex)
            {
                gobj.tag = "floor";
            }
            else
            {
                gobj.tag = "wall";
            }
            TilesScript TS = gobj.GetComponent<TilesScript>();
            if (TS != null)
            {
                // Grid coordinates that ItemMovement reads back while the pointer is over this
                // tile.
                TS._tileInformation = new Vector3(_row, _col);
            }
            // Physics2D.OverlapPointAll needs this collider to hit the tile during drags.
            gobj.AddComponent<PolygonCollider2D>();

            if (gobj.tag == "floor")
            {
                if (GTiles != null)
                {
                    GTiles.Add(gobj);
                }
            }
            else if (GWalls != null)
            {
                GWalls.Add(gobj);
            }
        }




    }
    /// <summary>
    /// Loops over the jagged arrays' own lengths, so it follows the current grid size after
    /// IncreaseColomn.
    /// </summary>
    public static void placeTiles(int pathIndex = 6)
    {
        //place tiles
        for (int i = 0; i < tiles.Length; i++)
        {
            for (int j = 0; j < tiles[i].Length; j++)
            {
                if (i < wallIndex)
                {
                    instantiateGobj(pathIndex, i, j, "mg");
                }
                else
                {
                    instantiateGobj(7, i, j, "mg");
                }
            }
        }
    }
    /// <summary>
    /// The category is the highest c from 5 down to 0 with code - 15*c &gt;= 0. Code 64 fails at 75
    /// and passes at 60, giving 4. All codes of 75 and up give 5. Cells holding -1 are skipped.
    /// </summary>
    public static void PlaceItems()
    {
        //place Items 
        for (int i = 0; i < tiles.Length; i++)
        {
            for (int j = 0; j < tiles[i].Length; j++)
            {
                //checking for items
                if (MyStore[i][j] != -1)
                {
                    int category = -1;
                    if ((MyStore[i][j] - (diffrenceInEachItem * 5)) >= 0)
                    {
                        category = 5;
                    }
                    else if ((MyStore[i][j] - (diffrenceInEachItem * 4)) >= 0)
                    {
                        category = 4;
                    }
                    else if ((MyStore[i][j] - (diffrenceInEachItem * 3)) >= 0)
                    {
                        category = 3;
                    }
                    else if ((MyStore[i][j] - (diffrenceInEachItem * 2)) >= 0)
                    {
                        category = 2;

                    }
                    else if ((MyStore[i][j] - (diffrenceInEachItem * 1)) >= 0)
                    {
                        category = 1;
                    }
                    else if ((MyStore[i][j] - (diffrenceInEachItem * 0)) >= 0)
                    {
                        category = 0;
                    }

                    instantiateGobj(category, i, j, "items", true);
                }
            }
        }
    }

    //methods to place items
    public static bool IsTileEmpty(Vector2 tileInformation)
    {
        // Returns true only for an empty cell other than [2][1], which is always reported as
        // taken. x is the row and y the column; values out of range throw.
        bool result = false;
        if (MyStore[(int)tileInformation.x][(int)tileInformation.y] == -1)
        {
            if (tileInformation.x != 2 || tileInformation.y != 1)
            {
                result = true;
            }
        }
        return result;
    }
    /// <summary>
    /// Returns the first empty cell in row-major order, or (-1,-1) when there is none. The floor
    /// search covers rows below wallIndex but skips [0][0], [0][1], [1][0], [1][1] and all of row
    /// 1. With 3 floor rows and 8 columns, it checks row 0 columns 2-7 and then row 2. The wall
    /// search covers rows from wallIndex up. The outer loop condition ends the scan after the inner
    /// break.
    /// </summary>
    public static Vector2 FindEmptyTile(bool isWall = false)
    {
        Vector2 result = new Vector2(-1, -1);
        Vector2 predefined = new Vector2(0, 0);
        Vector2 predefined1 = new Vector2(0, 1);
        Vector2 predefined2 = new Vector2(1, 0);
        Vector2 predefined3 = new Vector2(1, 1);
        if (isWall == false)
        {
            for (int i = 0; i < ArrayInterChnging.wallIndex && result == new Vector2(-1, -1); i++)
            {
                for (int j = 0; j < ArrayInterChnging.col; j++)
                {
                    //checking tile is empty
                    //counter not considered

                    if (IsTileEmpty(new Vector2(i, j)) == true && new Vector2(i, j) != predefined && new Vector2(i, j) != predefined1 && new Vector2(i, j) != predefined2 && new Vector2(i, j) != predefined3 && i != 1)
                    {
                        result = new Vector2(i, j);
                        break;
                    }
                }
            }
        }
        else
        {
            for (int i = ArrayInterChnging.wallIndex; i < ArrayInterChnging.tiles.Length && result == new Vector2(-1, -1); i++)
            {
                for (int j = 0; j < ArrayInterChnging.col; j++)
                {
                    //checking tile is empty

                    if (IsTileEmpty(new Vector2(i, j)) == true)
                    {
                        result = new Vector2(i, j);
                        break;
                    }
                }
            }
        }

        return result;
    }
    /// <summary>
    /// Clears the old cell before writing the new one, so dropping an item back on its own cell
    /// keeps its code. It always returns true and checks neither bounds nor emptiness.
    /// OnColliderDetected does that checking before a drop.
    /// </summary>
    public static bool ChangePosition(Vector2 NewIndex, Vector3 ItemInformation)
    {
        MyStore[(int)ItemInformation.x][(int)ItemInformation.y] = -1;
        MyStore[(int)NewIndex.x][(int)NewIndex.y] = (int)ItemInformation.z;
        return true;
    }
    /// <summary>
    /// Computes the screen-pixel centre of the cell: the column times a scaled 177 plus half of
    /// that, and the row times a scaled 158 plus half of that. It converts this to world space,
    /// subtracts the camera's position, and forces z to -1.
    /// </summary>
    public static Vector3 Calculateposition(int rowNum, int ColNum)
    {
        Vector2 _tileSize = new Vector2(AppController.getMWidth(177), AppController.getMHeight(158));
        Vector3 result = new Vector3(ColNum * _tileSize.x + AppController.getMWidth(88.5f), rowNum * _tileSize.y + AppController.getMHeight(79), -1);
        result = Camera.main.ScreenToWorldPoint(result);
        result -= Camera.main.transform.position;
        result.z = -1;
        return result;
    }
    // methods for extending colomns or expanding area
    public static void IncreaseColomn(int increment)
    {

        int[][] newMyStore = new int[row][];
        int[][] newtiles = new int[row][];
        for (int i = 0; i < row; i++)
        {
            newMyStore[i] = new int[col + increment];
            newtiles[i] = new int[col + increment];
            int j = 0;
            for (j = 0; j < col; j++)
            {
                newMyStore[i][j] = MyStore[i][j];
                newtiles[i][j] = tiles[i][j];
            }
            for (; j < col + increment; j++)
            {
                newMyStore[i][j] = -1;
                newtiles[i][j] = tiles[i][0];
            }
        }

        MyStore = newMyStore;
        tiles = newtiles;
        col = col + increment;

    }


    /// <summary>
    /// Returns the point unchanged; the flag is never read.
    /// </summary>
    static Vector3 isometricToCartesion(Vector3 point, bool isCartesionRequired = false)
    {

        return point;

    }


    /// <summary>
    /// Disable, quit and pause each write the current grids to PlayerPrefs.
    /// </summary>
    void OnDisable()
    {

        SaveData();
    }
    void OnApplicationQuit()
    {
        SaveData();

    }

    void OnApplicationPause()
    {
        SaveData();

    }
}
