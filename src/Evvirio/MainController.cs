/*
 * Drives the main menu of a four-seat board game. It shows the saved totals, lets the user pick
 * one of eight avatar rotations and one of four house rotations, and hides the menu when a game
 * starts or continues. Each player pick writes four sprites into the avatarImg array of the
 * XMLDatabase found on "Main Camera" and copies them onto menu Images and scene SpriteRenderers.
 * Each house pick does the same with house_ID and also rewrites the persisted p1id..p4id values
 * and the four particle colours. Totals and seat ids live in PlayerPrefs behind static properties,
 * and GameStart applies the p9select and H5select defaults for any half the user left unpicked.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI; //ui 사용
using UnityEngine.SceneManagement; //씬관리자

namespace Evvirio
{
    /// <summary>
    /// The Inspector arrays must cover the fixed indices used below: eight PlayerIcon sprites and
    /// plyrIcon objects, four HouseIcon sprites and H_Icon objects, and four playerParticle objects
    /// each carrying a ParticleSystem.
    /// </summary>
    public class MainController : MonoBehaviour
    {
        /// <summary>
        /// Root of the menu UI. GameStart always hides it, while GameContinue hides it only when
        /// Quticheck is set.
        /// </summary>
        public GameObject Mainpanel;
        public GameObject Rulespanel;
        /// <summary>
        /// Source sprites for the player rotations. Index 7 is the highest read, so fewer than
        /// eight entries throws IndexOutOfRangeException in the selects that reach it.
        /// </summary>
        public Sprite[] PlayerIcon;
        public Sprite[] HouseIcon;
        /// <summary>
        /// Buttons for the four house choices. whitehouseall resets all four, then the chosen one
        /// is tinted grey.
        /// </summary>
        public GameObject[] H_Icon;
        /// <summary>
        /// Buttons for the choices p1select..p8select. whiteall touches indices 0..7, so all eight
        /// must exist.
        /// </summary>
        public GameObject[] plyrIcon;
        /// <summary>
        /// One particle per seat. The house selects colour index k to match the house id stored for
        /// seat k+1.
        /// </summary>
        public GameObject[] playerParticle;
        /// <summary>
        /// Shared store of the chosen sprites, looked up in Start. Every select writes into its
        /// arrays, so a select called before Start, or with no XMLDatabase on "Main Camera", throws
        /// NullReferenceException.
        /// </summary>
        private XMLDatabase dbimgcall;

        public Text UserName;
        public InputField IfUser;

        /// <summary>
        /// Filled by RefreshViewText from the PlayerPrefs totals.
        /// </summary>
        public Text m_totalmat;
        public Text m_totwin;
        public Text m_totloss;
        public Text m_totamount;

        /// <summary>
        /// Last chosen player rotation, 0..8, equal to the playerM case of selectedmethods that
        /// leads to it. Being static, it is shared by all instances and outlives this component.
        /// </summary>
        public static int player_method_no=0;
        /// <summary>
        /// Last chosen house rotation, 0..4, equal to the houseM case of selectedmethods that leads
        /// to it.
        /// </summary>
        public static int house_method_no=0;

        /// <summary>
        /// Stays true until p1select..p8select runs; while it is true, GameStart applies p9select.
        /// RefreshViewText sets it back to true.
        /// </summary>
        public bool sele_tr=true;
        /// <summary>
        /// Only H1select..H4select clear it; while it is true, GameStart applies H5select.
        /// </summary>
        public bool sele_house = true;

        /// <summary>
        /// Static flag read by GameContinue. Start clears it and GameStart sets it.
        /// </summary>
        public static bool Quticheck;

        void Start()
        {
            // Cleared on each start of this component, so a true left from an earlier menu visit
            // cannot make GameContinue hide the menu.
            Quticheck = false;
            // No game is marked as running until GameStart sets this flag back to true.
            MoveController.SetBool("gamecontinue", false);
            // GameObject.Find matches the exact object name, so renaming the camera leaves
            // dbimgcall null.
            dbimgcall = GameObject.Find("Main Camera").GetComponent<XMLDatabase>();

            // Invoke looks the method up by its name string, so renaming firtime without changing
            // this string silently skips initialisation and the first text refresh.
            Invoke("firtime", 0f);
            // The public bools can be changed in the Inspector, so both are forced to true here
            // regardless of serialized values.
            sele_tr = true;
            sele_house = true;
        }
        void Update()
        {
        }

        public void firtime()
        {
            // The "firsttime" flag reads false only until it is set below, so the stats and seat
            // ids are zeroed once and later starts keep the saved values.
            if (MoveController.GetBool("firsttime") == false)
            {
                MoveController.SetBool("firsttime", true);
                MoveController.SetBool("soundTest", true);  //SoundTest용
                Debug.Log("Initialize");
                // These writes store explicit zeros; a PlayerPrefs key that was never written
                // would also read as 0.
                Totalmat = 0;
                Totalwin = 0;
                Totalloss = 0;
                TotalAmount = 0;
                TotalHome = 0;
                // Seat ids start as the identity mapping 0, 1, 2, 3, the same layout that H1select
                // and H5select write.
                p1id = 0;
                p2id = 1;
                p3id = 2;
                p4id = 3;
            }
            // Runs on every start, not only the first, so the labels always show the stored
            // totals.
            RefreshViewText();
        }
        //방식설정
        public void selectedmethods(int playerM, int houseM)
        {
            // Cases 0..8 call p1select..p9select, the method whose player_method_no equals the
            // case, and any other value changes nothing. Passing the stored player_method_no and
            // house_method_no back in reapplies the last picks; for example, selectedmethods(3, 1)
            // runs p4select and then H2select.
            switch (playerM)
            {
                case 0:
                    p1select();
                    break;

                case 1:
                    p2select();
                    break;

                case 2:
                    p3select();
                    break;
                case 3:
                    p4select();
                    break;
                case 4:
                    p5select();
                    break;
                case 5:
                    p6select();
                    break;
                case 6:
                    p7select();
                    break;
                case 7:
                    p8select();
                    break;
                case 8:
                    p9select();
                    break;
            }
            // Cases 0..4 call H1select..H5select in the same way. An out-of-range houseM leaves
            // the previous house sprites and seat ids untouched.
            switch (houseM)
            {
                case 0:
                    H1select();
                    break;

                case 1:
                    H2select();
                    break;

                case 2:
                    H3select();
                    break;
                case 3:
                    H4select();
                    break;
                case 4:
                    H5select();
                    break;
            }
        }

        /// <summary>
        /// Each stat is saved under its key string, not the property name; this one uses
        /// "TotalMatch". Changing a key loses the value stored under the old one. A missing key
        /// reads as 0.
        /// </summary>
        public static int Totalmat    //Base match
        {
            get { return PlayerPrefs.GetInt("TotalMatch"); }
            set { PlayerPrefs.SetInt("TotalMatch", value); }
        }
        public static int Totalwin //Total win and lose
        {
            get { return PlayerPrefs.GetInt("Totalwin"); }
            set { PlayerPrefs.SetInt("Totalwin", value); }
        }
        public static int Totalloss
        {
            get { return PlayerPrefs.GetInt("Totalloss"); }
            set { PlayerPrefs.SetInt("Totalloss", value); }
        }
        /// <summary>
        /// RefreshViewText shows this value with a "$" prefix.
        /// </summary>
        public static int TotalAmount //money
        {
            get { return PlayerPrefs.GetInt("TotalAmount"); }
            set { PlayerPrefs.SetInt("TotalAmount", value); }
        }
        /// <summary>
        /// firtime resets this value, but RefreshViewText does not display it.
        /// </summary>
        public static int TotalHome
        {
            get { return PlayerPrefs.GetInt("TotalHome"); }
            set { PlayerPrefs.SetInt("TotalHome", value); }
        }

        /// <summary>
        /// p1id..p4id store, per seat, the index of the house sprite that seat received. Every
        /// house select keeps p(n)id equal to the HouseIcon index placed in house_ID[n-1].
        /// </summary>
        public static int p1id
        {
            get { return PlayerPrefs.GetInt("p1id"); }
            set { PlayerPrefs.SetInt("p1id", value); }
        }
        public static int p2id
        {
            get { return PlayerPrefs.GetInt("p2id"); }
            set { PlayerPrefs.SetInt("p2id", value); }
        }
        public static int p3id
        {
            get { return PlayerPrefs.GetInt("p3id"); }
            set { PlayerPrefs.SetInt("p3id", value); }
        }
        public static int p4id
        {
            get { return PlayerPrefs.GetInt("p4id"); }
            set { PlayerPrefs.SetInt("p4id", value); }
        }

        public void GameStart()
        {
            // Set here as well, so a later GameContinue in this scene hides the menu.
            Quticheck = true;
            Mainpanel.SetActive(false);
            MoveController.SetBool("gamecontinue", true);
            // Defaults are applied only to the half the user did not pick, so a chosen player
            // rotation survives even when the house was left at its default, and the reverse.
            if(sele_tr==true)
            p9select();
            if(sele_house==true)
            H5select();

            // Stops all four seat particles, so a burst started in the menu does not keep running
            // into the game.
            playerParticle[0].GetComponent<ParticleSystem>().Stop();
            playerParticle[1].GetComponent<ParticleSystem>().Stop();
            playerParticle[2].GetComponent<ParticleSystem>().Stop();
            playerParticle[3].GetComponent<ParticleSystem>().Stop();
        }

        public void GameContinue()
        {
            // Quticheck is set only when Load found a saved game; with none the menu stays.
            if (Quticheck)
            Mainpanel.SetActive(false);
        }
        //==========================================아이콘

      

        public void whiteall()
        {
            // Resets every player icon to white before a select tints its own, which leaves
            // exactly one icon highlighted.
            plyrIcon[0].GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            plyrIcon[1].GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            plyrIcon[2].GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            plyrIcon[3].GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            plyrIcon[4].GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            plyrIcon[5].GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            plyrIcon[6].GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            plyrIcon[7].GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        }

        /// <summary>
        /// Resets the four house icons to white; the calling select then tints its own icon grey.
        /// </summary>
        public void whitehouseall()
        {
            H_Icon[0].GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            H_Icon[1].GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            H_Icon[2].GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            H_Icon[3].GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        }

        public void p9select()
        {
            // Default rotation used by GameStart, filling seats with PlayerIcon 0, 6, 4 and 2.
            // Unlike p1select..p8select, it sets no icon tint, menu image, scene sprite or
            // sele_tr.
            dbimgcall.avatarImg[0] = PlayerIcon[0];
            dbimgcall.avatarImg[1] = PlayerIcon[6];
            dbimgcall.avatarImg[2] = PlayerIcon[4];
            dbimgcall.avatarImg[3] = PlayerIcon[2];

            player_method_no = 8;
        }

        /// <summary>
        /// Default house set used by GameStart. It fills house_ID, the p1id..p4id values and the
        /// particle colours as H1select does, but it does not update the menu images.
        /// </summary>
        public void H5select()
        {
            // Same sprite order and seat ids as H1select: house_ID[n] gets HouseIcon[n] and seat
            // n+1 gets id n.
            dbimgcall.house_ID[0] = HouseIcon[0];
            dbimgcall.house_ID[1] = HouseIcon[1];
            dbimgcall.house_ID[2] = HouseIcon[2];
            dbimgcall.house_ID[3] = HouseIcon[3];

            p1id = 0;
            p2id = 1;
            p3id = 2;
            p4id = 3;
            playerParticle[0].GetComponent<ParticleSystem>().startColor = new Color32(13,255,20,255);
            playerParticle[1].GetComponent<ParticleSystem>().startColor = new Color32(59,13,255,255);
            playerParticle[2].GetComponent<ParticleSystem>().startColor = new Color32(255,13,13,255);
            playerParticle[3].GetComponent<ParticleSystem>().startColor = new Color32(255,208,13,255);

            house_method_no = 4;
        }

        public void p1select()
        {
            // p1select..p8select share this shape: tint icon N-1, fill avatarImg in that select's
            // order, copy it to the menu and scene, then record the choice.
            whiteall();
            plyrIcon[0].GetComponent<Image>().color = new Color32(21, 221, 39, 255);

            // Rotation 0 gives the seats PlayerIcon 0, 1, 2, 3 in order.
            dbimgcall.avatarImg[0] = PlayerIcon[0];
            dbimgcall.avatarImg[1] = PlayerIcon[1];
            dbimgcall.avatarImg[2] = PlayerIcon[2];
            dbimgcall.avatarImg[3] = PlayerIcon[3];

            // The menu images sit one step off the scene objects: UserImg and scene "p1" show
            // avatarImg[0], while "p1Img" and scene "p2" show avatarImg[1], and so on.
            // GameObject.Find returns only active objects, so these objects must be active when a
            // select runs.
            GameObject.Find("UserImg").GetComponent<Image>().sprite = dbimgcall.avatarImg[0];
            GameObject.Find("p1Img").GetComponent<Image>().sprite = dbimgcall.avatarImg[1];
            GameObject.Find("p2Img").GetComponent<Image>().sprite = dbimgcall.avatarImg[2];
            GameObject.Find("p3Img").GetComponent<Image>().sprite = dbimgcall.avatarImg[3];

            GameObject.Find("p1").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[0];
            GameObject.Find("p2").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[1];
            GameObject.Find("p3").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[2];
            GameObject.Find("p4").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[3];

            // This value equals the selectedmethods case that calls this method. Clearing sele_tr
            // stops GameStart from replacing the pick with p9select.
            player_method_no = 0;
            sele_tr = false;
        }

        public void p2select()
        {
            whiteall();
            plyrIcon[1].GetComponent<Image>().color = new Color32(21, 221, 39, 255);

            // The icons shift by one, so the seats get PlayerIcon 1, 2, 3, 4.
            dbimgcall.avatarImg[0] = PlayerIcon[1];
            dbimgcall.avatarImg[1] = PlayerIcon[2];
            dbimgcall.avatarImg[2] = PlayerIcon[3];
            dbimgcall.avatarImg[3] = PlayerIcon[4];

            GameObject.Find("UserImg").GetComponent<Image>().sprite = dbimgcall.avatarImg[0];
            GameObject.Find("p1Img").GetComponent<Image>().sprite = dbimgcall.avatarImg[1];
            GameObject.Find("p2Img").GetComponent<Image>().sprite = dbimgcall.avatarImg[2];
            GameObject.Find("p3Img").GetComponent<Image>().sprite = dbimgcall.avatarImg[3];

            GameObject.Find("p1").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[0];
            GameObject.Find("p2").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[1];
            GameObject.Find("p3").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[2];
            GameObject.Find("p4").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[3];

            player_method_no = 1;
            sele_tr = false;
        }

        public void p3select()
        {
            whiteall();
            plyrIcon[2].GetComponent<Image>().color = new Color32(21, 221, 39, 255);

            dbimgcall.avatarImg[0] = PlayerIcon[2];
            dbimgcall.avatarImg[1] = PlayerIcon[3];
            dbimgcall.avatarImg[2] = PlayerIcon[4];
            dbimgcall.avatarImg[3] = PlayerIcon[5];

            GameObject.Find("UserImg").GetComponent<Image>().sprite = dbimgcall.avatarImg[0];
            GameObject.Find("p1Img").GetComponent<Image>().sprite = dbimgcall.avatarImg[1];
            GameObject.Find("p2Img").GetComponent<Image>().sprite = dbimgcall.avatarImg[2];
            GameObject.Find("p3Img").GetComponent<Image>().sprite = dbimgcall.avatarImg[3];

            GameObject.Find("p1").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[0];
            GameObject.Find("p2").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[1];
            GameObject.Find("p3").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[2];
            GameObject.Find("p4").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[3];

            player_method_no = 2;
            sele_tr = false;
        }

        public void p4select()
        {
            whiteall();
            plyrIcon[3].GetComponent<Image>().color = new Color32(21, 221, 39, 255);

            dbimgcall.avatarImg[0] = PlayerIcon[3];
            dbimgcall.avatarImg[1] = PlayerIcon[4];
            dbimgcall.avatarImg[2] = PlayerIcon[5];
            dbimgcall.avatarImg[3] = PlayerIcon[6];

            GameObject.Find("UserImg").GetComponent<Image>().sprite = dbimgcall.avatarImg[0];
            GameObject.Find("p1Img").GetComponent<Image>().sprite = dbimgcall.avatarImg[1];
            GameObject.Find("p2Img").GetComponent<Image>().sprite = dbimgcall.avatarImg[2];
            GameObject.Find("p3Img").GetComponent<Image>().sprite = dbimgcall.avatarImg[3];

            GameObject.Find("p1").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[0];
            GameObject.Find("p2").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[1];
            GameObject.Find("p3").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[2];
            GameObject.Find("p4").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[3];

            player_method_no = 3;
            sele_tr = false;
        }

        public void p5select()
        {
            whiteall();
            plyrIcon[4].GetComponent<Image>().color = new Color32(21, 221, 39, 255);

            dbimgcall.avatarImg[0] = PlayerIcon[4];
            dbimgcall.avatarImg[1] = PlayerIcon[5];
            dbimgcall.avatarImg[2] = PlayerIcon[6];
            dbimgcall.avatarImg[3] = PlayerIcon[7];

            GameObject.Find("UserImg").GetComponent<Image>().sprite = dbimgcall.avatarImg[0];
            GameObject.Find("p1Img").GetComponent<Image>().sprite = dbimgcall.avatarImg[1];
            GameObject.Find("p2Img").GetComponent<Image>().sprite = dbimgcall.avatarImg[2];
            GameObject.Find("p3Img").GetComponent<Image>().sprite = dbimgcall.avatarImg[3];

            GameObject.Find("p1").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[0];
            GameObject.Find("p2").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[1];
            GameObject.Find("p3").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[2];
            GameObject.Find("p4").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[3];
            
            player_method_no = 4;
            sele_tr = false;
        }

        public void p6select()
        {
            whiteall();
            plyrIcon[5].GetComponent<Image>().color = new Color32(21, 221, 39, 255);

            // The order wraps past the end of the array: 5, 6, 7, then 0.
            dbimgcall.avatarImg[0] = PlayerIcon[5];
            dbimgcall.avatarImg[1] = PlayerIcon[6];
            dbimgcall.avatarImg[2] = PlayerIcon[7];
            dbimgcall.avatarImg[3] = PlayerIcon[0];

            GameObject.Find("UserImg").GetComponent<Image>().sprite = dbimgcall.avatarImg[0];
            GameObject.Find("p1Img").GetComponent<Image>().sprite = dbimgcall.avatarImg[1];
            GameObject.Find("p2Img").GetComponent<Image>().sprite = dbimgcall.avatarImg[2];
            GameObject.Find("p3Img").GetComponent<Image>().sprite = dbimgcall.avatarImg[3];

            GameObject.Find("p1").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[0];
            GameObject.Find("p2").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[1];
            GameObject.Find("p3").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[2];
            GameObject.Find("p4").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[3];
            
            player_method_no = 5;
            sele_tr = false;
        }

        public void p7select()
        {
            whiteall();
            plyrIcon[6].GetComponent<Image>().color = new Color32(21, 221, 39, 255);

            // Not a plain shift: the seats get PlayerIcon 6, 7, 1, 0.
            dbimgcall.avatarImg[0] = PlayerIcon[6];
            dbimgcall.avatarImg[1] = PlayerIcon[7];
            dbimgcall.avatarImg[2] = PlayerIcon[1];
            dbimgcall.avatarImg[3] = PlayerIcon[0];

            GameObject.Find("UserImg").GetComponent<Image>().sprite = dbimgcall.avatarImg[0];
            GameObject.Find("p1Img").GetComponent<Image>().sprite = dbimgcall.avatarImg[1];
            GameObject.Find("p2Img").GetComponent<Image>().sprite = dbimgcall.avatarImg[2];
            GameObject.Find("p3Img").GetComponent<Image>().sprite = dbimgcall.avatarImg[3];

            GameObject.Find("p1").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[0];
            GameObject.Find("p2").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[1];
            GameObject.Find("p3").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[2];
            GameObject.Find("p4").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[3];
            
            player_method_no = 6;
            sele_tr = false;
        }

        public void p8select()
        {
            whiteall();
            plyrIcon[7].GetComponent<Image>().color = new Color32(21, 221, 39, 255);

            // The seats get PlayerIcon 7, 2, 4, 6.
            dbimgcall.avatarImg[0] = PlayerIcon[7];
            dbimgcall.avatarImg[1] = PlayerIcon[2];
            dbimgcall.avatarImg[2] = PlayerIcon[4];
            dbimgcall.avatarImg[3] = PlayerIcon[6];

            GameObject.Find("UserImg").GetComponent<Image>().sprite = dbimgcall.avatarImg[0];
            GameObject.Find("p1Img").GetComponent<Image>().sprite = dbimgcall.avatarImg[1];
            GameObject.Find("p2Img").GetComponent<Image>().sprite = dbimgcall.avatarImg[2];
            GameObject.Find("p3Img").GetComponent<Image>().sprite = dbimgcall.avatarImg[3];

            GameObject.Find("p1").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[0];
            GameObject.Find("p2").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[1];
            GameObject.Find("p3").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[2];
            GameObject.Find("p4").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[3];

            player_method_no = 7;
            sele_tr = false;
        }

        public void H1select()
        {
            // The house selects share this shape: tint one H_Icon, fill house_ID, copy it to the
            // menu images, set matching seat ids and particle colours, then record the choice.
            whitehouseall();
            // The chosen house icon is darkened to grey, while the other three stay white from
            // whitehouseall.
            H_Icon[0].GetComponent<Image>().color = new Color32(96, 96, 96, 255);

            // Identity layout: house_ID[n] gets HouseIcon[n].
            dbimgcall.house_ID[0] = HouseIcon[0];
            dbimgcall.house_ID[1] = HouseIcon[1];
            dbimgcall.house_ID[2] = HouseIcon[2];
            dbimgcall.house_ID[3] = HouseIcon[3];

            GameObject.Find("ks_h_img").GetComponent<Image>().sprite = dbimgcall.house_ID[0];
            GameObject.Find("p1house").GetComponent<Image>().sprite = dbimgcall.house_ID[1];
            GameObject.Find("p2house").GetComponent<Image>().sprite = dbimgcall.house_ID[2];
            GameObject.Find("p3house").GetComponent<Image>().sprite = dbimgcall.house_ID[3];

            p1id = 0;
            p2id = 1;
            p3id = 2;
            p4id = 3;
            // The four colours belong to house indices 0..3 in this order. The other house selects
            // move each colour to the particle whose seat id matches that index.
            playerParticle[0].GetComponent<ParticleSystem>().startColor = new Color32(13,255,20,255);
            playerParticle[1].GetComponent<ParticleSystem>().startColor = new Color32(59,13,255,255);
            playerParticle[2].GetComponent<ParticleSystem>().startColor = new Color32(255,13,13,255);
            playerParticle[3].GetComponent<ParticleSystem>().startColor = new Color32(255,208,13,255);



            // This value equals the selectedmethods case that calls this method. Clearing
            // sele_house stops GameStart from applying H5select.
            house_method_no = 0;
            sele_house = false;
        }

        public void H2select()
        {
            whitehouseall();
            H_Icon[1].GetComponent<Image>().color = new Color32(96, 96, 96, 255);

            // Every seat moves one house along: house_ID gets HouseIcon 1, 2, 3, 0, and the seat
            // ids below match.
            dbimgcall.house_ID[0] = HouseIcon[1];
            dbimgcall.house_ID[1] = HouseIcon[2];
            dbimgcall.house_ID[2] = HouseIcon[3];
            dbimgcall.house_ID[3] = HouseIcon[0];

            GameObject.Find("ks_h_img").GetComponent<Image>().sprite = dbimgcall.house_ID[0];
            GameObject.Find("p1house").GetComponent<Image>().sprite = dbimgcall.house_ID[1];
            GameObject.Find("p2house").GetComponent<Image>().sprite = dbimgcall.house_ID[2];
            GameObject.Find("p3house").GetComponent<Image>().sprite = dbimgcall.house_ID[3];

            p1id = 1;
            p2id = 2;
            p3id = 3;
            p4id = 0;

            // Example: p4id is 0, so particle 3 gets the house-0 colour that H1select gives
            // particle 0. Since p1id is 1, particle 0 gets the house-1 colour.
            playerParticle[3].GetComponent<ParticleSystem>().startColor = new Color32(13,255,20,255);
            playerParticle[0].GetComponent<ParticleSystem>().startColor = new Color32(59,13,255,255);
            playerParticle[1].GetComponent<ParticleSystem>().startColor = new Color32(255,13,13,255);
            playerParticle[2].GetComponent<ParticleSystem>().startColor = new Color32(255,208,13,255);

            house_method_no = 1;
            sele_house = false;
        }

        public void H3select()
        {
            whitehouseall();
            H_Icon[2].GetComponent<Image>().color = new Color32(96, 96, 96, 255);

            // The first and third seats swap houses: house_ID and p1id..p4id both run 2, 1, 0, 3.
            dbimgcall.house_ID[0] = HouseIcon[2];
            dbimgcall.house_ID[1] = HouseIcon[1];
            dbimgcall.house_ID[2] = HouseIcon[0];
            dbimgcall.house_ID[3] = HouseIcon[3];

            GameObject.Find("ks_h_img").GetComponent<Image>().sprite = dbimgcall.house_ID[0];
            GameObject.Find("p1house").GetComponent<Image>().sprite = dbimgcall.house_ID[1];
            GameObject.Find("p2house").GetComponent<Image>().sprite = dbimgcall.house_ID[2];
            GameObject.Find("p3house").GetComponent<Image>().sprite = dbimgcall.house_ID[3];

            p1id = 2;
            p2id = 1;
            p3id = 0;
            p4id = 3;

            // Particle 2 takes the house-0 colour because p3id is 0, and particle 0 takes the
            // house-2 colour because p1id is 2.
            playerParticle[2].GetComponent<ParticleSystem>().startColor = new Color32(13,255,20,255);
            playerParticle[1].GetComponent<ParticleSystem>().startColor = new Color32(59,13,255,255);
            playerParticle[0].GetComponent<ParticleSystem>().startColor = new Color32(255,13,13,255);
            playerParticle[3].GetComponent<ParticleSystem>().startColor = new Color32(255,208,13,255);

            house_method_no = 2;
            sele_house = false;
        }

        public void H4select()
        {
            whitehouseall();
            H_Icon[3].GetComponent<Image>().color = new Color32(96, 96, 96, 255);

            // house_ID and the seat ids both run 3, 0, 2, 1.
            dbimgcall.house_ID[0] = HouseIcon[3];
            dbimgcall.house_ID[1] = HouseIcon[0];
            dbimgcall.house_ID[2] = HouseIcon[2];
            dbimgcall.house_ID[3] = HouseIcon[1];

            GameObject.Find("ks_h_img").GetComponent<Image>().sprite = dbimgcall.house_ID[0];
            GameObject.Find("p1house").GetComponent<Image>().sprite = dbimgcall.house_ID[1];
            GameObject.Find("p2house").GetComponent<Image>().sprite = dbimgcall.house_ID[2];
            GameObject.Find("p3house").GetComponent<Image>().sprite = dbimgcall.house_ID[3];

            p1id = 3;
            p2id = 0;
            p3id = 2;
            p4id = 1;

            // Particle 0 takes the house-3 colour because p1id is 3, and particle 1 takes the
            // house-0 colour because p2id is 0.
            playerParticle[1].GetComponent<ParticleSystem>().startColor = new Color32(13,255,20,255);
            playerParticle[3].GetComponent<ParticleSystem>().startColor = new Color32(59,13,255,255);
            playerParticle[2].GetComponent<ParticleSystem>().startColor = new Color32(255,13,13,255);
            playerParticle[0].GetComponent<ParticleSystem>().startColor = new Color32(255,208,13,255);

            house_method_no = 3;
            sele_house = false;
        }

        //==============================//출력

        public void UsernameTextEdit()
        {
            // Only an exactly empty field falls back to the default name; input made only of
            // spaces is kept as typed. Either way, the label and MoveController.username receive
            // the same value.
            if (IfUser.text.Equals(string.Empty))
            {
                UserName.text = "Business Man";
                MoveController.username = "Business Man";
            }
            else
            {
                UserName.text = string.Empty + IfUser.text;
                MoveController.username = IfUser.text;
            }
        }

        public void UpdatedUsername()
        {
            // Shows the name held in MoveController.username without reading the input field.
            UserName.text = string.Empty + MoveController.username;
        }

        public void RefreshViewText()   //가동초기형성
        {
            // Each property reads PlayerPrefs on access, so the labels show whatever was last
            // stored.
            m_totalmat.text = string.Empty + Totalmat;
            m_totwin.text = string.Empty + Totalwin;
            m_totloss.text = string.Empty + Totalloss;
            m_totamount.text = "$" + TotalAmount;

            // Re-arms the default player rotation: GameStart applies p9select unless a
            // p1select..p8select runs after this call. sele_house is not reset here.
            sele_tr = true;
        }

        //==========================================규칙

        public void Rulesopen()
        {
            // Toggled independently of Mainpanel, so the rules can show over the menu.
            Rulespanel.SetActive(true);
        }

        public void Rulesclose()
        {
            Rulespanel.SetActive(false);
        }
        public void CallEffect(int callnum)
        {
            // Only 0..3 start an effect, one per playerParticle entry; any other number does
            // nothing.
            switch (callnum)
            {
                case 0:
                    StartCoroutine(EffectShowAndHide(0));
                    break;
                case 1:
                    StartCoroutine(EffectShowAndHide(1));
                    break;
                case 2:
                    StartCoroutine(EffectShowAndHide(2));
                    break;
                case 3:
                    StartCoroutine(EffectShowAndHide(3));
                    break;
            }
        }
        IEnumerator EffectShowAndHide(int number)
        {
            // Plays one seat's particle, waits, then stops all four. If a second call starts
            // within the wait, the first coroutine's stop also cuts the second burst short.
            switch (number)
            {
                case 0:
                    playerParticle[0].GetComponent<ParticleSystem>().Play();
                    break;
                case 1:
                    playerParticle[1].GetComponent<ParticleSystem>().Play();
                    break;
                case 2:
                    playerParticle[2].GetComponent<ParticleSystem>().Play();
                    break;
                case 3:
                    playerParticle[3].GetComponent<ParticleSystem>().Play();
                    break;
            }

            // WaitForSeconds counts scaled time, so while Time.timeScale is 0 the stop below is
            // postponed until time resumes.
            yield return new WaitForSeconds(0.75f);
            // Stops every seat's particle, not only the one this coroutine played.
            playerParticle[0].GetComponent<ParticleSystem>().Stop();
            playerParticle[1].GetComponent<ParticleSystem>().Stop();
            playerParticle[2].GetComponent<ParticleSystem>().Stop();
            playerParticle[3].GetComponent<ParticleSystem>().Stop();
        }
    }
}
