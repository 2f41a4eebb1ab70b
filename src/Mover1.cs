using UnityEngine;
using MainMaintains;

/// <summary>
/// Same movement logic as Mover0, paying p1amount when passing index 1.
/// </summary>
public class Mover1 : MonoBehaviour
{
	public Waypoint[] wayPoints;   // Creates MyWayPoint array named wayPoints
	public bool isCircular;

	private Waypoint currentWaypoint;
	private int currentIndex;
	private bool isWaiting;
	private float speedStorage;

	private XMLNetDB dbcall;
    public float speed = 3.0f;
	public bool inReverse = true;
    public int number_of_move=5;//no:of move in dice
    private int currIn=1;
    public static bool move=true;//move stop if false
    /// <summary>
    /// Reset in Start so no pay is given on the first arrival at index 1.
    /// </summary>
    public static bool firstmove1=true;//to avoid initial bug
    void Start()
    {
        firstmove1 = false;
        // Sets move to true in Start, as Mover0 does, so the first Update pauses this token on
        // its first waypoint until a roll.
        Mover1.move = true;
		dbcall = GameObject.Find ("Main Camera").GetComponent<XMLNetDB> ();
		if (wayPoints.Length > 0) {
			currentWaypoint = wayPoints [0];
		}
				//set first footstep
    }

    void Update()
    {
        
        // Only start moving if not waiting and
        // if there is at least one waypoint available, continue:
        if (Mover1.move)
        {
            Mover1.move = false;
            number_of_move = firstmove1 ? DiceRolling.numbermove : DiceRolling.numbermove+1;
            Pause();
        
        }
		if ( currentWaypoint != null && !isWaiting) {
			MoveTowardsWaypoint ();
		}
	}

	/// <summary>
	/// A toggle; it must be paired with the Invoke that resumes movement.
	/// </summary>
	void Pause ()
	{
		isWaiting = !isWaiting;
	}

	public void MoveTowardsWaypoint ()
	{
		Vector3 startPos = transform.position;                             // Save current position
		Vector3 endPos = currentWaypoint.transform.position;               // Save target position
																		   // Check if distance to target is still greater the 10 cm (distance tolerance)
		if (Vector3.Distance (startPos, endPos) > 0.1f) {
            Debug.Log("now");
					// Smoothly move towards target:
			transform.position = Vector3.Lerp (startPos, endPos, speed * Time.deltaTime);
			
		}
				else {
			// Check if waiting is required on current waypoint:
			if (currentWaypoint.waitSeconds > 0 && number_of_move > 1) {
				Pause ();                                    // Yep, waits
				Invoke ("Pause", currentWaypoint.waitSeconds);    // Gentleman's waiting
																  //Wait in seconds
			}
			// Check if new speed is assigned:
			if (currentWaypoint.speedOut > 0) {
				speedStorage = speed;                                // Yep, sets
				speed = currentWaypoint.speedOut;
			}
			else if (speedStorage != 0) {
				speed = speedStorage;       // Back to normal
				speedStorage = 0;
			}
			NextWaypoint ();                                         // Search for next waypoint.
		}
			}
	// Searches for next waypoint, covers both linear and circular movement.
	public void NextWaypoint ()
	{
		if(isCircular) {   // Circular movement:
            Debug.Log("length"+wayPoints.Length);
			if(!inReverse) {
				currentIndex = (currentIndex + 1 >= wayPoints.Length) ? 0 : currentIndex + 1;
			}
			else {
				currentIndex = (currentIndex == 0) ? wayPoints.Length - 1 : currentIndex - 1;
			}
		}
				else {   // Else performs a linear movement.
			// In linear mode the direction turns at index 1 (or 0, where the token starts), so
			// index 0 is skipped when going back.
			if((!inReverse && (currentIndex + 1 >= wayPoints.Length)) ||
			   (inReverse && (currentIndex <= 1))) {   // Changes the direction if end or start is reached
				inReverse = !inReverse;
			}
			currentIndex = (!inReverse) ? currentIndex + 1 : currentIndex - 1; // Else does what it is told.
		
	}
					number_of_move--;
					currentWaypoint = wayPoints[currentIndex];   // Sets new destination.
        // Passing index 1 pays 1000, except on the first arrival.
        if (currentIndex == 1) {
            if(firstmove1)
            {
				TotalAmountProperty.p1amount += 1000;
				TotalAmountProperty.alluseramount_update ();
				dbcall.callmeStartEff ();
			}
            else
            {
                firstmove1=true;
            }
	}
        if (number_of_move <= 0)
        {
			Pause ();

			// Index 0 counts as square 36, index 1 grants another roll, and other squares load
			// card currIn - 1.
			currIn = currentIndex;if(currIn==0){currIn=36;}if (currIn == 1) {DiceRolling.rollnow = true;}

			else{
				dbcall.gettheCard (currIn - 1);
			}
            Debug.Log("my current index is" + currentIndex);
        }
	
}

}
