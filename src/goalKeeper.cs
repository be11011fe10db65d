/*
 * Decides and animates the goalkeeper's save attempt against a shot ball. Start captures the spawn
 * height, depth and rotation, finds components on this object and the main camera, then calls
 * reset, which places the keeper and derives reactDistance through initAbility. While enabled,
 * FixedUpdate runs onReaction once the ball's z is below the keeper's. onReaction picks a dive or
 * stance only once per shot, guarded by hasMoved and hasBlocked, which reset clears. A ball
 * collision shows the blocked cross only if the keeper had not moved.
 */
using UnityEngine;

public class goalKeeper : MonoBehaviour {
	public Transform ball;
	private float startY;
	private Quaternion startRotation;
	private float startZ;
	private Texture2D[] texList;
    public float reactDistance;
	public float verticalCentrol = 4.4f;
	private int level = 1;
	private bool hasMoved = false;
	private bool hasBlocked = false;
	
	private crossGenerator cg;

	private Main mn;
	private Clickmove cm;

	public int difficulty = 1;	
	
	public bool enabled = false;
	
	public bool HasBlocked {
		get{ return hasBlocked; }
		set { hasBlocked = value; } 
	}
	
	public bool HasMoved {
		get {return hasMoved;}
		set {hasMoved = value;}
	}
    void Start () {	
		startY = transform.position.y;
		startRotation = transform.localRotation;
		startZ = transform.position.z;	
		cg = gameObject.GetComponent<crossGenerator>();
		
		initTex ();
		cm = Camera.main.GetComponent<Clickmove>();
		mn = Camera.main.GetComponent<Main>();
		reset ();
	}
	
	
	void initTex(){
		texList = new Texture2D[3];
		
		for( int i = 0; i < 3; i++){
			string tex = "keeper" + i;
			print ("tex: " + tex);
			Texture2D texture = (Texture2D)Resources.Load( tex, typeof(Texture2D));
			texList[i] = texture;
		}
	}
	
	//set the ability of the keeper based on level.
	//i.e, reaction time
	public void initAbility(){
		
		//from the keeper's perspective
		
		float zDist = Mathf.Abs(ball.transform.position.z - gameObject.transform.position.z);
		
		int maxLevel = 3;
		if( mn != null && mn.currGm != null){
			difficulty =  mn.currGm.GetCurrLevel();
		}
		else{
			difficulty = 1;
		}
		// The divisor uses integer division, so it ranges from 5 (difficulty 1: 3 + 21/8 = 3 + 2)
		// down to 3 at difficulty 8; with zDist 20, difficulty 1 gives 4.
		reactDistance = zDist / (3 + 3 *(8-difficulty) / (8) );
	}
	
	public void reset(){
		hasBlocked = false;
		hasMoved = false;
		gameObject.animation.Stop();
		
		// The keeper starts at a quarter of the ball's x offset, keeping its recorded height and
		// depth.
		transform.position = new Vector3( ball.position.x / 4, startY, startZ);
		
		gameObject.animation.Play("standing");
		gameObject.transform.LookAt( Camera.main.transform.position);
		
		initAbility();
		
	}
	
	void FixedUpdate () {	
		
		if( !enabled ) return;
		
		//check the react distance, decide if should do the animation.
		if( ball.transform.position.z < transform.position.z){
			onReaction();
		}
			
			
		string anim = gameObject.animation.clip.name;
		
		// Only clips other than standing and walkin get their Bip001 child's z forced to 0.
		if( anim == "standing" || anim == "walkin"){
			return;
		}
		else{
			//fix penetration	
			Vector3 curPos = gameObject.transform.FindChild("Bip001").position;
			gameObject.transform.FindChild("Bip001").position = new Vector3(curPos.x, curPos.y, 0);
		}
		
	}
	
	
	//if the ball is far away from the goalkeeper then just take the motion.
	bool isFarAway (){
		// The keeper gives up when the ball's sideways offset exceeds half of Clickmove's
		// distanceTotal.
		if( Mathf.Abs(ball.transform.position.x - transform.position.x) > cm.distanceTotal / 2){
			return true;
		}
		
		return false;
	}
	
	void onReaction(){
		float zDistance = Mathf.Abs(transform.position.z - ball.transform.position.z);		
		if( zDistance <= reactDistance  && !hasBlocked ){
			
			float sideDist = ball.transform.position.x - transform.position.x;
			float heightDist= ball.transform.position.y;
			
			
			if( !hasMoved ){

				// A far ball sets both flags, so the keeper neither dives nor counts a later
				// collision as a block.
				if( isFarAway() ){
					hasMoved = true;
					hasBlocked = true;
					return;
				}
				
				var action = string.Empty;
				// With verticalCentrol 4.4, a side offset up to about 2.93 picks by height: 4
				// crouches, 5 goes middle, exactly 8.8 stays middle and 9 jumps.
				if( Mathf.Abs(sideDist) <= verticalCentrol * 2.0f / 3.0f ){
					if( heightDist > verticalCentrol && heightDist <= verticalCentrol * 2){
						action = "middle";
					}
					else if( heightDist >= verticalCentrol * 2){
						action = "jump";
					}
					else if( heightDist <= verticalCentrol){
						action = "crouch";
					}
				}
				else{
					action = sideDist > 0 ? "right":"left";
				}
				
					print ("Keeper - offsets: " + sideDist + " : " + heightDist);
				
				gameObject.animation.Play( action);
				hasMoved = true;
				
				
			}
			
			if( animation.IsPlaying("left") || animation.IsPlaying("right")){
				//keeper could block
				Vector3 ballTargetPos = new Vector3( ball.transform.position.x, transform.position.y, transform.position.z);
				// The step fraction is deltaTime times difficulty over 4: 0.02 at difficulty 2
				// moves the keeper 1% of the way toward the ball's x.
				transform.position = Vector3.Lerp( transform.position, ballTargetPos, Time.deltaTime * difficulty / 4 );
			}
			
		}
	}
	
	void OnCollisionEnter (Collision ball) {
		
		print ("onColl");
		if (ball .gameObject.tag == "ball") {
			// A keeper that already reacted does not register this block.
			if( hasBlocked || hasMoved){
				return;
			}
			Vector3 contactPoint = ball.collider.ClosestPointOnBounds(transform.position);
            float dist = Vector3.Distance(contactPoint, transform.position);
			Vector3 targetPosition = new Vector3( transform.position.x, transform.position.y, transform.position.z);
			showCrossBlocked(ball.transform.position);
			hasBlocked = true;
		}
		
	
	}
	
	public void showCrossBlocked( Vector3 pos ){
		cg.showBlocked( pos);
	}
	
}
