/*
 * Runs a timed day: GeneratePerson spawns random prefabs on a repeating invoke, and once the clock
 * hits zero and the static PetsInScene list is empty, the day dialog is shown once. Awake sizes
 * the day and spawn interval from the areas bought, and Update ticks the clock, pausing and
 * resuming spawning around mini-games.
 */
using UnityEngine;
using System.Collections.Generic;

public class humanCreater : MonoBehaviour {
	public GameObject[] manPrefabs;
	public GameObject DayDialog;
	private int DayTime;
	private bool isTimeOver;
	public float timeCount=0;
	private int maxPets;
	private bool isInvokeCanceled = false;
	private int areaBuyCount;
	public List<int> MiniGameIndexes = new List<int>();
	public static List<int> miniGameInScene = new List<int>();
	public static List<GameObject> PetsInScene = new List<GameObject>();
	public float repeatRate = 10f;	
	private float remainTime;	
	public float time = 3f;
	private bool isDone;

	void Awake(){

		// Areas bought is columns beyond 8; e.g. col 11 gives 3, so DayTime is 3 minutes, and
		// above 8 areas it is 6.
		areaBuyCount = ArrayInterChnging.col-8;
		if(areaBuyCount == 0)
			DayTime = 1;
		else if(areaBuyCount == 1 || areaBuyCount == 2)
			DayTime = 2;
		else if(areaBuyCount == 3 || areaBuyCount == 4)
			DayTime = 3;
		else if(areaBuyCount == 5 || areaBuyCount == 6)
			DayTime = 4;
		else if(areaBuyCount == 7 || areaBuyCount == 8)
			DayTime = 5;
		else
			DayTime = 6;

		// Integer division, so with the default 10 seconds, 0 to 6 areas keep 10 and 7 to 13 give
		// 9.
		repeatRate = repeatRate - areaBuyCount / 7;

		AppController.brokenHearts = 0;
		AppController.collectedHearts = 0;
		AppController.time = DayTime * 60;
		PetsInScene = new List<GameObject>();



	}


	// Use this for initialization
	void Start () {

		 	// E.g. 2 GTables, 1 GOvans entry and 3 areas give a cap of 6 + 1 + 3 + 3 = 13.
		 	maxPets = ArrayInterChnging.GTables.Count * 3 + ArrayInterChnging.GOvans.Count + areaBuyCount + 3;
			remainTime = time;
			// remainTime counts the seconds until the next call so spawning can resume on schedule
			// after a mini-game cancels it.
			InvokeRepeating ("GeneratePerson", time, repeatRate);
			miniGameInScene = new List<int> ();
	
	}

	// Update is called once per frame
	void Update () {
		if(!AppController.isTutorial)
		{
		
			if(!AppController.isMiniGame)
			{
				if(!isTimeOver)
				{
					if(isInvokeCanceled == true)
					{
						InvokeRepeating("GeneratePerson",remainTime,repeatRate );
						isInvokeCanceled = false;
					}
					
					timeCount += Time.deltaTime;
					if(timeCount >= 1)
					{
						AppController.time--;
						remainTime--;
						timeCount = 0;
					}


					if(AppController.time <= 0){
						CancelInvoke("GeneratePerson");
						isTimeOver = true;
					}
				}
				else
				{
					if(PetsInScene.Count == 0 && !isDone)
					{
						isDone = true;
						Log.LogIncrement("dayCount");
						showEndDialog();
						

					}
				}

			}
			else
			{
				// Cancel once; the flag makes the branch above restart spawning with remainTime as
				// its first delay.
				if(AppController.isMiniGame && !isInvokeCanceled)
				{
					isInvokeCanceled = true;
					CancelInvoke("GeneratePerson");
				}

			}
		}
	}

    private void showEndDialog()
    {
        AppController.isDialogue = true;

        DayDialog.SetActive(true);

    }

	//Generate Person / pet
	public void GeneratePerson()
	{
		if(!AppController.isTutorial)
		{

			remainTime = repeatRate;
			int RandomIndex = UnityEngine.Random.Range(0,manPrefabs.Length);

			if(!MiniGameIndexes.Contains(RandomIndex))
			{

				if(PetsInScene.Count < maxPets)
				{
					
					GameObject pet = Instantiate(manPrefabs[RandomIndex], ArrayInterChnging.Calculateposition(1,-1), transform.rotation);
					petsMovement petController = pet.GetComponent<petsMovement>();
					petController.setInitialState();
					PetsInScene.Add(pet);	
				}
			}
			else if(!miniGameInScene.Contains(RandomIndex))
			{
				miniGameInScene.Add(RandomIndex);
				if(RandomIndex == 1)
				{

					// Mini-game 1 appears in the left half of the columns and 2 in the right;
					// miniGameInScene keeps each to one instance.
					Instantiate(manPrefabs[RandomIndex], ArrayInterChnging.Calculateposition(1, Random.Range(1,ArrayInterChnging.col/2 -1)), transform.rotation);
					
					
				}
				if(RandomIndex == 2)
				{
					Instantiate(manPrefabs[RandomIndex], ArrayInterChnging.Calculateposition(1,Random.Range(ArrayInterChnging.col/2, ArrayInterChnging.col-1)), transform.rotation);

					
				}
			}
		
		}

		
	}

}
