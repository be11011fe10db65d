/*
 * Spawns a fixed pool of wall-player figures and places a level-dependent number of them on one
 * side of the ball. Active figures jump once when the ball comes close. hopped keeps one flag per
 * member, in the same order as members.
 */
using UnityEngine;

public class wallPlayer : MonoBehaviour {
	
	public bool isEnabled;
	public float randomXLimit = 90f;
	public float randomZLimit = 50f;

	public Object[] PlayerPrefabs;

	float startZ;
	Texture2D[] texList;
	public BetterList<bool> hopped;

	GameObject[] members;
	
	Main mn;
	Clickmove cm;
	// Use this for initialization
	void Start () {
		init ();
	}

	void init ()
	{
		if(!checkEnable ()) return;

		mn = Camera.main.GetComponent<Main> ();
		cm = Camera.main.GetComponent<Clickmove> ();
		
		hopped = new BetterList<bool> ();

		members = new GameObject[GameStatic.WALL_PLAYER_MAX];

		Quaternion rot = transform.rotation;
		Vector3 pos = transform.position;

		

		for (int i=0; i <GameStatic.WALL_PLAYER_MAX; i++)
		{
			// Range(0,2) excludes 2, so only the first two prefabs are used.
			int rand = UnityEngine.Random.Range(0,2);
			members[i] = Instantiate (PlayerPrefabs[rand],new Vector3(pos.x + (UnityEngine.Random.value - UnityEngine.Random.value) * randomXLimit, pos.y, pos.z + (UnityEngine.Random.value - UnityEngine.Random.value) * randomZLimit),Quaternion.LookRotation(mn.ball.transform.position)) as GameObject;

			// This overwrites the rotation passed to Instantiate; reset later turns each figure to
			// face the camera.
			members[i].transform.rotation = rot;
			
			hopped.Add(false);
			print ("wall player name: " + members[i].name);
		}
		
		startZ = transform.position.z;

		initTex ();
		reset ();
	}

	void initTex ()
	{
		
		texList = new Texture2D[3];
		
		for (int i=0; i<3; i++)
		{
			string path = "player" + i.ToString ();
			Texture2D tex = (Texture2D)Resources.Load (path, typeof(Texture2D));
			texList [i] = tex;
		}
	}

	public void reset ()
	{
		int levelVal;

		if (mn != null && mn.currGm != null)
		{
			levelVal = mn.currGm.GetCurrLevel();
		}
		else
		{
			levelVal = 1;
		}

		// Wall mode and the other modes take their player count from different LevelController
		// tables.
		int wallPlayerValue = GameManager.GetInstance().currMode == GameStatic.MODE_WALL ? LevelController.getWallNum(levelVal) : LevelController.getNormalWallNum (levelVal);
		
		
		// For example, a ball at x = 6 gives ballX = 3 and signVal = 1, so with Random.value = 0.5
		// and a limit of 90 the first pick is 3 + 45 = 48.
		float ballX = mn.ball.transform.position.x/2;
		int signVal = ballX < 0 ? -1 : 1;
		
		
		BetterList<float> randXCheck = new BetterList<float> ();

		if (wallPlayerValue == 1)
		{
			int randomName = Random.Range(0, GameStatic.WALL_PLAYER_MAX);
			members [randomName].SetActive (true);

			float randX = ballX + (signVal * UnityEngine.Random.value * randomXLimit);

			// Keeps rerolling until the pick is more than 2 units from every earlier pick. A
			// reroll uses the difference of two random values, so it can fall on either side of
			// ballX.
			while (true)
			{
				bool chk = false;
				foreach( float f in randXCheck )
				{
					if (Mathf.Abs(randX - f) <= 2f)
					{
						randX = ballX + (signVal * (UnityEngine.Random.value - UnityEngine.Random.value) * randomXLimit);
						chk = true;

					}
				}
				if (!chk) break;
			} 
			
			randXCheck.Add (randX);
			Vector3 pos = new Vector3(randX, 0.5f, transform.position.z + UnityEngine.Random.value * GameStatic.WALL_PLAYER_GAP);
			members[randomName].transform.position = pos;
			members[randomName].transform.LookAt(Camera.main.transform.position);
			
			for(int i = 0; i < GameStatic.WALL_PLAYER_MAX; i ++)
			{
				if (i != randomName)
				{
					members[i].SetActive (false);
				}
			}
		}
		else
		{
			// Members beyond the count are hidden but still placed, and their positions still
			// count toward the 2-unit spacing.
			for(int i = 0; i < GameStatic.WALL_PLAYER_MAX; i ++)
			{
				members[i].SetActive (i<wallPlayerValue ? true : false);
				float randX = ballX + (signVal * UnityEngine.Random.value * randomXLimit);
				
				while (true)
				{
					bool chk = false;
					foreach( float f in randXCheck )
					{
						if (Mathf.Abs(randX - f) <= 2f)
						{
							randX = ballX + (signVal * (UnityEngine.Random.value - UnityEngine.Random.value) * randomXLimit);
							chk = true;
							
						}
					}
					if (!chk) break;
				} 
				
				randXCheck.Add (randX);
				Vector3 pos = new Vector3(randX, 0.5f, transform.position.z + UnityEngine.Random.value * GameStatic.WALL_PLAYER_GAP);
				members[i].transform.position = pos;
				
				
				members[i].transform.LookAt(Camera.main.transform.position);
			}
		}
		

		// Clears the flags so every figure can jump again after a reset.
		for (int i =0; i<hopped.size; i++)
		{
			hopped [i] = false;
		}
	}
	// Update is called once per frame
	void Update () 
	{
		if(!checkEnable ()) return;
		
		startHop();
	}

	bool checkReaction (GameObject obj)
	{
		float dist = Vector3.Distance(obj.transform.position,mn.ball.transform.position);
		if (dist <= GameStatic.WALL_REACT_DISTANCE)
		{
			return true;
		}
		
		return false;
	}
	
	void startHop()
	{
		for (int i =0; i< members.Length; i++)
		{
			// A member is skipped if it has already jumped, is inactive, or is farther from the
			// ball than WALL_REACT_DISTANCE.
			if (hopped[i]) continue;
			GameObject obj = members[i];
			if(!obj.activeSelf) continue;
			if (!checkReaction (obj)) continue;
				
				// Clones of the "changfa" prefab play "hop"; every other figure plays "hop_gt".
				if (obj.name == "changfa(Clone)")
				{
					obj.animation.Play("hop");
				}
				else
				{
					obj.animation.Play("hop_gt");
				}
				
				hopped[i] = true;
		}
	}

	/// <summary>
	/// Sets isEnabled to true and returns it, so init and Update go ahead.
	/// </summary>
	bool checkEnable()
	{
		isEnabled = true;
		return isEnabled;
	}
}
