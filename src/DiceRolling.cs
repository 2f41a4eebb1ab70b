/*
 * Animates and resolves the die roll. On the local player's turn, a touch that starts on a physics
 * hit and then ends flicks the die's Rigidbody2D in the swipe direction, picks a value from 0 to
 * 5, sends it through SendingProcess and starts a two-second sprite cycle. Setting the static
 * rollstart starts a roll in a random direction instead, with no touch and nothing sent. When the
 * cycle ends, user_dic_roll_out or other_dic_roll_out, chosen by othermove, shows the final face,
 * sets numbermove to the value plus 1 and sets the move flag of the matching Mover0 to Mover3.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiceRolling : MonoBehaviour
{
    /// <summary>
    /// move_true lets Update push the die; move_stop, set when the animation ends, freezes it and
    /// resets the push counter.
    /// </summary>
    public static bool move_true = false;
    public static bool move_stop = false;
    /// <summary>
    /// Set by DieImage_Click and cleared when the animation ends, so each roll's result is
    /// dispatched once.
    /// </summary>
    public static bool gamestart = true;

    public static bool rollstart = false;
    private Vector2 firstPressPos;
    private Vector2 secondPressPos;
    private Vector2 currentSwipe;
    /// <summary>
    /// Counts the frames the die has been pushed in the current flick.
    /// </summary>
    private int count=0;
    // Use this for initialization
    void Start()
    {
        Init();
        hitme = false;
        gamefinish = true;
        rollnow = true;
        sendp = GameObject.Find("controllNet").GetComponent<SendingProcess>();
        audiopLy = GameObject.Find("soundManage").GetComponent<AudioManager>();
        sendroll = true;
    }
    public Sprite[] Dice;
    public static bool gamefinish = true;
    private bool _isRolling = false;
    private float _totalTime = 0f;
    private float _intervalTime = 0f;
    private int _curDie = 0;
    private bool _dieRolled;
	public Rigidbody2D rigidbody;

    /// <summary>
    /// numbermove is the step count from the last roll, 1 to 6 for faces 0 to 5. A nonzero
    /// othermove sends the next finished roll to other_dic_roll_out and is reset to 0 there.
    /// </summary>
    public static int numbermove = 0, othermove = 0;
    public static int dicev = 2;
    /// <summary>
    /// Cleared when a local value is sent and set again in user_dic_roll_out, so one value is sent
    /// per local roll.
    /// </summary>
    public static bool sendroll = true;
    /// <summary>
    /// Cleared once a touch roll starts, which blocks further touch rolls until it is set back.
    /// </summary>
    public static bool rollnow = true;
    public bool hitme = false;
    public int rollspeed = 0;
    public SendingProcess sendp;
    Image die1;
    public static AudioManager audiopLy;
    public static float rolltime = 2;
    public float movespeed = 150;
    /// <summary>
    /// Resets the roll timers and shows face 0. It needs a scene object named "Dice" with a
    /// SpriteRenderer.
    /// </summary>
    void Init()
    {
        _totalTime = 0;
        _intervalTime = 0;
        _curDie = 0;
        _dieRolled = false;
        die = GameObject.Find("Dice").GetComponent<SpriteRenderer>();
        die.sprite = Dice[_curDie];
        rollstart = false;
    }
    SpriteRenderer die;

    void Update()
    {
        // Touch is read only while the local seat holds the turn and rollnow is set.
        if (StartGame.playerid == RecevingProcess.whohaveturnID && rollnow)
        {
            if (Input.touchCount > 0)
            {
                Touch touch = Input.touches[0];
                // Handle finger movements based on touch phase.
                if (touch.phase == TouchPhase.Began)
                {
                    RaycastHit hit;
                    Ray ray = Camera.main.ScreenPointToRay(touch.position);
                    // The touch counts only if the 3D ray hits an object with a Rigidbody. The
                    // press position is stored either way as the swipe start.
                    if (Physics.Raycast(ray, out hit) && hit.rigidbody != null)
                    {
                        hitme = true;
                        Debug.Log("yeah hit me");
                        rolltime = 2;
                    }
                    firstPressPos = new Vector2(touch.position.x, touch.position.y);
                }



                if (touch.phase == TouchPhase.Ended)
                {
                    // A release after such a hit rolls the die, aimed along the normalized vector
                    // from press to release.
                    if (hitme)
                    {
                        hitme = false;
                        rollnow = false;
                        audiopLy.dice_sound();
                        secondPressPos = new Vector2(touch.position.x, touch.position.y);
                        currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
                        currentSwipe.Normalize();
                        cur_dir = currentSwipe;
                        move_true = true;
                        move_stop = false;
                        if (sendroll)
                        {
                            sendroll = false;
                            // Random.Range with int arguments excludes the upper bound, so the
                            // value is 0 to 5.
                            dicev = Random.Range(0, 6);
                            if (StartGame.playerid == 0)
                            { sendp.SendDiceRoll(0, dicev); }
                            else if (StartGame.playerid == 1)
                            { sendp.SendDiceRoll(1, dicev); }
                            else if (StartGame.playerid == 2)
                            { sendp.SendDiceRoll(2, dicev); }
                            else if (StartGame.playerid == 3)
                            { sendp.SendDiceRoll(3, dicev); }
                        }
                        DieImage_Click();
                    }
                }
            }
        }
        // This path picks no value and sends nothing. The outcome comes from the dispatch at the
        // end of the animation.
        if (rollstart)
        {
            rollstart = false;
            audiopLy.dice_sound();
            Debug.Log("player Turn da");
            currentSwipe = new Vector2(Random.Range(-5f, 5f), Random.Range(-5f, 5f));
            currentSwipe.Normalize();
            cur_dir = currentSwipe;
            move_true = true;
            move_stop = false;
            DieImage_Click();
        }



        if (_isRolling)
        {
            _intervalTime += Time.deltaTime;
            _totalTime += Time.deltaTime;
            // Every 0.04 seconds a random sprite from index 0 to 10 is shown, so Dice needs at
            // least 11 sprites. Subtracting 0.04 rather than zeroing keeps the pace steady when
            // frames run long.
            if (_intervalTime >= 0.04f)
            {
                _curDie = Random.Range(0, 11);
                die.sprite = Dice[_curDie];
                _intervalTime -= 0.04f;
            }

            // After two seconds of rolling, the animation stops and the die is frozen.
            if (_totalTime >= 2f)
            {
                _isRolling = false;
                _dieRolled = true;
                //Check Dic value to move

                move_stop = true;

                if (gamestart)
                {
                    gamestart = false;
                    // An othermove of 0 uses the locally picked dicev; any other value uses the
                    // received dicenumber.
                    if (othermove == 0)
                    {

                        user_dic_roll_out();
                    }
                    else
                    {
                        othermove = 0;
                        other_dic_roll_out();
                    }
                    XMLNetDB.dicevalue = _curDie;
                    Debug.Log("cur" + _curDie);
                }
            }
        }
        else
        {
            // While idle, the timers stay at zero so the next roll gets a full two-second cycle.
            _dieRolled = false;
            _totalTime = 0f;
            _intervalTime = 0f;
        }
        // Force is applied for the first 35 frames, and velocity is damped each frame so the die
        // slides only a short way.
        if (move_true)
        {
            if (count < 35)
            {
				rigidbody.isKinematic = false;
				rigidbody.AddForce(cur_dir * (50f + rollspeed));
				rigidbody.velocity *= 0.025f;
            }
            count++;
        }
        // move_stop stays set afterwards, so the die is re-frozen each frame until a new roll
        // clears it.
        if (move_stop)
        {
            move_true = false;
			rigidbody.isKinematic = true;
            count = 0;
        }

    }
    public static Vector2 cur_dir;

    /// <summary>
    /// Shows face dicev and moves the local seat's token. For example, dicev 3 shows the fourth
    /// sprite and sets numbermove to 4.
    /// </summary>
    public void user_dic_roll_out()
    {
        _curDie = dicev;
        die.sprite = Dice[_curDie];
        XMLNetDB.dicevalue = _curDie;
        numbermove = _curDie + 1;
        if (StartGame.playerid == 0)
        {


            Mover0.move = true;

        }
        else if(StartGame.playerid == 1)
        {

            Mover1.move = true;
            
        }
        else if(StartGame.playerid == 2)
        {


            Mover2.move = true;
           
        }
        else if(StartGame.playerid == 3)
        {

           Mover3.move = true;
           
        }
        sendroll = true;
    }

    /// <summary>
    /// Works like user_dic_roll_out but uses the received value and the seat in whohaveturnID;
    /// sendroll is left unchanged.
    /// </summary>
    public void other_dic_roll_out()
    {
        _curDie = RecevingProcess.dicenumber;
        die.sprite = Dice[RecevingProcess.dicenumber];
        XMLNetDB.dicevalue = RecevingProcess.dicenumber;
        numbermove = RecevingProcess.dicenumber + 1;
        if (RecevingProcess.whohaveturnID == 0)
        {


            Mover0.move = true;

        }
        else if (RecevingProcess.whohaveturnID == 1)
        {

            Mover1.move = true;

        }
        else if (RecevingProcess.whohaveturnID == 2)
        {


            Mover2.move = true;

        }
        else if (RecevingProcess.whohaveturnID == 3)
        {

            Mover3.move = true;

        }
    }


    /// <summary>
    /// Starts the animation unless one has just finished. Setting gamestart lets the end of the
    /// animation dispatch the result once.
    /// </summary>
    public void DieImage_Click()
    {
        if (!_dieRolled)
        {
            _isRolling = true;
            gamestart = true;
            

        }
    }

}
