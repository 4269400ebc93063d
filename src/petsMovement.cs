using UnityEngine;

/// <summary>
/// A customer: walks in along row 1 to the first placed cake with plates left and takes one, or
/// leaves with a broken heart when its waiting time runs out.
/// </summary>
public class petsMovement : MonoBehaviour {

	/// <summary>
	/// Units a second.
	/// </summary>
	public float speed = 2f;
	/// <summary>
	/// Seconds from arrival to a broken heart.
	/// </summary>
	public float waitingTime = 20f;
	/// <summary>
	/// Child with coinScript; shown once the customer has paid, and its end sends the customer out.
	/// </summary>
	public GameObject coin;
	bool isWalking;
	bool isServed;
	bool isLeaving;
	float waitCount;

	public void setInitialState()
	{
		coin.SetActive(false);
		isWalking = true;
		isServed = false;
		isLeaving = false;
		waitCount = 0f;
	}

	void Update () {
		if (isLeaving)
		{
			// Out past the last column of the grid.
			float exitX = ArrayInterChnging.Calculateposition(1, ArrayInterChnging.col).x;
			walkTo(exitX);
			if (transform.position.x >= exitX)
			{
				humanCreater.PetsInScene.Remove(gameObject);
				Destroy(gameObject);
			}
			return;
		}
		if (!isWalking || isServed)
		{
			return;
		}
		waitCount += Time.deltaTime;
		if (waitCount >= waitingTime)
		{
			AppController.brokenHearts++;
			startMove();
			return;
		}
		GameObject cake = findCake();
		if (cake == null)
		{
			// Waits on the first column until a cake is placed.
			walkTo(ArrayInterChnging.Calculateposition(1, 0).x);
		}
		else
		{
			walkTo(cake.transform.position.x);
			if (transform.position.x == cake.transform.position.x)
			{
				takePlate(cake);
			}
		}
	}

	GameObject findCake()
	{
		foreach (GameObject cake in ArrayInterChnging.GCakes)
		{
			if (cake.GetComponent<cakeDraging>().PlatesOnScreen > 0)
			{
				return cake;
			}
		}
		return null;
	}

	void walkTo(float x)
	{
		float newX = Mathf.MoveTowards(transform.position.x, x, speed * Time.deltaTime);
		transform.position = new Vector3(newX, transform.position.y, transform.position.z);
	}

	/// <summary>
	/// Pays the cake's price and earns a heart; the last plate takes the cake off its table.
	/// </summary>
	void takePlate(GameObject cake)
	{
		cakeDraging cd = cake.GetComponent<cakeDraging>();
		cd.PlatesOnScreen--;
		cake.transform.GetChild(0).GetComponent<TextMesh>().text = cd.PlatesOnScreen.ToString();
		AppController.Totalscoins += cd.price;
		AppController.collectedHearts++;
		AppController.Totalhearts++;
		if (cd.PlatesOnScreen <= 0)
		{
			ArrayInterChnging.GCakes.Remove(cake);
			Destroy(cake);
		}
		petReciveCake receiver = GetComponent<petReciveCake>();
		if (receiver != null)
		{
			receiver.setHands(cake.GetComponent<SpriteRenderer>().sprite);
		}
		isServed = true;
		coin.SetActive(true);
	}

	/// <summary>
	/// Sends the customer out of the shop.
	/// </summary>
	public void startMove()
	{
		isLeaving = true;
	}
}
