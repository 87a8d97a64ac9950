/*
 * Moves a pawn, either the monster or a minion, between floor slots reported by a Detectors
 * component on the same object, and lets the monster eat. NewInputAction turns a direction request
 * into MoveNow, which sets the neighbouring slot as the destination and plays the walk animation.
 * Update then glides the pawn there. On arrival the monster stops. A minion keeps following a
 * corridor through canContinueToWalk, and when it comes to rest on a checkpoint slot it registers
 * with that Checkpoint. The next input sends the minion back to the checkpoint centre through
 * QuitCheckpoint, and only inputs after that move it again.
 */
using UnityEngine;
using System.Collections.Generic;

public class Movements : MonoBehaviour {
    [SerializeField] public MinionSprites minionSpritesManager; 
    [SerializeField] public  MonsterAnimations monsterSpritesManager; 
    //-----------------------------------------------------
    //
    //···Classe ou partageront les deux pions
    //
    //-----------------------------------------------------

    //
    //···········Public
    //
    public enum e_pawn_type {MONSTER, MINION}
    /// <summary>
    /// Monsters can be redirected mid-move and always stop on arrival. Minions ignore input while
    /// moving and may carry on along corridors.
    /// </summary>
    public e_pawn_type pawnType;
    public float speed = 1f;
    public float toleranceArrival = 0.01f; // Plus le nombre est petit, plus le perso sera proche du point d'arrivée
    [HideInInspector] public Vector3 posDestination;        // Variable contenant la position de destination d'un slot
    [HideInInspector] public GameObject checkpoint;
    private List<GameObject> listGameObjects = new List<GameObject>();

    //
    //············Prive
    //
    private Detectors detectors;
    public enum e_movement {UP, RIGHT, DOWN, LEFT, NONE} // Le pion ne peut aller que dans ces directions
    private e_movement dirMovement;                      // Variable contenant la direction en cours
    private bool isMoving;
    private bool isleavingCheckpoint;
    /// <summary>
    /// Set when a minion leaves a checkpoint, so the arrival check does not register it again.
    /// Cleared by the first input after it is off the checkpoint.
    /// </summary>
    private bool isCheckpointLocked;
    /// <summary>
    /// True from registration until QuitCheckpoint finishes. While it is true, every input is spent
    /// on leaving.
    /// </summary>
    private bool isOnCheckpoint;

    //
    //------Unity
    //
    void Awake () {
        detectors   = GetComponent<Detectors>();
    }
    void Start () {
        //la classe Movements s'occupe egalement du déclenchement des faits suivant
        if (pawnType == e_pawn_type.MONSTER)
        {
            GameObject.Find("Main Camera").GetComponent<SoundDispenser>().PlaySound(SoundDispenser.e_music.MONSTER_SPAWN);
        }
    }
    void Update () 
    {
        LerpMovements();
        QuitCheckpoint();
    }


    /// <summary>
    /// Only a monster acts, and the attack animation and eating sound play even when nothing is
    /// eaten. It eats what the FloorSlot of its current slot reports. A minion outside a checkpoint
    /// is unregistered from the MinionManager and then destroyed. On a checkpoint slot, the
    /// Checkpoint kills every minion there instead.
    /// </summary>
    public void Action()
    {
        if (pawnType == e_pawn_type.MONSTER)
        {
            monsterSpritesManager.Attack();
            GameObject.Find("Main Camera").GetComponent<SoundDispenser>().PlaySound(SoundDispenser.e_music.MONSTER_EATING);
            GameObject playerEaten = detectors.currentSlotObject.GetComponent<FloorSlot>().whoIsHere;
            Checkpoint checkpoint = detectors.currentSlotObject.GetComponent<Checkpoint>();
            if (checkpoint == null && playerEaten != null && playerEaten.GetComponent<Movements>().pawnType == e_pawn_type.MINION)
            {
                GameObject.Find("Main Camera").GetComponent<SoundDispenser>().PlaySound(SoundDispenser.e_music.DYING);
                GameObject.Find("MinionManager").GetComponent<MinionManager>().RemoveMinion(playerEaten);
                Destroy(playerEaten);                
            }
            else if (checkpoint != null)
            {
                checkpoint.KillAllMinions();
            }
        }
    }

