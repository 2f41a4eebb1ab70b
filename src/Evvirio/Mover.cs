using UnityEngine;

namespace Evvirio
{
    /// <summary>
    /// The waypoint walk of a solo token, as the online Mover0..Mover3 do it: a roll sets the
    /// player's static move flag and the token walks MoveController.numbermove squares (its first
    /// move counts the waypoint it starts on as one more). currentIndex runs one waypoint ahead of
    /// the token. Arriving at the start square (index 1) pays the player 1000, except the first
    /// arrival. Stopping on the start square gives another roll; any other square asks XMLDatabase
    /// for its card.
    /// </summary>
    public abstract class WaypointMover : MonoBehaviour
    {
        public Waypoint[] wayPoints;
        public bool isCircular = true;
        public bool inReverse = false;
        public float speed = 3.0f;
        public int number_of_move = 5;
        public int currentIndex;
        /// <summary>currentIndex when the token last landed, which the save file keeps.</summary>
        public int currentIndexLast;

        private Waypoint currentWaypoint;
        private bool isWaiting;
        private float speedStorage;
        private int currIn = 1;
        private XMLDatabase dbcall;

        /// <summary>0 for the user, 1 to 3 for the computer players.</summary>
        protected abstract int player { get; }
        /// <summary>The subclass's own static move flag.</summary>
        protected abstract bool moveflag { get; set; }
        /// <summary>The subclass's own static first-arrival flag.</summary>
        protected abstract bool firstflag { get; set; }
        /// <summary>The subclass's token position (x, y, z) as the save file keeps it.</summary>
        protected abstract float[] position_p { get; }

        protected void Start()
        {
            // A new game: the first Update pauses the token on waypoint 0, and its first arrival
            // at index 1 pays nothing.
            firstflag = false;
            moveflag = true;
            dbcall = GameObject.Find("Main Camera").GetComponent<XMLDatabase>();
            if (wayPoints.Length > 0)
            {
                currentWaypoint = wayPoints[0];
            }
            keep_pos();
        }

        protected void Update()
        {
            if (moveflag)
            {
                moveflag = false;
                number_of_move = firstflag ? MoveController.numbermove : MoveController.numbermove + 1;
                Pause();
            }
            if (currentWaypoint != null && !isWaiting)
            {
                MoveTowardsWaypoint();
            }
        }

        /// <summary>
        /// A toggle, paired with the roll that resumes the walk or with Invoke after a wait.
        /// </summary>
        protected void Pause()
        {
            isWaiting = !isWaiting;
        }

        public void MoveTowardsWaypoint()
        {
            Vector3 startPos = transform.position;
            Vector3 endPos = currentWaypoint.transform.position;
            if (Vector3.Distance(startPos, endPos) > 0.1f)
            {
                transform.position = Vector3.Lerp(startPos, endPos, speed * Time.deltaTime);
            }
            else
            {
                if (currentWaypoint.waitSeconds > 0 && number_of_move > 1)
                {
                    Pause();
                    Invoke("Pause", currentWaypoint.waitSeconds);
                }
                if (currentWaypoint.speedOut > 0)
                {
                    speedStorage = speed;
                    speed = currentWaypoint.speedOut;
                }
                else if (speedStorage != 0)
                {
                    speed = speedStorage;
                    speedStorage = 0;
                }
                NextWaypoint();
            }
        }

