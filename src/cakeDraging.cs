/*
 * Lets a cake be dragged onto a free table. While the touch is held over this collider, the cake
 * follows the pointer and keeps the offset from where it was grabbed. On release,
 * OnColliderDetected looks for a tile under the pointer that matches a table which is not a
 * mini-game and has no cake yet, checked against the shared ArrayInterChnging lists. A match snaps
 * the cake onto that table, registers it in GCakes and shows its plate count; otherwise the cake
 * goes back to where it was picked up. Once placed, isItemOnTable stops any further dragging.
 */
using UnityEngine;

public class cakeDraging : MonoBehaviour {

	

	[HideInInspector]
	public GameObject initilizer;
	[HideInInspector]
	public int price,plates,TotalPlates,PlatesOnScreen;
	[HideInInspector]
	public int cakeNumber;
	[HideInInspector]
	public Vector2 NewPositon=new Vector2(-1,-1),CakeInformation;
	[HideInInspector]
	public static bool isItemClicked=false;
	[HideInInspector]
	public bool isItemOnTable;
	private Vector3 initialPosition;
	[HideInInspector]
	public bool detected=false;
	private GameObject table=null;
	private Vector2 offset;
	private float initialz;
	public string tagMovement="floor";

	void Awake(){
		

	}

	// Use this for initialization
	void Start () {
		this.gameObject.tag="cake";
		PlatesOnScreen=0;

	}
	
	// Update is called once per frame
	void Update () {
		if(Utility.isTouched()){
			if(!AppController.isDialogue && !AppController.isMiniGame && !isItemOnTable){
				if(Utility.isClicked_2D(GetComponent<Collider2D>()) && !detected){
					Utility.SoundPollInitCall();
					detected=true;
					isItemClicked=true;
					// Offset from the pointer to the cake centre, so the cake does not jump to the
					// pointer when grabbed.
					offset=new Vector2(this.gameObject.transform.position.x-Utility.getPositionVector2().x,this.gameObject.transform.position.y-Utility.getPositionVector2().y);
					initialPosition=transform.position;
					NewPositon=new Vector2(-1,-1);
					transform.GetComponent<Renderer>().sortingLayerName="fg";
				}

				if(detected){
					this.gameObject.transform.position=new Vector3(Utility.getPositionVector2().x+offset.x,Utility.getPositionVector2().y+offset.y,transform.position.z);
					if(Utility.getTouched_Phase2D(0)==TouchPhase.Ended || Utility.getTouched_Phase2D(0)==TouchPhase.Canceled){
						if(detected){
							Collider2D[] colliders=Physics2D.OverlapPointAll(Utility.getPositionVector2());
							if(colliders!=null){
								OnColliderDetected(colliders);
							}
							if(NewPositon!=new Vector2(-1,-1)){
								if(table!=null){
									isItemOnTable=true;
									if(AppController.isMusic){
										GetComponent<AudioSource> ().Play ();
									}
									initilizer.GetComponent<ListnerCakeCook>().CakePlaced();
									// The cake sits 0.15 units above the table and one sorting
									// order above it, and takes the table's itemInformation so
									// later drops see that table as occupied.
									transform.position = new Vector3 (table.transform.position.x, table.transform.position.y+0.15f, table.transform.position.z);
									CakeInformation = table.GetComponent<ItemMovement> ().itemInformation;
									GetComponent<Renderer> ().sortingLayerName=table.GetComponent<Renderer>().sortingLayerName;
									GetComponent<Renderer> ().sortingOrder = table.GetComponent<Renderer> ().sortingOrder+1;
									ArrayInterChnging.GCakes.Add (this.gameObject);
									// PlatesOnScreen and TotalPlates both start at plates, which
									// is shown on the first child's TextMesh.
									PlatesOnScreen=plates;
									TotalPlates=plates;
									transform.GetChild(0).GetComponent<TextMesh>().text=PlatesOnScreen.ToString();
									transform.GetChild(0).gameObject.SetActive(true);
									detected=false;

								}
							}else{
								transform.position=initialPosition;

							}
							detected=false;
							isItemClicked=false;
							transform.GetComponent<Renderer>().sortingLayerName="items";
						}

					}
				}

			}
		}

	}

	void OnColliderDetected(Collider2D[] colldr){
		
		if(detected){
			foreach(Collider2D collider in colldr){
				
				GameObject detectedGobj;
				detectedGobj = collider.gameObject;
				if(detectedGobj.tag==tagMovement &&
				   detectedGobj.GetComponent<Collider2D>().OverlapPoint(Utility.getPositionVector2())){
					int ok=-1;
					TilesScript tileScript=detectedGobj.GetComponent<TilesScript>();
					table=null;

					// A table qualifies when its itemInformation equals the tile's
					// _tileInformation and it is not a mini-game. ok ends as 1 for a free table,
					// or 0 when a cake in GCakes or cakesOnScreen already has that information.
					foreach(GameObject table in ArrayInterChnging.GTables){
						Vector2 tableInfo=new Vector2(table.GetComponent<ItemMovement>().itemInformation.x,table.GetComponent<ItemMovement>().itemInformation.y);
						if(tableInfo==tileScript._tileInformation && table.GetComponent<ItemMovement>().isTableMiniGame==false){
							ok=1;
							this.table=table;
							foreach(GameObject cake in ArrayInterChnging.GCakes){
								if(tableInfo==cake.GetComponent<cakeDraging>().CakeInformation){
									this.table=null;
									ok=0;
									break;
								}
							}
							foreach(GameObject cakePlaced in ArrayInterChnging.cakesOnScreen){
								if(tableInfo==cakePlaced.GetComponent<cakeDraging>().CakeInformation){
									this.table=null;
									ok=0;
									break;
								}
							}
							if(ok==0){break;}

						}
					}
					if(ok==1){
						NewPositon=new Vector2(tileScript._tileInformation.x,tileScript._tileInformation.y);
					}else{
						NewPositon=new Vector2(-1,-1);
					}
				}
			}
		}

	}

	


}