    /// <summary>
    /// Called once per direction input. While the pawn sits on a checkpoint, the input only
    /// unregisters it and starts the glide back to the checkpoint centre, and it does this again
    /// for inputs made during the glide. Otherwise the lock is cleared, and the direction is taken
    /// only if Detectors says that side is walkable.
    /// </summary>
    public void NewInputAction(e_movement newMovement) // Fonction execute a chaque InputKey passee
    {

        if (isOnCheckpoint)
        {
            checkpoint.GetComponent<Checkpoint>().RemoveMinion(transform.gameObject);
            isleavingCheckpoint = true;
            isCheckpointLocked = true;
            return;
        }
        else
        {
            isCheckpointLocked = false;
        }

        if (newMovement == e_movement.UP && detectors.canWalkUp)
        {
            // && binds tighter than ||, so this reads: an idle minion, or a monster at any time.
            if (pawnType == e_pawn_type.MINION && isMoving == false ||
                pawnType == e_pawn_type.MONSTER)
            {
                MoveNow(e_movement.UP);
            }
        }

        if (newMovement == e_movement.DOWN && detectors.canWalkDown)
        {
            if (pawnType == e_pawn_type.MINION && isMoving == false ||
                pawnType == e_pawn_type.MONSTER)
            {
                MoveNow(e_movement.DOWN);
            }
        }

        if (newMovement == e_movement.RIGHT && detectors.canWalkRight)
        {
            if (pawnType == e_pawn_type.MINION && isMoving == false ||
                pawnType == e_pawn_type.MONSTER)
            {
                MoveNow(e_movement.RIGHT);
            }
        }

        if (newMovement == e_movement.LEFT && detectors.canWalkLeft)
        {
            if (pawnType == e_pawn_type.MINION && isMoving == false ||
                pawnType == e_pawn_type.MONSTER)
            {
                MoveNow(e_movement.LEFT);
            }
        }
    }

    /// <summary>
    /// Stores the direction, targets the neighbouring slot's position and plays the matching
    /// animation. NONE records the direction but leaves isMoving and the destination as they were.
    /// </summary>
    private void MoveNow (e_movement newDir)
    {
        dirMovement = newDir;

        if (dirMovement == e_movement.NONE) {
            return;
        } else {
            isMoving = true;
        }

        switch (dirMovement)
        {
            case e_movement.UP:
                posDestination = detectors.slotObjectUp.transform.position;
                if (pawnType == e_pawn_type.MONSTER)
                {
                    monsterSpritesManager.AnimUp();
                }
                else
                {
                    minionSpritesManager.AnimUp();
                }
                break;


            case e_movement.RIGHT:
                posDestination = detectors.slotObjectRight.transform.position;
                if (pawnType == e_pawn_type.MONSTER)
                {
                    monsterSpritesManager.AnimRight();
                }
                else
                {
                    minionSpritesManager.AnimRight();
                }
                break;


            case e_movement.LEFT:
                posDestination = detectors.slotObjectLeft.transform.position;
                if (pawnType == e_pawn_type.MONSTER)
                {
                    monsterSpritesManager.AnimLeft();
                }
                else
                {
                    minionSpritesManager.AnimLeft();
                }
                break;


            case e_movement.DOWN:
                posDestination = detectors.slotObjectDown.transform.position;
                if (pawnType == e_pawn_type.MONSTER)
                {
                    monsterSpritesManager.AnimDown();
                }
                else
                {
                    minionSpritesManager.AnimDown();
                }
                break;
        }

        // Every pawn travels at z = -1, whatever the slot's own z.
        posDestination.z = -1;
    }

    /// <summary>
    /// The Lerp fraction is deltaTime * speed divided by the remaining distance, which gives a
    /// steady speed of about speed units per second. For example, speed 1, deltaTime 0.02 and 2
    /// units left give a fraction of 0.01, a step of 0.02. Near the end the fraction passes 1, and
    /// Vector3.Lerp clamps it so the pawn lands on the destination.
    /// </summary>
    private void LerpMovements () {
        // if state is moving
        if (isMoving) {

            // move towards destination
            transform.position = Vector3.Lerp (transform.position, posDestination, Time.deltaTime * speed / (Vector3.Distance (transform.position, posDestination) / 1.0f));

            // check for arrival
            if (Vector3.Distance (transform.position, posDestination) <= toleranceArrival) {

                // Because of short-circuiting, canContinueToWalk runs only for minions. When it
                // returns true it has already started the next leg, so the minion keeps moving.
                if (pawnType == e_pawn_type.MINION && !canContinueToWalk() || 
                    pawnType == e_pawn_type.MONSTER)
                {

                    isMoving = false;

                    if (pawnType == e_pawn_type.MONSTER)
                    {
                        monsterSpritesManager.AnimStop();
                    }
                    else
                    {
                        minionSpritesManager.AnimStop();

                        // check if arrived to checkpoint
                        if (detectors.currentSlot == "Checkpoint" && !isCheckpointLocked)
                        {
                            // A minion registers only when it comes to rest here, not when it
                            // passes through. Registration is skipped while isCheckpointLocked is
                            // set.
                            isOnCheckpoint = true;
                            checkpoint = detectors.currentSlotObject;
                            detectors.currentSlotObject.GetComponent<Checkpoint>().AddMinion(transform.gameObject);
                        }
                    }
                    
                }
            }
        }
    }