        public void NextWaypoint()
        {
            if (isCircular)
            {
                if (!inReverse)
                {
                    currentIndex = (currentIndex + 1 >= wayPoints.Length) ? 0 : currentIndex + 1;
                }
                else
                {
                    currentIndex = (currentIndex == 0) ? wayPoints.Length - 1 : currentIndex - 1;
                }
            }
            else
            {
                if ((!inReverse && (currentIndex + 1 >= wayPoints.Length)) ||
                   (inReverse && (currentIndex <= 1)))
                {
                    inReverse = !inReverse;
                }
                currentIndex = (!inReverse) ? currentIndex + 1 : currentIndex - 1;
            }
            number_of_move--;
            currentWaypoint = wayPoints[currentIndex];
            // Index 1: the token stands on the start square.
            if (currentIndex == 1)
            {
                if (firstflag)
                {
                    switch (player)
                    {
                        case 0:
                            MyTotalAmount.useramount += 1000;
                            break;
                        case 1:
                            MyTotalAmount.p1amount += 1000;
                            break;
                        case 2:
                            MyTotalAmount.p2amount += 1000;
                            break;
                        case 3:
                            MyTotalAmount.p3amount += 1000;
                            break;
                    }
                    MyTotalAmount.alluseramount_update();
                }
                else
                {
                    firstflag = true;
                }
            }
            if (number_of_move <= 0)
            {
                Pause();
                // Index 0 counts as square 36; index 1 (the start square) gives the same player
                // another roll, other squares load card currIn - 1.
                currIn = currentIndex; if (currIn == 0) { currIn = 36; }
                currentIndexLast = currentIndex;
                keep_pos();
                if (currIn == 1)
                {
                    MoveController.who_active_now();
                    DiceRolling.rollstart = true;
                }
                else
                {
                    dbcall.gettheCard(currIn - 1);
                }
            }
        }

        void keep_pos()
        {
            position_p[0] = transform.position.x;
            position_p[1] = transform.position.y;
            position_p[2] = transform.position.z;
        }

        /// <summary>
        /// Puts the token back at its saved position, heading for waypoint currentIndex.
        /// </summary>
        protected void pos_now()
        {
            transform.position = new Vector3(position_p[0], position_p[1], position_p[2]);
            currentWaypoint = wayPoints[currentIndex];
        }
    }

    /// <summary>The user's token, "p1".</summary>
    public class Mover : WaypointMover
    {
        public static bool move = true;
        public static bool firstmove = true;
        public float[] current_p = new float[3];

        protected override int player { get { return 0; } }
        protected override bool moveflag { get { return move; } set { move = value; } }
        protected override bool firstflag { get { return firstmove; } set { firstmove = value; } }
        protected override float[] position_p { get { return current_p; } }

        public void current_pos_now()
        {
            pos_now();
        }
    }

    /// <summary>Computer player 1's token, "p2".</summary>
    public class P1Mover : WaypointMover
    {
        public static bool move = true;
        public static bool p1firstmove = true;
        public float[] p1_current_p = new float[3];

        protected override int player { get { return 1; } }
        protected override bool moveflag { get { return move; } set { move = value; } }
        protected override bool firstflag { get { return p1firstmove; } set { p1firstmove = value; } }
        protected override float[] position_p { get { return p1_current_p; } }

        public void p1_current_pos_now()
        {
            pos_now();
        }
    }

    /// <summary>Computer player 2's token, "p3".</summary>
    public class P2Mover : WaypointMover
    {
        public static bool move = true;
        public static bool p2firstmove = true;
        public float[] p2_current_p = new float[3];

        protected override int player { get { return 2; } }
        protected override bool moveflag { get { return move; } set { move = value; } }
        protected override bool firstflag { get { return p2firstmove; } set { p2firstmove = value; } }
        protected override float[] position_p { get { return p2_current_p; } }

        public void p2_current_pos_now()
        {
            pos_now();
        }
    }

    /// <summary>Computer player 3's token, "p4".</summary>
    public class P3Mover : WaypointMover
    {
        public static bool move = true;
        public static bool p3firstmove = true;
        public float[] p3_current_p = new float[3];

        protected override int player { get { return 3; } }
        protected override bool moveflag { get { return move; } set { move = value; } }
        protected override bool firstflag { get { return p3firstmove; } set { p3firstmove = value; } }
        protected override float[] position_p { get { return p3_current_p; } }

        public void p3_current_pos_now()
        {
            pos_now();
        }
    }
}
