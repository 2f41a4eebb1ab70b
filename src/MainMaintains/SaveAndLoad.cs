/*
 * Saves and restores a game in progress as one binary file in the persistent data path. Save
 * gathers static state from MyTotalAmount, MoveController, the four movers, MainController and Buy
 * into a PlayerDataInfo object. Load reads that object back and pushes the values into those
 * classes, then calls their refresh methods in a fixed order. SaveDataBinder limits which types
 * the file may hold. Start must have run in the scene before either method, because both use the
 * static component references that Start fills in.
 */
using UnityEngine;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;
using System.IO;
using MainMaintains;
using Evvirio;
using Scripts.CommonScripts;
namespace MainMaintains{
/// <summary>
/// Marked serializable so BinaryFormatter can write every field, including the dictionaries and
/// float arrays.
/// </summary>
[System.Serializable]
public class PlayerDataInfo
{
    /// <summary>
    /// The player's own money; p1amount to p3amount hold the three other players' money, matching
    /// MyTotalAmount.
    /// </summary>
    public int useramount;
    public int p1amount;
    public int p2amount;
    public int p3amount;
    /// <summary>
    /// Filled from MyTotalAmount.standingUser.
    /// </summary>
    public int livingplayer;
    public bool livep1;
    public bool livep2;
    public bool livep3;
    public bool livep4;
    public bool firsttime;
    public int whonext;
    public int stop_p1;
    public int stop_p2;
    public int stop_p3;
    public int stop_p4;
    public int rest_p1;
    public int rest_p2;
    public int rest_p3;
    public int rest_p4;
    public string username;
    /// <summary>
    /// Per-player roll flags copied from MoveController bools "P1".."P4".
    /// </summary>
    public bool p1;
    public bool p2;
    public bool p3;
    public bool p4;
    public bool gamecontinue;
    /// <summary>
    /// Both dictionaries map string keys to ints; SaveDataBinder accepts them only because both of
    /// their type arguments are string or int.
    /// </summary>
    public Dictionary<string, int> whohaveproperty;
    public Dictionary<string, int>Mortproperty;
    /// <summary>
    /// The unprefixed position fields belong to the Mover on object "p1"; the p1_, p2_ and p3_
    /// groups belong to P1Mover, P2Mover and P3Mover on objects "p2", "p3" and "p4".
    /// </summary>
    public int currentIndex;
    public bool move;
    public bool firstmove;
    public float[] current_p;
    public int p1_currentIndex;
    public bool p1_move;
    public bool p1_firstmove;
    public float[] p1_current_p;
    public int p2_currentIndex;
    public bool p2_move;
    public bool p2_firstmove;
    public float[] p2_current_p;
    public int p3_currentIndex;
    public bool p3_move;
    public bool p3_firstmove;
    public float[] p3_current_p;
    /// <summary>
    /// Both numbers are passed back together to MainController.selectedmethods on load.
    /// </summary>
    public int player_method_no;
    public int house_method_no;
    /// <summary>
    /// These flags decide which panel steps Load replays after the positions are restored.
    /// </summary>
    public bool donepanelopened;
    public bool winpanelopened;
    public int winindex;
    public int sl_winamount;
 }
public class SaveAndLoad : MonoBehaviour
{
    /// <summary>
    /// Static so that the static Save and Load can reach the components; they stay null until Start
    /// runs.
    /// </summary>
    [SerializeField]
    public static Mover mcall;
    [SerializeField]
    public static P1Mover m1call;
    [SerializeField]
    public static P2Mover m2call;
    [SerializeField]
    public static P3Mover m3call;
    [SerializeField]
    public static MainController mccall;
    [SerializeField]
    public static TradeSell tscall;
    [SerializeField]
    public static Buy bcall;
	