    /// <summary>
    /// Uses the same constant-speed Lerp, keeping the current z so that only x and y change. Within
    /// toleranceArrival it clears the checkpoint link and both flags, so the next input is handled
    /// as a normal move.
    /// </summary>
    private void QuitCheckpoint()
    {
        if (isleavingCheckpoint)
        {

            // move towards destination
            Vector3 posCheckpointDestination = checkpoint.transform.position;
            posCheckpointDestination.z = transform.position.z;

            transform.position = Vector3.Lerp(transform.position, posCheckpointDestination, Time.deltaTime * speed / (Vector3.Distance(transform.position, posCheckpointDestination) / 1.0f));

            // check for arrival
            if (Vector3.Distance(transform.position, posCheckpointDestination) <= toleranceArrival)
            {
                checkpoint = null;
                isOnCheckpoint = false;
                isleavingCheckpoint = false;
            }
                
            
        }
    }

    /// <summary>
    /// Looks ahead and to both sides of dirMovement, never back. If exactly one of those three is
    /// walkable, it calls MoveNow that way and returns true, so bends are followed. With none or
    /// several open, or with NONE, it returns false and the minion stops. For example, moving RIGHT
    /// with only up open turns UP, while up and right both open means a stop.
    /// </summary>
    bool canContinueToWalk()
    {
        switch (dirMovement)
        {
            case e_movement.UP:
                if (detectors.canWalkUp && !detectors.canWalkRight && !detectors.canWalkLeft)
                {
                    MoveNow(e_movement.UP);
                    return true;
                }

                if (!detectors.canWalkUp && detectors.canWalkRight && !detectors.canWalkLeft)
                {
                    MoveNow(e_movement.RIGHT);
                    return true;
                }

                if (!detectors.canWalkUp && !detectors.canWalkRight && detectors.canWalkLeft)
                {
                    MoveNow(e_movement.LEFT);
                    return true;
                }
                break;

            case e_movement.RIGHT:
                if (detectors.canWalkUp && !detectors.canWalkRight && !detectors.canWalkDown)
                {
                    MoveNow(e_movement.UP);
                    return true;
                }

                if (!detectors.canWalkUp && detectors.canWalkRight && !detectors.canWalkDown)
                {
                    MoveNow(e_movement.RIGHT);
                    return true;
                }

                if (!detectors.canWalkUp && !detectors.canWalkRight && detectors.canWalkDown)
                {
                    MoveNow(e_movement.DOWN);
                    return true;
                }
                break;

            case e_movement.DOWN:
                if (detectors.canWalkLeft && !detectors.canWalkRight && !detectors.canWalkDown)
                {
                    MoveNow(e_movement.LEFT);
                    return true;
                }

                if (!detectors.canWalkLeft && detectors.canWalkRight && !detectors.canWalkDown)
                {
                    MoveNow(e_movement.RIGHT);
                    return true;
                }

                if (!detectors.canWalkLeft && !detectors.canWalkRight && detectors.canWalkDown)
                {
                    MoveNow(e_movement.DOWN);
                    return true;
                }
                break;

            case e_movement.LEFT:
                if (detectors.canWalkLeft && !detectors.canWalkUp && !detectors.canWalkDown)
                {
                    MoveNow(e_movement.LEFT);
                    return true;
                }

                if (!detectors.canWalkLeft && detectors.canWalkUp && !detectors.canWalkDown)
                {
                    MoveNow(e_movement.UP);
                    return true;
                }

                if (!detectors.canWalkLeft && !detectors.canWalkUp && detectors.canWalkDown)
                {
                    MoveNow(e_movement.DOWN);
                    return true;
                }
                break;
        }

        return false;
    }
}
