/*
 * Runs one level: it spawns the three player characters, wires the on-screen buttons to movement
 * and actions, and keeps stacked companions riding on the active player. Group records who is
 * stacked. Zacep picks someone up with Use, Otcep drops the top one with Break, and Update places
 * them and resizes the carrier's capsule each frame. The Do button triggers the nearby device
 * chosen by who is stacked: the switcher, the laser, the following cube or an attack on a Block.
 * Trigger scripts such as CubeAre and BrocableBlock set Cube and Block.
 */
using System;
using System.Linq;
using Sources.Logic;
using UnityEngine;
using UnityEngine.UI;

public class Game : MonoBehaviour
{
    private ButtonsHandler Buttons;
    public GameObject[] Players;
    public int ActivePlayerId;
    public GameObject ActivePlayer;
    public GameObject[] Spawns;
    public GameObject Level;
    public EndPos EndPos;
    public Group grop;
    public Switcher Switcher;
    public Laser Laser;
    public CubeController Cube;
    public GameObject Block;
    public Button Play;
    private bool _spawned;

    private void OnEnable()
    {
        Init();
        
        // Clearing the delegates first stops a re-enable from adding each handler a second time.
        // It also drops any handlers another subscriber added.
        Buttons.onActiveButton = null;
        Buttons.onPressedButton = null;
        Buttons.onReleasedButton = null;
        // Movement goes only to Players[0], which Init also makes the active player.
        Buttons.onActiveButton += Players[0].GetComponent<Movement>().MoveTo;
        Buttons.onPressedButton += Zacep;
        // Zacep, Otcep and DoAction each check the button themselves, so all three share
        // onPressedButton.
        Buttons.onPressedButton += Otcep;
        Buttons.onPressedButton += DoAction;
        
        Buttons.onPressedButton += CubeMover;
        // CubeMover is on both pressed and active events, so Follow is set again while Do is held,
        // and releasing Do clears it.
        Buttons.onActiveButton += CubeMover;
        Buttons.onReleasedButton += CubeMoverStop;
        Players[0].GetComponent<Movement>().SetSpeedMove(0.1f);
        Players[0].GetComponent<Movement>().SetSpeedRotate(3f);
        // The listener is added on the first OnEnable only, like the spawn in Init.
        if (_spawned)
            return;
        _spawned = true;
        // An unassigned Play button makes AddListener throw, which is swallowed here. The Menu
        // lookup itself runs later, on click.
        try
        {
            Play.onClick.AddListener(
                () =>
                {
                    SingletonBehaviour<BindContainer>.instance.GetCache("Menu").SetActive(false);
                });
        }
        catch (Exception)
        {
            
        }
    }

    private void CubeMoverStop(ButtonsHandler.Buttons obj)
    {
        if(obj != ButtonsHandler.Buttons.Do)
            return;
        
        if(Cube != null)
            Cube.Follow = false;
    }

    private void CubeMover(ButtonsHandler.Buttons obj)
    {
        if(obj != ButtonsHandler.Buttons.Do)
            return;
        
        // Following needs player 1 stacked.
        if(Cube != null && grop.PlayersStruct.Contains(1))
            Cube.Follow = true;
    }

    private void DoAction(ButtonsHandler.Buttons obj)
    {
        if(obj != ButtonsHandler.Buttons.Do)
            return;
        
        // The switcher runs only when neither player 1 nor player 2 is stacked, and the laser
        // toggles only with player 2 stacked.
        if (Switcher != null && !grop.PlayersStruct.Contains(2) && !grop.PlayersStruct.Contains(1))
        {
            Switcher.Switch();
        }

        if (Laser != null)
        {
            if(grop.PlayersStruct.Contains(2))
            {
                Laser.Switch();
            }
            else
            {
                Debug.Log("CantOpen Needochkarik");
            }
        }

        if (grop.PlayersStruct.Contains(1))
        {
            // An attack needs player 1 stacked and a Block in range, and it plays on the player_2
            // child of Players[1].
            if(Block)
                Players[1].transform.Find("player_2").GetComponent<Animator>().SetBool("Attack", true);
        }
    }

    private void Otcep(ButtonsHandler.Buttons obj)
    {
        if(obj != ButtonsHandler.Buttons.Break)
            return;
        
        var stacked = 0;
        // Before detaching, stacked companions are placed at slot + 2.01 above the carrier, so
        // slot 0 goes 2.01 and slot 1 3.01 above it.
        for (int i = 0; i < 2; i++)
        {
            if (grop.PlayersStruct[i] != -1)
            {
                stacked++;
                var player = Players[ActivePlayerId];
                Players[grop.PlayersStruct[i]].transform.position =
                    new Vector3(player.transform.position.x, player.transform.position.y + i + 2.01f, player.transform.position.z);
                Players[grop.PlayersStruct[i]].transform.rotation = ActivePlayer.transform.rotation;
            }
        }
        
        // stacked=1 gives height 1 and stacked=2 gives 3. Update recomputes the height every frame.
        Players[ActivePlayerId].GetComponent<CapsuleCollider>().height = stacked * 2-1;

        // Group.Otcep frees the highest filled slot, so the last companion picked up is the first
        // dropped.
        var droppedId = grop.Otcep();
        if (droppedId != -1)
        {
            // The dropped companion becomes pickable again and gets its collider back.
            Players[droppedId].GetComponent<Unit>().Picked = false;
            Players[droppedId].GetComponent<CapsuleCollider>().enabled = true;
        }
        // Bros is 0 with nobody stacked and 1 otherwise.
        Players[ActivePlayerId].GetComponent<Unit>().Animator.SetInteger("Bros", grop.None ? 0 : 1);
    }

