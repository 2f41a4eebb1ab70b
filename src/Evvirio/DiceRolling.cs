/*
 * Rolls the die for the current turn and pushes a 2D physics die in a chosen direction. On the
 * user's turn (P1), a touch that starts on an object the raycast hits with a rigidbody sets the
 * direction from start to end when the touch is released. On turns P2 to P4, a random direction is
 * used once for each time rollstart is true. Either way DieImage_Click starts 2 s of face cycling.
 * The final face from 0 to 5 is stored in XMLDatabase.dicevalue and passed to
 * MoveController.MoveNow. Update also watches livep2 to livep4 and calls Buy.UserWin once when all
 * three are set.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Evvirio
{
    public class DiceRolling : MonoBehaviour
    {
        /// <summary>
        /// Screen positions at touch start and end. currentSwipe is their normalised difference.
        /// </summary>
        private Vector2 firstPressPos;
        private Vector2 secondPressPos;
        private Vector2 currentSwipe;

        public float movespeed = 150;
       
        /// <summary>
        /// Frames counted since the push started. Force is applied only while it is below 35.
        /// </summary>
        private int count = 0;

        public Sprite[] Dice;

        /// <summary>
        /// _isRolling marks the 2 s of face cycling. _totalTime and _intervalTime time it, and
        /// _curDie is the face shown.
        /// </summary>
        private bool _isRolling = false;
        private float _totalTime = 0f;
        private float _intervalTime = 0f;
        private int _curDie = 0;

        public bool hitme = false;

        /// <summary>
        /// Added to the base force of 50 each pushed frame.
        /// </summary>
        public int rollspeed =0;
        Image die1;



        SpriteRenderer die;
        bool _dieRolled = false;



        public Rigidbody2D rigidbody;
        /// <summary>
        /// move_stop ends the push, gamestart makes the final result apply only once, and rollstart
        /// allows one automatic roll.
        /// </summary>
        public static bool move_stop;
        public static bool gamestart;
        public static bool rollstart;
        public static bool  gamefinish;
        AudioManager audioplay;

        /// <summary>
        /// Set when a roll starts and cleared by move_stop. While it is true, Update pushes the
        /// die.
        /// </summary>
        public static bool move_true = false;
        public Buy winbuy;
        // Use this for initialization
        void Start()
        {
            Init();
            hitme = false;
            audioplay = GameObject.Find("soundManage").GetComponent<AudioManager>();
            winbuy = GameObject.Find("MainController").GetComponent<Buy>();
            gamefinish = true;
        }
        /// <summary>
        /// Resets the roll timers, shows face 0 and allows the next automatic roll.
        /// </summary>
        void Init()
        {
            _totalTime = 0f;
            _intervalTime = 0f;
            _curDie = 0;
            _dieRolled = false;
            die = GameObject.Find("Dice").GetComponent<SpriteRenderer>();
            die.sprite = Dice[_curDie];
            rollstart = true;
        }

        public static Vector2 cur_dir;
        void Update()
        {
            // gamefinish is a one-shot latch, so UserWin runs only once even though this check
            // repeats every frame.
            if (MyTotalAmount.livep2 && MyTotalAmount.livep3 && MyTotalAmount.livep4 && gamefinish)
            {
                gamefinish = false;
                winbuy.UserWin();
            }

            // The touch is read each frame, so no phase is missed; nothing here runs while the
            // pause holds time at zero.
            if (MoveController.GetBool("gamecontinue") && Time.timeScale > 0)
            {
                if (MoveController.GetBool("P1"))
                {
                    if (Input.touchCount > 0)
                    {
                        Touch touch = Input.touches[0];
                        if (touch.phase == TouchPhase.Began)
                        {
                            RaycastHit hit;
                            Ray ray = Camera.main.ScreenPointToRay(touch.position);
                            if (Physics.Raycast(ray, out hit))
                            {
                                if (hit.rigidbody != null)
                                {
                                    hitme = true;
                                }
                            }

                            firstPressPos = new Vector2(touch.position.x, touch.position.y);
                        }
                        if (touch.phase == TouchPhase.Ended)
                        {
                            if (hitme)
                            {
                                audioplay.dice_sound();
                                secondPressPos = new Vector2(touch.position.x, touch.position.y);

                                currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);

                                currentSwipe.Normalize();
                                cur_dir = currentSwipe;
                                move_true = true;
                                move_stop = false;
                                DieImage_Click();
                                hitme = false;
                            }
                        }
                    }
                }
                else
                  if (MoveController.GetBool("P2") || MoveController.GetBool("P3") || MoveController.GetBool("P4"))
                {
                    // rollstart is cleared here and set only by Init in this class, so an
                    // automatic seat rolls once until something sets rollstart again.
                    if (rollstart)
                    {
                        audioplay.dice_sound();
                        rollstart = false;
                        Debug.Log("player Turn da");
                        currentSwipe = new Vector2(Random.Range(-5f, 5f), Random.Range(-5f, 5f));

                        currentSwipe.Normalize();
                        cur_dir = currentSwipe;
                        move_true = true;
                        move_stop = false;
                        DieImage_Click();

                    }
                }
                // Dice

                if (_isRolling)
                {
                    _intervalTime += Time.deltaTime;
                    _totalTime += Time.deltaTime;

                    // About every 0.04 s a random face from 0 to 10 is shown, so Dice needs at
                    // least 11 sprites. Subtracting 0.04 instead of zeroing keeps the leftover
                    // time, so the pace does not drift.
                    if (_intervalTime >= 0.04f)
                    {
                        _curDie = Random.Range(0, 11);
                        die.sprite = Dice[_curDie];
                        _intervalTime -= 0.04f;
                    }

                    // After 2 s the cycling stops. user_dic_roll_out then replaces the shown face
                    // with one from 0 to 5, and that value is what the move uses.
                    if (_totalTime >= 2f)
                    {
                        _isRolling = false;
                        _dieRolled = true;
                        move_stop = true;

                        if (gamestart)
                        {
                            gamestart = false;
                            user_dic_roll_out();
                            XMLDatabase.dicevalue = _curDie;
                            Debug.Log("cur" + _curDie);
                            MoveController.MoveNow(_curDie);
                        }
                    }
                }
                else
                {
                    // While no roll runs, the timers stay at zero and _dieRolled is cleared, which
                    // lets DieImage_Click start the next roll.
                    _dieRolled = false;
                    _totalTime = 0;
                    _intervalTime = 0;
                }

                //// dice
                if (move_true)
                {
                    // Force is applied for the first 35 frames only. Multiplying velocity by
                    // 0.025 each frame keeps the die from sliding far, and count is reset when
                    // move_stop ends the roll.
                    if (count < 35)
                    {
                        rigidbody.isKinematic = false;
                        rigidbody.AddForce(cur_dir * (50f + rollspeed));
                        rigidbody.velocity *= 0.025f;
                    }
                    count++;
                }

                // Makes the die kinematic so it stops, and resets count for the next push.
                if (move_stop)
                {
                    move_true = false;
                    rigidbody.isKinematic = true;
                    count = 0;
                }
            }
        }

        /// <summary>
        /// Random.Range with integers excludes the upper bound, so the final face is 0 to 5.
        /// </summary>
        public void user_dic_roll_out()
        {
            _curDie = Random.Range(0, 6);
            die.sprite = Dice[_curDie];
        }

        public void DieImage_Click()
        {
            // A roll cannot start while _dieRolled is set. It is cleared on the next frame after
            // rolling stops.
            if (!_dieRolled)
            {
                _isRolling = true;
                gamestart = true;
            }
        }
    }
}