    void Start()
    {
        // The object names are offset from the class names: "p1" holds Mover, "p2" holds P1Mover,
        // and so on up to "p4".
        mcall=GameObject.Find("p1").GetComponent<Mover>();
        m1call=GameObject.Find("p2").GetComponent<P1Mover>();
        m2call=GameObject.Find("p3").GetComponent<P2Mover>();
        m3call=GameObject.Find("p4").GetComponent<P3Mover>();
        mccall=GameObject.Find("Canvas").GetComponent<MainController>();
        bcall=GameObject.Find("MainController").GetComponent<Buy>();
        tscall=GameObject.Find("MainController").GetComponent<TradeSell>();


    }
    public static void Save()
    {
        BinaryFormatter bf = new BinaryFormatter();
        // File.Create replaces any earlier save, so only the latest game is kept.
        FileStream file = File.Create(Application.persistentDataPath + "/mcdata.dat");

        PlayerDataInfo data = new PlayerDataInfo();
        data.useramount=MyTotalAmount.useramount;
         data.p1amount=MyTotalAmount.p1amount;
         data.p2amount=MyTotalAmount.p2amount;
         data.p3amount=MyTotalAmount.p3amount;
         data.livingplayer=MyTotalAmount.standingUser;
         // The dictionary itself is assigned here, so its contents are captured only when
         // Serialize runs below.
         data.whohaveproperty=MyTotalAmount.whohaveproperty;
         data.Mortproperty=MyTotalAmount.Mortproperty;
         //logic values
         data.livep1=MyTotalAmount.livep1;
         data.livep2=MyTotalAmount.livep2;
         data.livep3=MyTotalAmount.livep3;
         data.livep4=MyTotalAmount.livep4;
		data.username = MoveController.username;
        data.firsttime = MoveController.firsttime;
        data.stop_p1 = MoveController.stop_p1;
        data.stop_p2 = MoveController.stop_p2;
        data.stop_p3 = MoveController.stop_p3;
        data.stop_p4 = MoveController.stop_p4;
        data.rest_p1 = MoveController.rest_p1;
        data.rest_p2 = MoveController.rest_p2;
        data.rest_p3 = MoveController.rest_p3;
        data.rest_p4 = MoveController.rest_p4;
        data.whonext = MoveController.whonext;
        data.p1 = MoveController.GetBool("P1");
        data.p2 = MoveController.GetBool("P2");
        data.p3 = MoveController.GetBool("P3");
        data.p4 = MoveController.GetBool("P4");
        data.gamecontinue = MoveController.GetBool("gamecontinue");
        // Saves currentIndexLast, while Load writes the value back into currentIndex.
        data.currentIndex=mcall.currentIndexLast;
        data.move = Mover.move;
        data.firstmove =Mover.firstmove ;
        data.current_p =mcall.current_p;
        data.p1_currentIndex=m1call.currentIndexLast;
        data.p1_move=P1Mover.move;
        data.p1_firstmove=P1Mover.p1firstmove;
        data.p1_current_p =m1call.p1_current_p ;

        data.p2_currentIndex = m2call.currentIndexLast;
        data.p2_move = P2Mover.move;
        data.p2_firstmove = P2Mover.p2firstmove;
        data.p2_current_p = m2call.p2_current_p;

        data.p3_currentIndex = m3call.currentIndexLast;
        data.p3_move = P3Mover.move;
        data.p3_firstmove = P3Mover.p3firstmove;
        data.p3_current_p = m3call.p3_current_p;



        // Saved as plain numbers so Load can call selectedmethods again instead of storing UI
        // state.
        data.player_method_no=MainController.player_method_no;
        data.house_method_no=MainController.house_method_no;
        data.donepanelopened=Buy.Donepanelopened;
        data.winpanelopened=Buy.winpanelOpened;
        data.sl_winamount=Buy.sl_winamount;
        data.winindex=Buy.winindexnum;
		
        bf.Serialize(file, data);
        file.Close();
    }
    /// <summary>
    /// Does nothing if no save file exists. Restores money and ownership first, then turn state,
    /// then the UI, then token positions, and last the open panels; later steps read values set by
    /// earlier ones.
    /// </summary>
    public static void Load()
    {
        if (File.Exists(Application.persistentDataPath + "/mcdata.dat"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            // Every type name in the file passes through SaveDataBinder before it is created.
            bf.Binder = new SaveDataBinder();
            FileStream file = File.Open(Application.persistentDataPath + "/mcdata.dat", FileMode.Open);
            PlayerDataInfo data;
            // The finally block closes the file even if reading fails; the exception still
            // propagates, so nothing below runs and no state changes.
            try { data = (PlayerDataInfo)bf.Deserialize(file); }
            finally { file.Close(); }
             MyTotalAmount.useramount=data.useramount;
            MyTotalAmount.p1amount=data.p1amount;
            MyTotalAmount.p2amount=data.p2amount;
            MyTotalAmount.p3amount=data.p3amount;
            MyTotalAmount.livep1=data.livep1;
            MyTotalAmount.livep2=data.livep2;
            MyTotalAmount.livep3=data.livep3;
            MyTotalAmount.livep4=data.livep4;
            MyTotalAmount.standingUser=data.livingplayer;
            MyTotalAmount.whohaveproperty=data.whohaveproperty;

            MyTotalAmount.Mortproperty=data.Mortproperty;
            // Runs only after the live flags and property dictionaries above have been restored.
            Buy.ContinueLoadLife();
            MyTotalAmount.alluseramount_update();
            MoveController.username= data.username;
            MoveController.firsttime=data.firsttime;
            MoveController.stop_p1 = data.stop_p1;
            MoveController.stop_p2 = data.stop_p2;
            MoveController.stop_p3 = data.stop_p3;
            MoveController.stop_p4 = data.stop_p4;
            MoveController.rest_p1 = data.rest_p1;
            MoveController.rest_p2 = data.rest_p2;
            MoveController.rest_p3 = data.rest_p3;
            MoveController.rest_p4 = data.rest_p4;
            MoveController.whonext = data.whonext;
            MoveController.SetBool("P1", data.p1);
            MoveController.SetBool("P2", data.p2);
            MoveController.SetBool("P3", data.p3);
            MoveController.SetBool("P4", data.p4);
            MoveController.SetBool("gamecontinue", data.gamecontinue);

            // Uses the method numbers from the file before the username and property views are
            // refreshed.
            mccall.selectedmethods(data.player_method_no,data.house_method_no);
            mccall.UpdatedUsername();
            tscall.showProperty();
            // Runs after whonext and the P1 to P4 flags are restored, so it sees the loaded turn.
            MoveController.who_active_now();
            // For each token, the index and the position array are set before its current_pos_now
            // call, which comes last in each group.
            mcall.currentIndex=data.currentIndex;
            Mover.move=data.move;
            Mover.firstmove=data.firstmove;
            mcall.current_p=data.current_p;
            mcall.current_pos_now();
            m1call.currentIndex=data.p1_currentIndex;
            P1Mover.move=data.p1_move;
            P1Mover.p1firstmove=data.p1_firstmove;
            m1call.p1_current_p=data.p1_current_p;
            m1call.p1_current_pos_now();


            m2call.currentIndex = data.p2_currentIndex;
            P2Mover.move = data.p2_move;
            P2Mover.p2firstmove = data.p2_firstmove;
            m2call.p2_current_p = data.p2_current_p;
            m2call.p2_current_pos_now();

            m3call.currentIndex = data.p3_currentIndex;
            P3Mover.move = data.p3_move;
            P3Mover.p3firstmove = data.p3_firstmove;
            m3call.p3_current_p = data.p3_current_p;
            m3call.p3_current_pos_now();
            // A save made with the done panel open replays the end of the user's move, with
            // rolling disabled.
            if(data.donepanelopened)
            {
                MoveController.disableroll();
                Buy.UserMoveEnd();
            }
            // Set before WonfromLoad so that it reads the loaded win index and amount.
            Buy.winindexnum=data.winindex;
            Buy.sl_winamount=data.sl_winamount;
            if(data.winpanelopened)
            {
                bcall.WonfromLoad();
            }
            // Marks a game in progress, so quitting after a load saves it again.
            MainController.Quticheck=true;
            Debug.Log(MoveController.username+"useramounts---->"+ MyTotalAmount.useramount);

        }    
    }
    /// <summary>
    /// Instance wrapper around the static Load, so it can be called on this component.
    /// </summary>
    public void loadfrom()
    {
        Load();
    }
    /// <summary>
    /// Quitting while a game is in progress (MainController.Quticheck) keeps it for Continue.
    /// </summary>
    void OnApplicationQuit()
    {
        // Nothing is written unless MainController.Quticheck is set.
        if (MainController.Quticheck)
        {
            Save();
        }
    }
}
//only lets the save data types be read back from the save file
sealed class SaveDataBinder : SerializationBinder
{
    /// <summary>
    /// Called for every type name in the stream. PlayerDataInfo is matched by full name only, so
    /// the assembly name makes no difference for it.
    /// </summary>
    public override System.Type BindToType(string assemblyName, string typeName)
    {
        if (typeName == typeof(PlayerDataInfo).FullName)
        {
            return typeof(PlayerDataInfo);
        }
        // Needed for the dictionaries stored in PlayerDataInfo, whose parts take only string and
        // int as type arguments.
        if (assemblyName.StartsWith("mscorlib") && typeName.StartsWith("System.Collections.Generic."))
        {
            System.Type type = System.Type.GetType(typeName + ", " + assemblyName);
            // For an array such as KeyValuePair<string,int>[], the element type's arguments are
            // checked. A type with no generic arguments gives an empty array, which TrueForAll
            // accepts. A List<object> fails because of object.
            if (type != null && System.Array.TrueForAll((type.IsArray ? type.GetElementType() : type).GetGenericArguments(), t => t == typeof(string) || t == typeof(int)))
            {
                return type;
            }
        }
        // Any other type, such as one from another assembly, stops the read; Load's finally still
        // closes the file.
        throw new SerializationException("Unexpected type in save data: " + typeName);
    }
}
}
