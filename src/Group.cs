/*
 * Tracks up to two stacked companions by player id in PlayersStruct, with -1 marking an empty
 * slot. Zacep fills the lowest empty slot and Otcep empties the highest filled one, so together
 * they act as a stack.
 */
using UnityEngine;

public class Group
{
    public int ActivePlayerId;
    public int []PlayersStruct =  new int[2]{-1,-1};

    public void Zacep(int id)
    {
        for (int i = 0; i < PlayersStruct.Length; i++)
        {
            if (PlayersStruct[i] == -1)
            {
                PlayersStruct[i] = id;
                // When both slots are filled, the id is not added and nothing reports it.
                return;
            }
        }
    }

    public int Otcep()
    {
        for (int i = PlayersStruct.Length-1; i >=0 ; i--)
        {
            if (PlayersStruct[i] != -1)
            {
                var playerId = PlayersStruct[i];
                PlayersStruct[i] = -1;
                return playerId;
            }
        }

        // -1 means nothing was stacked.
        return -1;
    }

    public void Clear()
    {
        for (int i = PlayersStruct.Length-1; i >=0 ; i--)
        {
            PlayersStruct[i] = -1;
        }
    }

    public bool Full => PlayersStruct[0] != -1 && PlayersStruct[1] != -1;
    public bool None => PlayersStruct[0] == -1 && PlayersStruct[1] == -1;
}