    private void Zacep(ButtonsHandler.Buttons obj)
    {
        if(obj != ButtonsHandler.Buttons.Use)
            return;
        
        // If no free companion stands within 0.3 units and a BlockYellow object lies within 3
        // units, the pickup is cancelled. With a companion that close, yellow blocks are ignored.
        if (!GameObject.FindGameObjectsWithTag("Bro").Where(x=> x.GetComponent<Unit>().Id != ActivePlayerId && !x.GetComponent<Unit>().Picked && x.activeSelf).Select(x => new {dis = Vector3.Distance(x.transform.position, Players[ActivePlayerId].transform.position), obj = x}).Where(x=> x.dis < 0.3f).Any())
        {
            var yellowBlocks = GameObject.FindGameObjectsWithTag("BlockYellow").Select(x => Vector3.Distance(x.transform.position, Players[ActivePlayerId].transform.position)).Where(x=> x < 3);
            Debug.Log(yellowBlocks.Count());
            if (yellowBlocks.Any())
            {
                return;
            }
        }

        // Otherwise the nearest free, active companion within 1.4 units is picked up. If none is
        // found, the group is left as is.
        var first = GameObject.FindGameObjectsWithTag("Bro").Where(x=> x.GetComponent<Unit>().Id != ActivePlayerId && !x.GetComponent<Unit>().Picked && x.activeSelf).Select(x => new {dis = Vector3.Distance(x.transform.position, Players[ActivePlayerId].transform.position), obj = x}).Where(x=> x.dis < 1.4f).OrderBy(x=> x.dis).FirstOrDefault()?.obj;
        if (first != null)
        {
            first.GetComponent<Unit>().Picked = true;
            // The companion's collider stays off while it rides, and Otcep turns it back on.
            first.GetComponent<CapsuleCollider>().enabled = false;
            grop.Zacep(first.GetComponent<Unit>().Id);
        }
        Players[ActivePlayerId].GetComponent<Unit>().Animator.SetInteger("Bros", grop.None ? 0 : 1);
    }


    private void Init()
    {
        // Players entries are replaced by spawned instances on the first Init only. Players and
        // Spawns need at least three entries.
        for (int i = 0; i < 3 && !_spawned; i++)
        {
            // Each template in Players is cloned under Level at its spawn point, and the clone
            // replaces the entry.
            var player = Instantiate(Players[i]);
            player.transform.SetParent(Level.transform);
            player.transform.position = Spawns[i].transform.position;
            player.gameObject.SetActive(true);
            Players[i] = player;
        }
        Camera.main.GetComponent<CameraController>().SetTarget(Players[0].transform);
        Camera.main.GetComponent<CameraController>().SetSettings(new Vector3(0,0,60), new Vector3(45,0,0));
        ActivePlayerId = 0;
        ActivePlayer = Players[ActivePlayerId];
        Buttons = FindObjectOfType<ButtonsHandler>();
        if (Buttons == null)
        { 
            // Creates a host object when none exists, and the next line then finds it.
            new GameObject().AddComponent<ButtonsHandler>();
        }
        Buttons = FindObjectOfType<ButtonsHandler>();
        // The first Init starts with an empty stack; a later one keeps the stacked companions.
        if (!_spawned)
            grop = new Group();
    }
    
    private void Update()
    {

        // step counts the carrier plus stacked companions, from 1 to 3.
        var step = 1;
        for (int i = 0; i < 2; i++)
        
        {
            if (grop.PlayersStruct[i] != -1)
            {
                step++;
                var player = Players[ActivePlayerId];
                // Slot 0 rides 0.821 above the carrier and slot 1 rides 1.621 above it.
                Players[grop.PlayersStruct[i]].transform.position = new Vector3(player.transform.position.x,
                    player.transform.position.y + (i == 1 ? 1.6209999f : (i == 0 ? 0.821f : 0f)),
                    player.transform.position.z);
                Players[grop.PlayersStruct[i]].transform.rotation = ActivePlayer.transform.rotation;
            }
        }

        // Height is 0.8 per body, giving 0.8, 1.6 or 2.4, and the center offset rises with it:
        // 0.45, 0.8 or 1.21.
        Players[ActivePlayerId].GetComponent<CapsuleCollider>().height = step * 0.8f;
        var offset = 0.45f;
        if (step == 2)
        {
            offset = 0.8f;
        }
        if (step == 3)
        {
            offset = 1.21f;
        }
        
        Players[ActivePlayerId].GetComponent<CapsuleCollider>().center = new Vector3(0, offset, 0);
    }


    public void Clear()
    {
        // Resets only the Picked flags of the first three players. LevelsController clears the
        // group separately.
        Players[0].GetComponent<Unit>().Picked = false;
        Players[1].GetComponent<Unit>().Picked = false;
        Players[2].GetComponent<Unit>().Picked = false;
    }
}
