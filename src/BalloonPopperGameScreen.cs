using UnityEngine;
using UnityEngine.EventSystems;

public class BalloonPopperGameScreen : MonoBehaviour {
	// How many unity units to pixels on screen
	const float PIXEL_PER_UNIT 	=	100f;
	// Size in pixels of the bomb sprite.
	const float BOMB_WIDTH 		= 	100f;
	const float BOMB_HEIGHT 	= 	100f;
	
	public Transform	bombParent;
	public GameObject	bombPrefab;
	float	spawnTime;
	float	spawnRate = 0.2f; /// Seconds until another bomb can be spawned

	// Boundaries that constrain the bomb spawn position in pixels.
	float xMin;
	float xMax;
	float yMin;
	float yMax;
	
	// Use this for initialization
	void Start () {
		// Lets touches arrive through the same mouse-style pointer path as clicks.
		Input.simulateMouseWithTouches = true;
		spawnTime = Time.time;
		GetMyCorners ();
	}

	/// <summary>
	/// Calculates the pixel bounds of this game screen rect transform
	/// </summary>
	void GetMyCorners ()
	{
		Vector3[] corners = new Vector3[4];
		GetComponent<RectTransform>().GetWorldCorners(corners);

		// World corners are scaled into the same units as tap positions, e.g. world x 2.5 becomes
		// 250.
		xMin = PIXEL_PER_UNIT * corners[0].x;
		xMax = PIXEL_PER_UNIT * corners[2].x;
		yMin = PIXEL_PER_UNIT * corners[0].y;
		yMax = PIXEL_PER_UNIT * corners[1].y;
	}

	/// <summary>
	/// Validates the position.
	/// </summary>
	/// <returns><c>true</c>, if position is entirely within X and Y bounds, <c>false</c> if otherwise.</returns>
	/// <param name="pos">Position.</param>
	bool ValidatePosition (Vector2 pos)
	{
		if (pos.x < xMin || pos.x > xMax)
			return false;
		
		return pos.y >= yMin && pos.y <= yMax;
	}

	Vector3 GetSpawnPositionFromMouse (Vector3 mousePos)
	{
		Vector3 vec = Camera.main.ScreenToWorldPoint (mousePos);

		float xPos = PIXEL_PER_UNIT * vec.x;
		float yPos = PIXEL_PER_UNIT * vec.y;
		return new Vector3 (xPos, yPos);
	}

	/// <summary>
	/// Handles the tapped event from an event trigger. Instantiates the bomb prefab into the scene
	/// if the time and position constraints check out.
	/// </summary>
	/// <param name="baseData">Base data.</param>
	public void Tapped (BaseEventData baseData)
	{
		var data = baseData as PointerEventData;
		// Taps while the game is inactive, or events without pointer data, are ignored.
		if (!BalloonGameController.Instance.isGameActive || data == null)
			return;

		Vector2 spawnPos = GetSpawnPositionFromMouse (data.position);
		SpawnBomb (spawnPos);
	}

	void SpawnBomb (Vector2 pos)
	{
		// Taps inside the cooldown are dropped, not queued; e.g. a bomb at 10.0 s means the next
		// one is accepted only after 10.2 s.
		if (Time.time <= spawnTime || !ValidatePosition (pos)) {
			return;
		}

		GameObject newBomb = (GameObject) UnityEngine.Object.Instantiate (bombPrefab, pos, Quaternion.identity);
		// With false, the scaled position is applied in bombParent's local space.
		newBomb.transform.SetParent (bombParent, false);
		spawnTime = Time.time + spawnRate;
	}
}
