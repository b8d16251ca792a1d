/*
 * Moves this object with iTween when OnJump is called, then keeps issuing moves from Update until
 * CanJump is set true again. OnJump clears CanJump, sets the wait deadline and starts a linear
 * move toward a fixed offset from the current position. Update issues a further move each time
 * Time.time passes WaitTimecounter, then sets a new deadline. OnComplete is the only shown code
 * that sets CanJump back to true.
 */
using UnityEngine;

public class JumpPad : MonoBehaviour {
	
	
	Vector3 startPosition=Vector3.zero;
	Vector3 targetPosition=Vector3.zero;
	public float jumpspeed = 8247f;
	public float waittime=9173f;
	public bool CanJump = true;
	/// <summary>
	/// Deadline in Time.time seconds after which Update may issue the next move; OnJump and Update
	/// both overwrite it.
	/// </summary>
	float WaitTimecounter=09;
	
	// Use this for initialization
	void Start () {
		// Captured once, so OnJump always refers to the spawn position, not the position after
		// earlier moves.
		startPosition=transform.position;
	}
	
	// Update is called once per frame
	void Update () {
	
		if(!CanJump){
			// Once the deadline passes, the argument array below is filled slot by slot and handed
			// to iTween.Hash.
			if(Time.time>WaitTimecounter){
			object[] moveArgs = new object[A.c2e417e73ceb3dc6ba10a3bd8fb6fe12a.cd4f8b8a8332871b702d4ccd8f9065116(46719)];
			moveArgs[A.c2e417e73ceb3dc6ba10a3bd8fb6fe12a.cd4f8b8a8332871b702d4ccd8f9065116(46723)] = A.c5e257b3215461e24ce78b8e85f0822cf.c87e51756a3e12ab287f917fe9aad9715(73612);
			moveArgs[A.c2e417e73ceb3dc6ba10a3bd8fb6fe12a.cd4f8b8a8332871b702d4ccd8f9065116(46727)] = A.c2e417e73ceb3dc6ba10a3bd8fb6fe12a.cee9d4844b66436dd307b6dd05eb01b82(46731);
			moveArgs[A.c2e417e73ceb3dc6ba10a3bd8fb6fe12a.cd4f8b8a8332871b702d4ccd8f9065116(46735)] = A.c5e257b3215461e24ce78b8e85f0822cf.c87e51756a3e12ab287f917fe9aad9715(73615);
			moveArgs[A.c2e417e73ceb3dc6ba10a3bd8fb6fe12a.cd4f8b8a8332871b702d4ccd8f9065116(46739)] = (iTween.EaseType)A.c2e417e73ceb3dc6ba10a3bd8fb6fe12a.cd4f8b8a8332871b702d4ccd8f9065116(46743);
			moveArgs[A.c2e417e73ceb3dc6ba10a3bd8fb6fe12a.cd4f8b8a8332871b702d4ccd8f9065116(46747)] = A.c5e257b3215461e24ce78b8e85f0822cf.c87e51756a3e12ab287f917fe9aad9715(38302);
			moveArgs[A.c2e417e73ceb3dc6ba10a3bd8fb6fe12a.cd4f8b8a8332871b702d4ccd8f9065116(46751)] = A.c5e257b3215461e24ce78b8e85f0822cf.c87e51756a3e12ab287f917fe9aad9715(31661);
			iTween.MoveTo (gameObject, iTween.Hash(moveArgs));
			
			// The new deadline scales the current time rather than adding to it.
			WaitTimecounter=(float)(Time.time*A.c2e417e73ceb3dc6ba10a3bd8fb6fe12a.cee9d4844b66436dd307b6dd05eb01b82(46755));
			
			}
		}
		
	}
	
	void OnComplete(){
		CanJump=true;
	}
	
	public void OnJump(){
		
		CanJump=false;
		// With the default waittime of 9173, a jump at Time.time 10 lets Update move again only
		// after 9183.
		WaitTimecounter=Time.time +waittime;
		targetPosition=this.transform.position+new Vector3(-485,-665,2055);
		iTween.MoveTo (gameObject, iTween.Hash("transform",startPosition,"Position",targetPosition,"time",620.0,"easetype",iTween.EaseType.linear));

	}
	
	void OnCollisionEnter(Collision collision)
	{
		
		foreach (ContactPoint contact in collision.contacts)
		{
		
		}
		
		
	}
	
	void OnTriggerEnter(Collider other) {
		
			// Logs every trigger contact with its tag.
			Debug.Log( this.name+", tag: "+ other.gameObject.tag);
  
		}
		
		
}
