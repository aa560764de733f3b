using UnityEngine;

/// <summary>
/// Keeps a per-player, per-room visibility table and logs it; no room is changed here.
/// </summary>
public class ShowRooms : MonoBehaviour {

	

    /* VARIABLES */

    /// <summary>
    /// A current player number variable. It tells us, which player are we talking about.
    /// </summary>
    public int iPlayerCount, iCurrentPlayer, iAmmount_of_Rooms;

    public bool[,] bArray_ShowRooms;
    public bool bRefreshRooms = false;

    /* FUNCTIONS */

    // Use this for initialization
    void Start () 
	{
        bRefreshRooms = true;
        // Both sizes get one extra slot, so players can be numbered from 1 and rooms indexed up to
        // iAmmount_of_Rooms.
        bArray_ShowRooms = new bool[iPlayerCount + 1, iAmmount_of_Rooms + 1];

    }
	
	// Update is called once per frame
	void Update () 
	{

        if(bRefreshRooms == true)
        {
            // On refresh every room is set visible for the current player, then room 5 is turned
            // off. Room 5 must be less than iAmmount_of_Rooms + 1 or this throws.
            test_Set_All_Rooms(iCurrentPlayer, true);
            Change_Room_Show_Status(iCurrentPlayer, 5, false);

            switch (iCurrentPlayer)
            {
                case 1:
                    Debug.Log("Player is: " + iCurrentPlayer + ", should be: 1");
                    break;
                case 2:
                    Debug.Log("Player is: " + iCurrentPlayer + ", should be: 2");
                    break;
                default:
                    Debug.Log("Incorrect player value");
                    break;
            }

            Debug.Log("Player is: " + iCurrentPlayer);

            for (int iterate = 1; iterate <= iAmmount_of_Rooms; iterate++)
            {
                Debug.Log("Player is: " + iCurrentPlayer + ", Room[" + iterate + "] status is: " + bArray_ShowRooms[iCurrentPlayer, iterate]);
                Show_Hide_Room(iCurrentPlayer, iterate);
            }

            // Runs once per refresh request, not every frame.
            bRefreshRooms = false;
        }

    }


    /// <summary>
    /// A handler function, which will change specified room's show status.
    /// </summary>
    /// <param name="player_number"></param>
    /// <param name="room_number"></param>
    /// <param name="room_status"></param>
    void Change_Room_Show_Status(int player_number, int room_number, bool room_status)
    {
        Debug.Log("Player is: " + player_number + ", Room[" + room_number + "] status is: " + bArray_ShowRooms[player_number, room_number]);
        bArray_ShowRooms[player_number, room_number] = room_status;
        Debug.Log("Player is: " + player_number + ", Room[" + room_number + "] status is: " + bArray_ShowRooms[player_number, room_number]);
    }


    /// <summary>
    /// Gets an input if room status should be shown or hidden to player
    /// </summary>
    /// <param name="player_number"></param>
    /// <param name="room_number"></param>
    void Show_Hide_Room(int player_number, int room_number)
    {
        Debug.Log("Player is: " + player_number + ", Showing/Hiding Room[" + room_number + "]");
        bool ShowStatus = bArray_ShowRooms[player_number, room_number];

        if (ShowStatus == false)
        {

            Debug.Log("Hiding Room[" + room_number + "]");
        }
        else if (ShowStatus == true)
        {
            Debug.Log("Showing Room[" + room_number + "]");
        }
        else
        {
            Debug.Log("Someting went wrong!");
        }

    }

    void test_Set_All_Rooms(int player_number, bool room_status)
    {
        for (int iterate = 1; iterate <= iAmmount_of_Rooms; iterate++)
        {
            Debug.Log("Player is: " + player_number + ", Room[" + iterate + "] status is: " + bArray_ShowRooms[player_number, iterate]);
            bArray_ShowRooms[player_number, iterate] = room_status;
            Debug.Log("Player is: " + player_number + ", Room[" + iterate + "] status is: " + bArray_ShowRooms[player_number, iterate]);

        }
    }
}
